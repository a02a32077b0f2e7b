using System;
using System.Collections.Generic;
using SelsaRen.Comply;
using SelsaRen.Comply.Shared;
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
        public void AlertingConfiguration_OnLoad_UpgradesOldDataAlertTypesAndTheBlackoutToATolerance()
        {
            var dml = new AuditEventMonitor { AlertType = AlertType.DataDml };
            var network = new ConnectivityMonitorCentral(TimeSpan.FromSeconds(90.7));
            var tuned = new ConnectivityMonitorCentral(TimeSpan.FromSeconds(90)) { TolerancePeriod = 5 };
            var serialized = new AlertingConfiguration { Alerts = new List<AlertsMonitor> { dml, network, tuned } }.SerializedAlerts;

            var loaded = new AlertingConfiguration { SerializedAlerts = serialized }.Alerts;

            Assert.Equal(AlertType.Data, loaded[0].AlertType);
            Assert.Equal(90, ((ConnectivityMonitorCentral)loaded[1]).TolerancePeriod);
            Assert.Equal(5, ((ConnectivityMonitorCentral)loaded[2]).TolerancePeriod);
        }
    }
}
