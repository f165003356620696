/*
 * Wraps a GDI+ Bitmap, 700 by 500 unless a size is given. Callers draw on it through the public
 * bitmap field, and the class can clear it to fully transparent or save it as PNG.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Layered
{
    public class BitmapClass
    {
        public Bitmap bitmap;
        public int BitmapWidth = 700;
        public int BitmapHeight = 500;

        public BitmapClass()
        {
            bitmap = new Bitmap(BitmapWidth,BitmapHeight);
        }

        public BitmapClass(int Width , int Height)
        {
            this.BitmapWidth = Width;
            this.BitmapHeight = Height;
            bitmap = new Bitmap(BitmapWidth, BitmapHeight);
        }

        //　ファイルから読み込みはオミット
        BitmapClass(string FilePath)
        {
        }
        public void Clear() {
            Graphics g ;
            g = Graphics.FromImage(bitmap);
            // FromArgb(0) has alpha 0, so every pixel becomes transparent black.
            g.Clear(Color.FromArgb(0));
            g.Dispose();
        }
        public void Save(string filename)
        {
            bitmap.Save(filename,ImageFormat.Png);
        }

        /// <summary>
        /// The finalizer disposes the bitmap, so any reference taken from the bitmap field goes
        /// dead once this object is collected.
        /// </summary>
        ~BitmapClass() {
            bitmap.Dispose();
        }
    }
}
