using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Gui.Alerting.AlertEditor.Conditions;
using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Alerts.Monitors;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Types;
using Xunit;

namespace ComplyGui.Tests
{
    public class SqlAlertKindsTests
    {
        [Fact]
        public void CustomSqlAndSqlConnectivityAlertsFromTheEditorAreSavedInTheConfigurationAndReadBack()
        {
            // As AlertEditorViewModel makes a new alert of each kind (its tabs hold WPF elements, which Mono can't load), and
            // the conditions page AlertEditor opens for it.
            var custom = new AlertViewModel(AlertType.CustomSql.CreateAlert()) { Name = "Open orders" };
            var customPage = new CustomSQLConditionsViewModel(custom);
            Assert.False(customPage.IsValid);
            customPage.CustomSql = "SELECT COUNT(*), 'open orders' FROM dbo.Orders";
            customPage.TriggerLimit = 100;
            var connectivity = new AlertViewModel(AlertType.SystemConnectivitySql.CreateAlert());
            var connectivityPage = new SqlConnectivityConditionsViewModel(connectivity);
            connectivityPage.TolerancePeriod = 2;
            connectivityPage.ToleranceUnit = TimeUnit.Minute;
            Assert.True(customPage.IsValid && connectivityPage.IsValid);

            // As the management page puts them in the server's configuration and sends it; the central stores it on the
            // instance's entity, and the console reads it back from there.
            var configuration = new Configuration();
            configuration.AlertingConfiguration.Alerts = new List<AlertsMonitor> { custom.Alert, connectivity.Alert };
            var entity = new ComplyInstanceEntity();
            entity.SetConfiguration(new CommUpdateConfigurationMessage(configuration).Configuration);
            var alerts = entity.GetConfiguration().AlertingConfiguration.Alerts;

            var customBack = alerts.OfType<CustomSqlAlertMonitor>().Single();
            Assert.Equal(AlertType.CustomSql, customBack.AlertType);
            Assert.Equal("Open orders", customBack.Name);
            Assert.Equal("SELECT COUNT(*), 'open orders' FROM dbo.Orders", customBack.CustomSql);
            Assert.Equal(100, customBack.TriggerLimit);
            Assert.Equal(MonitorServers.AuditingOnly, customBack.AlertType.ByDefaultMonitors());
            var connectivityBack = alerts.OfType<SqlConnectivityMonitor>().Single();
            Assert.Equal(AlertType.SystemConnectivitySql, connectivityBack.AlertType);
            Assert.Equal(2, connectivityBack.TolerancePeriod);
            Assert.Equal(TimeUnit.Minute, connectivityBack.ToleranceUnit);
            Assert.NotNull(connectivityBack.Timer);
        }
    }
}
