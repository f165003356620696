/*
 * Shows a borderless layered window that, once a second, repaints an off-screen bitmap with an
 * analog clock, the time, a CPU percentage and a bar, then hands that bitmap to the window. The
 * constructor loads the saved settings first, because the window position, text colors and font
 * all come from them. It then starts a one-second timer whose Tick calls Redraw.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Layered;

namespace Layered.Example
{
    // 時計と CPU メーターを透過ウィンドウに描く
    class ClockForm : Form
    {
        /// <summary>
        /// The Win32 extended style that makes a window layered; CreateParams adds it so the window
        /// is created that way.
        /// </summary>
        const int WS_EX_LAYERED = 0x80000;

        iniFile ini = new iniFile();
        BitmapClass canvas = new BitmapClass();
        BitmapDraw draw;
        LayeredWindow layered;
        GetCPUinfo cpu = new GetCPUinfo();
        Timer timer = new Timer();

        ClockForm()
        {
            ini.Load();
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(ini.position_x, ini.position_y);

            // The drawing helper is bound to the canvas's bitmap, so what Redraw clears and draws
            // is the same bitmap it passes to SetLayeredWindow.
            draw = new BitmapDraw(canvas.bitmap);
            draw.MojiColor = ini.MojiColor;
            draw.FutiColor = ini.FutiColor;
            layered = new LayeredWindow(this);

            timer.Interval = 1000;
            // The first paint comes on the first tick, about a second after start.
            timer.Tick += (sender, e) => Redraw();
            timer.Start();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // The OR keeps every style the base class already set.
                cp.ExStyle |= WS_EX_LAYERED;
                return cp;
            }
        }

        void Redraw()
        {
            // CPU usage is read once, so the text and the bar show the same value.
            int cpuValue = cpu.intTimesCPU();
            canvas.Clear();
            draw.AnalogClock();
            draw.DrawString(320, 120, DateTime.Now.ToString("HH:mm:ss"), ini.FontName);
            draw.DrawString(320, 220, "CPU " + cpuValue + "%", ini.FontName);
            draw.BarGrah(cpuValue, 330, 320, 300, 40);
            layered.SetLayeredWindow(canvas.bitmap);
        }

        [STAThread]
        static void Main()
        {
            Application.Run(new ClockForm());
        }
    }
}
