using System.Threading;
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
            cpu.TimesCPU();
            Thread.Sleep(1000);
            Assert.InRange(cpu.TimesCPU(), 0f, 100f);
            Thread.Sleep(1000);
            Assert.InRange(cpu.intTimesCPU(), 0, 100);
        }
    }
}
