/*
 * Tests that need a desktop session: the CPU reader yields a percentage, and a layered window
 * takes the size of the bitmap it is given.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Layered;
using Xunit;

namespace Layered.Tests
{
    public class DesktopTests
    {
        [Fact]
        public void CpuUsageIsAPercentage()
        {
            var cpu = new GetCPUinfo();
            // The first reading is discarded, and each later reading comes a second after the one
            // before it.
            cpu.TimesCPU();
            Thread.Sleep(1000);
            Assert.InRange(cpu.TimesCPU(), 0f, 100f);
            Thread.Sleep(1000);
            Assert.InRange(cpu.intTimesCPU(), 0, 100);
        }

        [Fact]
        public void SetLayeredWindowSizesTheFormToTheCanvas()
        {
            var canvas = new BitmapClass(320, 240);
            using (var form = new Form { FormBorderStyle = FormBorderStyle.None })
            {
                new LayeredWindow(form).SetLayeredWindow(canvas.bitmap);
                Assert.Equal(new Size(320, 240), form.Size);
            }
        }
    }
}
