using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.SystemStatus.StatusTypes;
using Xunit;

namespace Comply.Tests
{
    public class AlertRuleTests
    {
        private static DiskStatus Disk(long freeBytes)
        {
            return new DiskStatus("/tmp") { AvailableFreeSpace = freeBytes };
        }

        [Fact]
        public void DiskSpaceAlert_FiresBelowTheMinimumOnly()
        {
            var monitor = new DiskSpaceMonitor(500, DiskSpaceUnit.Megabyte);

            Assert.True(monitor.CheckAlertSpecificCondition(Disk(100L * 1024 * 1024)));
            Assert.Equal(100, monitor.AvailableSpace);
            Assert.False(monitor.CheckAlertSpecificCondition(Disk(500L * 1024 * 1024)));
            Assert.False(monitor.CheckAlertSpecificCondition("not a disk status"));
        }

        [Fact]
        public void DiskSpaceAlert_WhenToggled_FiresOnceSpaceIsBack()
        {
            var monitor = new DiskSpaceMonitor(500, DiskSpaceUnit.Megabyte) { IsTooggled = true };

            Assert.False(monitor.CheckAlertSpecificCondition(Disk(100L * 1024 * 1024)));
            Assert.True(monitor.CheckAlertSpecificCondition(Disk(2L * 1024 * 1024 * 1024)));
        }
    }
}
