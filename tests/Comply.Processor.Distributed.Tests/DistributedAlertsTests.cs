using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using SelsaRen.Comply;
using SelsaRen.Comply.Processor.Distributed;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Alerts.Monitors;
using Xunit;

namespace Comply.Processor.Distributed.Tests
{
    public class DistributedAlertsTests
    {
        // The manager's own constructor opens a package, whose hash needs key material missing from the sources; the alerts
        // actor needs only its configuration and the audited server's connection string (port 1 on loopback is closed).
        [Fact]
        public void CustomSqlAlertWhoseScriptCantRunIsReportedOnce()
        {
            var manager = (DistributedMangerActor)FormatterServices.GetUninitializedObject(typeof(DistributedMangerActor));
            var fields = BindingFlags.NonPublic | BindingFlags.Instance;
            typeof(DistributedMangerActor).GetField("m_configuration", fields).SetValue(manager, new Configuration());
            typeof(DistributedMangerActor).GetField("m_auditingConnectionString", fields)
                .SetValue(manager, "Data Source=tcp:127.0.0.1,1;Initial Catalog=tempdb;User ID=a;Password=a;Connect Timeout=5");
            var monitor = (CustomSqlAlertMonitor)AlertType.CustomSql.CreateAlert();
            monitor.Enabled = true;
            monitor.CustomSql = "SELECT COUNT(*) FROM sys.databases";
            monitor.TriggerLimit = 1;
            // As the actor's configuration update marks each alert with the instance it runs on.
            monitor.InstanceId = new InstanceId(new InstanceName("AUDITED", false, null), false);
            var actor = new AlertsDistributedActor(manager) { Alerts = new AlertsMonitor[] { monitor } };

            actor.CheckSystemAlerts().Wait();
            monitor.Timer.TargetTime = monitor.Timer.TargetTime.AddMinutes(-1);
            actor.CheckSystemAlerts().Wait();

            var report = Assert.IsType<CustomSqlReport>(actor.PendingAlertReports.Single());
            Assert.Equal(monitor.Id, report.AlertId);
            Assert.True(monitor.IsTooggled);
            Assert.False(string.IsNullOrEmpty(monitor.ScriptErrorMessage));
            // the toggled (error) report: the raised title and the SQL error
            Assert.Equal("Custom SQL query value equals or above limit value.", report.Options.UserTitle);
            Assert.Contains("The custom SQL query returned error: " + monitor.ScriptErrorMessage, report.Options.UserSummary);
            Assert.DoesNotContain("{0}", report.Options.UserSummary);
        }

        [Fact]
        public void ABurstOfMatchingEventsGivesNoMoreReportsThanTheTotalCapOfSixtyAMinute()
        {
            var manager = (DistributedMangerActor)FormatterServices.GetUninitializedObject(typeof(DistributedMangerActor));
            typeof(DistributedMangerActor).GetField("m_configuration", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(manager, new Configuration());
            var monitor = new AuditEventMonitor(e => true) { Enabled = true, Throttle = new Throttle(1000, System.TimeSpan.FromMinutes(1)) };
            monitor.InstanceId = new InstanceId(new InstanceName("AUDITED", false, null), false);
            var actor = new AlertsDistributedActor(manager) { Alerts = new AlertsMonitor[] { monitor } };

            actor.CheckDataAlerts(Enumerable.Range(0, 61).Select(i => new SelsaRen.Comply.Shared.Packages.AuditEvent())).Wait();

            Assert.Equal(60, actor.PendingAlertReports.Count);
        }

        // A row at or above the limit (the values CheckAlertSpecificCondition stores from it; no server here to read one from).
        [Fact]
        public void CustomSqlReportOverTheLimitCarriesTheRaisedTitleAndItsValues()
        {
            var monitor = (CustomSqlAlertMonitor)AlertType.CustomSql.CreateAlert();
            monitor.TriggerLimit = 10;
            monitor.ScriptResult = 12;
            monitor.InstanceId = new InstanceId(new InstanceName("AUDITED", false, null), false);

            var report = new CustomSqlReport(monitor);

            Assert.Equal("Custom SQL query value equals or above limit value.", report.Options.UserTitle);
            Assert.Contains("The custom query returned result 12 = but alerting should trigger if it is >= to 10.", report.Options.UserSummary);
        }
    }
}
