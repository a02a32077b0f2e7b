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
            Assert.Contains("Trigger limit was 1 and the script returned Not available because exception occured", report.Options.UserSummary);
            Assert.True(monitor.IsTooggled);
            Assert.NotNull(monitor.ScriptErrorMessage);
        }
    }
}
