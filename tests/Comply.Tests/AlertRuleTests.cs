using SelsaRen.Comply;
using SelsaRen.Comply.Shared.Alerts;
using Xunit;

namespace Comply.Tests
{
    public class AlertRuleTests
    {
        private static DiskSpaceMonitor Monitor()
        {
            return new DiskSpaceMonitor(500, DiskSpaceUnit.Megabyte)
            {
                InstanceId = new InstanceId(new InstanceName("SQLHOST", "AUDITED")),
                AvailableSpace = 100,
                DriveLetter = "D:"
            };
        }

        [Fact]
        public void DiskSpaceReport_FillsTheMonitorsValuesIntoTheTemplate()
        {
            var report = new DiskSpaceReport(Monitor());

            Assert.Contains("limit is 500 megabyte(s) and detected available space is 100 megabyte(s)", report.Options.UserSummary);
            Assert.Contains("drive 'D:'", report.Options.UserSummary);
            Assert.Contains(@"'SQLHOST\AUDITED'", report.Options.UserTitle);
            Assert.DoesNotContain("$", report.Options.UserSummary + report.Options.UserTitle);
        }

        [Fact]
        public void DiskSpaceReport_WhenToggled_TakesTheSpaceIsBackText()
        {
            var monitor = Monitor();

            var report = new DiskSpaceReport(monitor, toggled: true);

            Assert.StartsWith("Free space is again available", report.Options.UserSummary);
            Assert.Contains("$DiskAvailableSpace$", monitor.ToggledReportOptions.UserSummary);
        }
    }
}
