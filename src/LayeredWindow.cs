/*
 * Shows a 32-bit ARGB bitmap as the whole face of a Windows Forms form, with per-pixel
 * transparency, through the Win32 UpdateLayeredWindow call. SetLayeredWindow wraps the bitmap's
 * pixels, turns them into a GDI bitmap selected into a memory device context, resizes the form to
 * match and updates it in place. The finally block frees each handle that was obtained.
 * UpdateLayeredWindow takes effect only on a window with the WS_EX_LAYERED extended style, which
 * this class does not set.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace Layered
{
    public class LayeredWindow
    {
        public Form Mainform;
        /// <summary>
        /// AC_SRC_OVER composites the source over the destination, AC_SRC_ALPHA marks the source as
        /// having per-pixel alpha, and ULW_ALPHA tells UpdateLayeredWindow to use the blend
        /// function.
        /// </summary>
        public const byte AC_SRC_OVER = 0;
        public const byte AC_SRC_ALPHA = 1;
        public const int ULW_ALPHA = 2;
        /// <summary>
        /// The sequential, byte-packed layout matches the four-byte Win32 BLENDFUNCTION passed by
        /// reference.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct BLENDFUNCTION
        {
            public byte BlendOp;
            public byte BlendFlags;
            public byte SourceConstantAlpha;
            public byte AlphaFormat;
        }
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern IntPtr GetDC(IntPtr hWnd);
        [DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);
        [DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);
        [DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern int DeleteObject(IntPtr hobject);
        [DllImport("gdi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern int DeleteDC(IntPtr hdc);
        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        public static extern int UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, [In()] ref Point pptDst, [In()] ref Size psize, IntPtr hdcSrc, [In()] ref Point pptSrc, Int32 crKey, [In()] ref BLENDFUNCTION pblend, Int32 dwFlags);

        public LayeredWindow(Form formp)
        {
            Mainform = formp;
        }
        public void SetLayeredWindow(Bitmap src_Bitmap)
        {
            IntPtr ScreenDC = IntPtr.Zero;
            IntPtr MemoryDC = IntPtr.Zero;
            IntPtr MemoryBmp = IntPtr.Zero;
            IntPtr OldBmp = IntPtr.Zero;
            
            try
            {
                var lockRect = new Rectangle(0, 0, src_Bitmap.Width, src_Bitmap.Height);
                var lockData = src_Bitmap.LockBits(lockRect, ImageLockMode.ReadOnly, src_Bitmap.PixelFormat);
                // The locked pixels are read as 32bppArgb with the source stride, whatever
                // src_Bitmap.PixelFormat is. The source should therefore already be 32-bit ARGB,
                // as new Bitmap(width, height) is.
                var canvas = new Bitmap(lockData.Width, lockData.Height, lockData.Stride, PixelFormat.Format32bppArgb, lockData.Scan0);

                ScreenDC = GetDC(IntPtr.Zero);
                MemoryDC = CreateCompatibleDC(ScreenDC);
                // The GDI bitmap is made before UnlockBits because canvas points into the locked
                // memory; after unlocking, canvas is only disposed.
                MemoryBmp = canvas.GetHbitmap(Color.FromArgb(0));
                src_Bitmap.UnlockBits(lockData);
                // The previous bitmap is kept so it can be selected back before MemoryBmp is
                // deleted.
                OldBmp = SelectObject(MemoryDC, MemoryBmp);
                
                var blend = new BLENDFUNCTION();
                blend.BlendOp = AC_SRC_OVER;
                blend.BlendFlags = 0;
                // A value of 255 adds no overall fade, so only per-pixel alpha decides
                // transparency.
                blend.SourceConstantAlpha = 255;
                blend.AlphaFormat = AC_SRC_ALPHA;
                Mainform.Size = new Size(canvas.Width, canvas.Height);

                var CurrentPosition = new Point(Mainform.Left, Mainform.Top);
                var CanvasSize = new Size(Mainform.Width, Mainform.Height);
                var CanvasPosition = new Point(0, 0);
                // The destination is the form's current screen position, so the window stays in
                // place. The source starts at the memory bitmap's top-left, and crKey 0 is not
                // used with ULW_ALPHA.
                UpdateLayeredWindow(Mainform.Handle, ScreenDC, ref CurrentPosition, ref CanvasSize, MemoryDC, ref CanvasPosition, 0, ref blend, ULW_ALPHA);

                canvas.Dispose();

            }
            finally
            {
                // The old bitmap goes back into the DC before the bitmap is deleted, and the DC is
                // deleted last.
                if (ScreenDC != IntPtr.Zero)
                {
                    ReleaseDC(IntPtr.Zero, ScreenDC);
                }
                if (MemoryBmp != IntPtr.Zero)
                {
                    SelectObject(MemoryDC, OldBmp);
                    DeleteObject(MemoryBmp);
                }
                if (MemoryDC != IntPtr.Zero)
                {
                    DeleteDC(MemoryDC);
                }
            }
        }
    }
}
