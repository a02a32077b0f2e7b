using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Types;
using Xunit;

namespace ComplyGui.Tests
{
    public class AlertAndFilterReadBackTests
    {
        [Fact]
        public void NewAuditingAlertKeepsItsKindAndConditionsThroughTheEditorsCopy()
        {
            // The editor's "new auditing alert" is AlertType.Data (what the configuration upgrades data alerts to).
            var model = new AlertViewModel(AlertType.Data.CreateAlert()) { Name = "Logins on sales" };
            var monitor = (AuditEventMonitor)model.Alert;
            monitor.Conditions = new List<Condition>
            {
                new Condition { PropertyName = "DatabaseName", MatchingOperation = MatchingOperation.Equals, Values = new List<object> { "sales" } }
            };

            var copy = (AlertViewModel)model.Clone();

            Assert.Equal(AlertType.Data, copy.Type);
            Assert.Equal("Auditing alerts", copy.AlertBaseType);
            Assert.Equal("Logins on sales", copy.Name);
            Assert.NotSame(model.Alert, copy.Alert);
            var condition = ((AuditEventMonitor)copy.Alert).Conditions.Single();
            Assert.Equal("DatabaseName", condition.PropertyName);
            Assert.Equal(MatchingOperation.Equals, condition.MatchingOperation);
            Assert.Equal("sales", condition.Values.Single());
            Assert.Equal("System alerts", new AlertViewModel(AlertType.SystemCrdFileSize.CreateAlert()).AlertBaseType);
        }

        [Fact]
        public void FilterSavedIntoTheConfigurationsUiDataIsReadBackFromTheCentralsStore()
        {
            // As ItemMainFilterViewModel.Save fills it and MainFilterViewModel sends it.
            var configuration = new Configuration();
            configuration.Data.CurrentAuditType = AuditType.Simple;
            configuration.Data.SimpleAuditingConfiguration.FilterConditions.Add(
                new Condition { PropertyName = "LoginName", MatchingOperation = MatchingOperation.NotEquals, Values = new List<object> { @"SHOP\ann" } });
            var message = new CommUpdateConfigurationMessage(configuration) { Username = @"SHOP\bob" };

            // 188 stores the message's configuration on the instance's entity; the console reads it back from there.
            var entity = new ComplyInstanceEntity();
            entity.SetConfiguration(message.Configuration);
            var readBack = entity.GetConfiguration();

            Assert.Equal(AuditType.Simple, readBack.Data.CurrentAuditType);
            var condition = readBack.Data.SimpleAuditingConfiguration.FilterConditions.Single();
            Assert.Equal("LoginName", condition.PropertyName);
            Assert.Equal(MatchingOperation.NotEquals, condition.MatchingOperation);
            Assert.Equal(@"SHOP\ann", condition.Values.Single());
        }
    }
}
