/*
 * Draws outlined text, a horizontal percentage bar and an analog clock of the current local time
 * onto a Bitmap, all through one Graphics object. The bitmap constructor creates that Graphics at
 * once. The parameterless constructor only builds the default font, so targetBitmap must be
 * assigned and GetGraphics called before any drawing. Text is filled with MojiColor and outlined
 * with FutiColor; if neither is set, the outline comes out opaque black and the fill invisible.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Layered
{
    public class BitmapDraw
    {
        public Bitmap targetBitmap;
        public Graphics Graphics;
        public Font fontss;
        public FontFamily FontFamily;
        public Color MojiColor, FutiColor;
        const string font_Name = "MS UI Gothic";
        const int font_Size = 50;

        public BitmapDraw(Bitmap bitmap_data)
        {
            targetBitmap = bitmap_data;
            Graphics = Graphics.FromImage(targetBitmap);
            fontss = new Font(font_Name, font_Size);
        }

        public BitmapDraw()
        {
            fontss = new Font(font_Name, font_Size);
        }
        

        /// <summary>
        /// Rebuilds Graphics from targetBitmap; this is needed after the parameterless constructor
        /// once targetBitmap is set.
        /// </summary>
        public void GetGraphics()
        {
            Graphics = Graphics.FromImage(targetBitmap);
        }
        
        ~BitmapDraw() {
            if (Graphics != null)
            {
                Graphics.Dispose();
            }
        }
        public void Clear() {
            // Resets every pixel of the target to transparent black.
            Graphics.Clear(Color.FromArgb(0));
        }
        public void DrawString(int posX, int posY, string str) {
            // FutiColor is forced to full alpha, so only its RGB counts. The 3-pixel stroke is
            // drawn before the fill, so the fill covers the inner half of the stroke and leaves
            // about 1.5 pixels of outline outside the glyphs.
            Pen objPen = new Pen(Color.FromArgb(255, FutiColor), 3);
            SolidBrush objBrush = new SolidBrush(MojiColor);
            Graphics.SmoothingMode = SmoothingMode.HighQuality;
            // Only this later setting stays in effect for the drawing below.
            Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            GraphicsPath gp = new GraphicsPath();
            FontFamily = this.fontss.FontFamily;
            // The font's Size is passed as the path's em size in world units, so the 50-point
            // default gives glyphs a 50-unit em square starting at the (posX, posY) origin.
            gp.AddString(str, FontFamily, (int)this.fontss.Style, this.fontss.Size, new Point(posX, posY), StringFormat.GenericDefault);
            Graphics.DrawPath(objPen, gp);
            Graphics.FillPath(objBrush, gp);
            objBrush.Dispose();
            gp.Dispose();
            objPen.Dispose();
        }
        /// <summary>
        /// Follows the same stroke-then-fill steps as the overload above, but uses the family,
        /// style and size of the given font instead of fontss.
        /// </summary>
        public void DrawString(int posX,int posY,string str,Font font)
        {
            Pen objPen = new Pen(Color.FromArgb(255, FutiColor), 3);
            SolidBrush objBrush = new SolidBrush(MojiColor);
            Graphics.SmoothingMode = SmoothingMode.HighQuality;
            Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            GraphicsPath gp = new GraphicsPath();
            FontFamily = font.FontFamily;
            gp.AddString(str, FontFamily, (int)font.Style, font.Size, new Point(posX, posY), StringFormat.GenericDefault);
            Graphics.DrawPath(objPen, gp);
            Graphics.FillPath(objBrush, gp);
            objBrush.Dispose();
            gp.Dispose();
            objPen.Dispose();
        }

        void stringLocation() {
        }

        /// <summary>
        /// メーター画像を描画します
        /// </summary>
        /// <param name="barValue">0～100の数値を入れてください</param>
        public void BarGrah(int barValue , int pos_x , int pos_y , int bar_width , int bar_height)
        {
            // Draws a frame at the given rectangle, then a white bar from its left edge whose
            // width is barValue percent of bar_width.
            Graphics.SmoothingMode = SmoothingMode.HighQuality;
            Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle rect = new Rectangle(pos_x, pos_y, bar_width, bar_height);
            GraphicsPath path = new GraphicsPath();
            GraphicsPath path2 = new GraphicsPath();

            // The black 5-pixel stroke followed by the white 2-pixel stroke on the same path
            // leaves a white frame line edged in black.
            Pen pen_outline = new Pen(Color.FromArgb(255, Color.Black), 5);
            Pen pen_inline = new Pen(Color.FromArgb(255, Color.White), 2);

            path.AddRectangle(rect);
            Graphics.DrawPath(pen_outline, path);
            Graphics.DrawPath(pen_inline, path);
            
            // Integer math, multiplied before dividing: bar_width 300 and barValue 45 give 13500 /
            // 100 = 135 pixels. Values above 100 run past the frame, and negative ones give a
            // negative width.
            Rectangle rect2 = new Rectangle(pos_x, pos_y, (bar_width * barValue / 100), bar_height);
            Pen pen_bar = new Pen(Color.FromArgb(255, Color.Black), 1);
            Brush brush_bar = new SolidBrush(Color.White);
            path2.AddRectangle(rect2);
            Graphics.FillPath(brush_bar,path2);
            Graphics.DrawPath(pen_bar, path2);
            
            path2.Dispose();
            brush_bar.Dispose();
            pen_bar.Dispose();
            pen_outline.Dispose();
            pen_inline.Dispose();
            path.Dispose();
        }

        /// <summary>
        /// The geometry is fixed: a 200-pixel circle whose box starts at (100,100), so its centre
        /// is (200,200), a small hub, and hands of 82, 68 and 48 pixels for seconds, minutes and
        /// hours.
        /// </summary>
        public void AnalogClock()
        {
            Graphics.SmoothingMode = SmoothingMode.HighQuality;
            Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Pen objPen = new Pen(Color.FromArgb(255, Color.Black), 12);
            Pen objPen2 = new Pen(Color.FromArgb(255, Color.White), 6);

            GraphicsPath path = new GraphicsPath();

            GraphicsPath path1 = new GraphicsPath();
            GraphicsPath path2 = new GraphicsPath();
            GraphicsPath path3 = new GraphicsPath();
            
            Rectangle rect = new Rectangle(100, 100, 200, 200);
            path.AddArc(rect, 0, 360);

            Rectangle rect2 = new Rectangle(195, 195, 8, 8);
            // Both circles go into one path, so the strokes below draw them together.
            path.AddArc(rect2, 0, 360);
            

            double centerX = 200; //円の中心x座標
            double centerY = 200; //円の中心y座標

            double h, m, s;
            double hx, hy, mx, my;
            
            s = DateTime.Now.Second;
            m = DateTime.Now.Minute + s / 60;
            // Each larger unit carries the fraction of the smaller one, so at 3:30:30 s is 30, m
            // is 30.5 and h is about 3.51. This lets the minute and hour hands move between marks.
            h = DateTime.Now.Hour + m / 60;
            

            //　今の秒の値を用意して・・・

            // 　秒　　
            //　今の秒から　時計座標を計算して　座標を取得、シンプルすぎて　コメントし難い
            double sx, sy;
            double Smeter = 82;

            // The angle pi*(30-s)/30 gives sin 0 and cos -1 at s=0, i.e. (200,118) at the top,
            // since screen y grows downward. At s=15 the tip is at (282,200) on the right, so the
            // hand turns clockwise.
            sx = centerX + Smeter * Math.Sin((Math.PI * (30 - s)) / 30);
            sy = centerY + Smeter * Math.Cos((Math.PI * (30 - s)) / 30);

            // 分
            double Mmeter = 68;
            mx = centerX + Mmeter * Math.Sin((Math.PI * (30 - m)) / 30);
            my = centerY + Mmeter * Math.Cos((Math.PI * (30 - m)) / 30);

            // 時
            double Hmeter = 48;
            // The hour hand uses the same formula on a 12-unit cycle. Hour runs 0 to 23, and h=15
            // gives angle -1.5pi, the same 3 o'clock position as h=3.
            hx = centerX + Hmeter * Math.Sin((Math.PI * (6 - h)) / 6);
            hy = centerY + Hmeter * Math.Cos((Math.PI * (6 - h)) / 6);
            // End points are truncated to whole pixels, while the start stays at the exact centre.
            path1.AddLine((float)centerX, (float)centerY, (int)mx, (int)my);
            path2.AddLine((float)centerX, (float)centerY, (int)sx, (int)sy);
            path3.AddLine((float)centerX, (float)centerY, (int)hx, (int)hy);

            //　秒　分　時　それぞれ太い線と白い線　２つを重ねて描画してる。
            Graphics.DrawPath(objPen, path1);
            Graphics.DrawPath(objPen2, path1);
            Graphics.DrawPath(objPen, path2);
            Graphics.DrawPath(objPen2,path2);
            Graphics.DrawPath(objPen, path3);
            Graphics.DrawPath(objPen2, path3);

            //　円を描画する。
            Graphics.DrawPath(objPen, path);
            Graphics.DrawPath(objPen2, path);

            path3.Dispose();
            path2.Dispose();
            path1.Dispose();
            path.Dispose();

            objPen.Dispose();
            objPen2.Dispose();
            
        }
    }
}
