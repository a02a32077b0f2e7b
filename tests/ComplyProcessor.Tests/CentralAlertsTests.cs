using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using SelsaRen.Comply;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Processor.Central;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Alerts.Monitors;
using SelsaRen.Comply.Shared.Types.Entities;
using Xunit;

namespace ComplyProcessor.Tests
{
    public class CentralAlertsTests
    {
        // The manager's own constructor opens a package, whose hash needs key material missing from the sources; the alerts
        // actor needs only the repository's connection string. Port 1 on this machine's loopback is closed.
        [Fact]
        public void SqlConnectivityAlertIsRaisedOnceTheRepositoryServerIsOutLongerThanItsTolerance()
        {
            var manager = (CentralManagerActor)FormatterServices.GetUninitializedObject(typeof(CentralManagerActor));
            typeof(CentralManagerActor).GetField("m_crdConnectionString", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(manager, "Data Source=tcp:127.0.0.1,1;Initial Catalog=SelsaRenCrd;Integrated Security=false;User ID=a;Password=a;Connect Timeout=5");
            var monitor = (SqlConnectivityMonitor)AlertType.SystemConnectivitySql.CreateAlert();
            monitor.Enabled = true;
            // the outage tolerated, as 006's condition page saves it
            monitor.TolerancePeriod = 3;
            monitor.ToleranceUnit = TimeUnit.Second;
            // As the actor's configuration update marks each alert with the instance it runs on.
            monitor.InstanceId = new InstanceId(new InstanceName("CENTRAL", false, null), true);
            var actor = new AlertsCentralActor(manager) { Alerts = new AlertsMonitor[] { monitor } };

            actor.CheckSystemAlerts().Wait();
            // within the tolerance: not raised
            Assert.Empty(actor.TriggeredAlertReports);
            Assert.False(monitor.IsTooggled);

            System.Threading.Thread.Sleep(3500);
            monitor.Timer.TargetTime = DateTimeOffset.Now.AddSeconds(-1);
            actor.CheckSystemAlerts().Wait();

            var report = Assert.IsType<SqlConnectivityReport>(actor.TriggeredAlertReports.Single());
            Assert.Equal(monitor.Id, report.AlertId);
            Assert.Equal("SelsaRen Audit could not connect to SQL Server", report.Options.UserTitle);
            Assert.Contains("tolerance for connection interruption is 3 ", report.Options.UserSummary);
            Assert.True(monitor.IsTooggled);

            // Still unreachable on the next check: no second report until the connection is back.
            monitor.Timer.TargetTime = DateTimeOffset.Now.AddSeconds(-1);
            actor.CheckSystemAlerts().Wait();
            Assert.Single(actor.TriggeredAlertReports);
        }

        // The check the tampering monitor starts has no console polling its results: a tampered row it finds raises the
        // tampering alert when the check ends.
        [Fact]
        public void TamperingFoundByTheMonitorsCheckRaisesTheTamperingAlert()
        {
            var manager = (CentralManagerActor)FormatterServices.GetUninitializedObject(typeof(CentralManagerActor));
            typeof(CentralManagerActor).GetField("m_crdConnectionString", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(manager, "Data Source=tcp:127.0.0.1,1;Initial Catalog=SelsaRenCrd;Integrated Security=false;User ID=a;Password=a;Connect Timeout=5");
            var monitor = (CrdTamperingMonitor)AlertType.SystemDataTampering.CreateAlert();
            monitor.Enabled = true;
            monitor.InstanceId = new InstanceId(new InstanceName("CENTRAL", false, null), true);
            var alerts = new AlertsCentralActor(manager) { Alerts = new AlertsMonitor[] { monitor } };
            typeof(CentralManagerActor).GetProperty("AlertsCentralActor").SetValue(manager, alerts);
            var integrity = new CrdIntegrityActor(manager);

            // As the repository's check reports a tampered row and then its end.
            typeof(CrdIntegrityActor).GetMethod("progressDispatcher_TamperedEntityDetected", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(integrity, new object[] { null, new TamparedEntityEventArgs(new TamperedEntity()) });
            typeof(CrdIntegrityActor).GetMethod("m_progressDispatcher_ProcessingFinished", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(integrity, new object[] { null, EventArgs.Empty });

            Assert.True(System.Threading.SpinWait.SpinUntil(() => alerts.TriggeredAlertReports.OfType<TamperingDetectedReport>().Any(), 10000));
        }
    }
}
