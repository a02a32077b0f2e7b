using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Gui;
using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Gui.Filter;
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
            // The editor's "new auditing alert" is AlertType.Data (what the configuration upgrades data alerts to); AlertEditorViewModel
            // makes it as below (its tabs hold WPF elements, which Mono can't load).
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
            // The advanced filter's tree, as its page holds it: the server-operation entry stores under the event's Operation field.
            var properties = new[]
            {
                new ItemConditionProperty("LoginName", null, description: "Login name"),
                new ItemConditionProperty("ServerOperation", null, description: "Server operation", propertyName: "Operation"),
            };
            var root = new ItemCondition { Properties = properties };
            var login = new ItemCondition { CurrentPropertyPath = "LoginName", MatchingOperation = MatchingOperation.NotEquals, Values = new List<object> { @"SHOP\ann" } };
            login.SetParent(root, -1);
            var operation = new ItemCondition { CurrentPropertyPath = "ServerOperation", Values = new List<object> { "Login" } };
            operation.SetParent(login, -1);

            // As ItemMainFilterViewModel.Save and AdvancedFilterViewModel.Save fill it, and MainFilterViewModel sends it.
            var configuration = new Configuration();
            configuration.Data.CurrentAuditType = AuditType.Advanced;
            configuration.Data.AdvancedAuditingConfiguration.FilterConditions.AddRange(AdvancedFilterViewModel.ConvertItemConditions(root.ChildConditions));
            var message = new CommUpdateConfigurationMessage(configuration) { Username = @"SHOP\bob" };

            // 188 stores the message's configuration on the instance's entity; the console reads it back from there.
            var entity = new ComplyInstanceEntity();
            entity.SetConfiguration(message.Configuration);
            var readBack = entity.GetConfiguration();

            Assert.Equal(AuditType.Advanced, readBack.Data.CurrentAuditType);
            var stored = readBack.Data.AdvancedAuditingConfiguration.FilterConditions.Single();
            Assert.Equal("LoginName", stored.PropertyName);
            Assert.Equal("Operation", stored.NextConditions.Single().PropertyName);

            var shown = AdvancedFilterViewModel.ConvertConditions(readBack.Data.AdvancedAuditingConfiguration.FilterConditions).Single();
            Assert.Equal("LoginName", shown.CurrentPropertyPath);
            Assert.Equal(MatchingOperation.NotEquals, shown.MatchingOperation);
            Assert.Equal(@"SHOP\ann", shown.Values.Cast<object>().Single());
            Assert.Equal("ServerOperation", shown.ChildConditions.Single().CurrentPropertyPath);
        }
    }
}
