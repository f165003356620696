/*
 * Checks the canvas and the drawing helpers by scanning pixels. Drawn finds the box around all
 * non-transparent pixels, and Has looks for an exact ARGB value. The tests cover clearing the
 * default 700×500 canvas, a PNG round trip, text fill and outline placement, the bar's filled
 * share, and the clock's ring and hands sampled on a circle.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using Layered;
using Xunit;

namespace Layered.Tests
{
    public class DrawTests
    {
        // 透明でない画素を囲む矩形
        static Rectangle Drawn(Bitmap bitmap)
        {
            // Left and top start at the size and right and bottom at -1, so the first hit sets all
            // four; right still -1 means nothing was drawn. FromLTRB takes exclusive edges, so a
            // lone pixel at (3,4) gives a 1×1 box at (3,4).
            int left = bitmap.Width, top = bitmap.Height, right = -1, bottom = -1;
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                    if (bitmap.GetPixel(x, y).A != 0)
                    {
                        left = Math.Min(left, x); top = Math.Min(top, y);
                        right = Math.Max(right, x); bottom = Math.Max(bottom, y);
                    }
            return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
        }

        static bool Has(Bitmap bitmap, Color color)
        {
            for (int y = 0; y < bitmap.Height; y++)
                for (int x = 0; x < bitmap.Width; x++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        return true;
            return false;
        }

        [Fact]
        public void ClearEmptiesTheDefaultCanvas()
        {
            var canvas = new BitmapClass();
            new BitmapDraw(canvas.bitmap).BarGrah(50, 10, 10, 100, 20);
            Assert.NotEqual(Rectangle.Empty, Drawn(canvas.bitmap));

            canvas.Clear();

            Assert.Equal(new Size(700, 500), canvas.bitmap.Size);
            Assert.Equal(Rectangle.Empty, Drawn(canvas.bitmap));
        }

        [Fact]
        public void SaveWritesPngThatLoadsBackWithTheSamePixels()
        {
            var canvas = new BitmapClass(60, 40);
            new BitmapDraw(canvas.bitmap).BarGrah(30, 5, 5, 50, 20);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            try
            {
                canvas.Save(file);
                using (var loaded = new Bitmap(file))
                {
                    Assert.Equal(System.Drawing.Imaging.ImageFormat.Png, loaded.RawFormat);
                    Assert.Equal(new Size(60, 40), loaded.Size);
                    for (int y = 0; y < 40; y++)
                        for (int x = 0; x < 60; x++)
                            Assert.Equal(canvas.bitmap.GetPixel(x, y), loaded.GetPixel(x, y));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void DrawStringFillsAndOutlinesAtThePosition()
        {
            var canvas = new BitmapClass(400, 200);
            var draw = new BitmapDraw(canvas.bitmap) { MojiColor = Color.Red, FutiColor = Color.Blue };

            draw.DrawString(100, 50, "HH");
            Rectangle own = Drawn(canvas.bitmap);
            Assert.True(Has(canvas.bitmap, Color.Red));
            Assert.True(Has(canvas.bitmap, Color.Blue));
            // The ranges leave room for font metrics: ink can start a little off the given x and
            // some way below the given y.
            Assert.InRange(own.Left, 95, 115);
            Assert.InRange(own.Top, 50, 80);

            canvas.Clear();
            draw.DrawString(10, 20, "HH", new Font(FontFamily.GenericSansSerif, 10));
            Rectangle given = Drawn(canvas.bitmap);
            Assert.InRange(given.Left, 5, 20);
            Assert.InRange(given.Top, 15, 35);
            // With a 10-point font, the text must be under a third of the default's height, which
            // shows the font argument is used.
            Assert.True(given.Height * 3 < own.Height);
        }

        [Fact]
        public void BarGrahFillsTheValuesShareOfTheBar()
        {
            var canvas = new BitmapClass(300, 100);
            new BitmapDraw(canvas.bitmap).BarGrah(40, 20, 20, 200, 40);

            // The bar spans x 20 to 220 and y 20 to 60, and 40% of 200 is 80, so the fill ends
            // near x 100. The pixel at x 60 is white fill, x 120 is empty, and x 220, the right
            // edge, is drawn.
            Assert.Equal(Color.White.ToArgb(), canvas.bitmap.GetPixel(60, 40).ToArgb());
            Assert.Equal(0, canvas.bitmap.GetPixel(120, 40).A);
            Assert.NotEqual(0, canvas.bitmap.GetPixel(220, 40).A);
        }

        // 12時から時計回りの角度: 時針, 分針, 秒針
        static double[] Hands(DateTime t)
        {
            // At 3:30:00, m is 30, so the hour hand is at (3 + 0.5) × 30 = 105°, the minute hand
            // at 180° and the second hand at 0°.
            double m = t.Minute + t.Second / 60.0;
            return new[] { (t.Hour % 12 + m / 60) * 30, m * 6, t.Second * 6.0 };
        }

        [Fact]
        public void AnalogClockDrawsTheRingAndTheHandsForNow()
        {
            var canvas = new BitmapClass();
            DateTime before = DateTime.Now;
            new BitmapDraw(canvas.bitmap).AnalogClock();
            DateTime after = DateTime.Now;

            // Points 100 px right of and above (200,200) must be drawn, and the point 150 px right
            // must not.
            Assert.NotEqual(0, canvas.bitmap.GetPixel(300, 200).A);
            Assert.NotEqual(0, canvas.bitmap.GetPixel(200, 100).A);
            Assert.Equal(0, canvas.bitmap.GetPixel(350, 200).A);
            // Hand angles from both before and after the draw are kept, so a second ticking during
            // AnalogClock can't fail the test.
            var hands = new System.Collections.Generic.List<double>(Hands(before));
            hands.AddRange(Hands(after));
            for (int degree = 0; degree < 360; degree++)
            {
                double angle = degree * Math.PI / 180;
                // Samples the radius-40 circle around (200,200) once per degree, with 0° at 12
                // o'clock and angles running clockwise because y grows downward.
                Color pixel = canvas.bitmap.GetPixel((int)Math.Round(200 + 40 * Math.Sin(angle)), (int)Math.Round(200 - 40 * Math.Cos(angle)));
                // The shortest angular distance to any hand, folded into 0 to 180: for degree 350
                // and a hand at 10, (350 − 10 + 540) % 360 − 180 = −20, which gives 20.
                double gap = hands.Min(hand => Math.Abs((degree - hand + 540) % 360 - 180));
                // Ink is allowed only within 15° of a hand, and ink is required within 1° of one.
                if (pixel.A != 0) Assert.True(gap < 15, "drawn at " + degree);
                if (gap < 1) Assert.NotEqual(0, pixel.A);
            }
        }
    }
}
