using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Gui;
using SelsaRen.Comply;
using SelsaRen.Comply.Gui.Alerting.AlertEditor;
using SelsaRen.Comply.Gui.Alerting.AlertEditor.Actions;
using SelsaRen.Comply.Gui.Alerting.AlertEditor.Basic;
using SelsaRen.Comply.Gui.Alerting.AlertEditor.Conditions;
using SelsaRen.Comply.Gui.Alerting.AlertEditor.Interval;
using SelsaRen.Comply.Gui.Alerting.AlertEditor.Servers;
using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Gui.Alerting.Shared;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;
using Xunit;

namespace ComplyGui.Tests
{
    public class AlertEditorTests
    {
        [Fact]
        public void ConditionsEditedOnTheDataAlertsPageAreSavedOnTheAlertAndItsEngineMatchesThem()
        {
            // A new auditing alert, as the editor makes it, and a condition tree over two of the fields AlertingGuiHelper lists for
            // its conditions page (as it makes them, without their WPF value editors, which Mono can't load).
            var alert = new AlertViewModel(AlertType.Data.CreateAlert()) { Name = "Admin logins" };
            var root = new ItemCondition
            {
                Properties = new[]
                {
                    new ItemConditionProperty("LoginName", null, description: "Login name", affectedModel: alert, parentType: "AuditEvent"),
                    new ItemConditionProperty("ServerOperation", null, description: "Server operation", items: Mappings.ServerOperationTypes,
                        propertyName: "Operation", parentType: "AuditEvent"),
                }
            };
            var login = new ItemCondition { CurrentPropertyPath = "LoginName", MatchingOperation = MatchingOperation.StartsWith, Values = new List<object> { "adm" } };
            login.SetParent(root, -1);
            var operation = new ItemCondition { CurrentPropertyPath = "ServerOperation", MatchingOperation = MatchingOperation.Equals, Values = new List<object> { OperationType.CreateLogin } };
            operation.SetParent(login, -1);

            // As DataAlertConditionsAdvancedViewModel saves its tree on every change (its handler also refreshes a WPF visibility,
            // which Mono can't load).
            ((AuditEventMonitor)alert.Alert).Conditions = root.ChildConditions.Select(c => AlertingGuiHelper.ToCondition(c));

            var monitor = (AuditEventMonitor)alert.Alert;
            var saved = monitor.Conditions.Single();
            Assert.Equal("LoginName", saved.PropertyName);
            Assert.Equal(MatchingOperation.StartsWith, saved.MatchingOperation);
            Assert.Equal("AuditEvent", saved.ParentType);
            var savedOperation = saved.NextConditions.Single();
            Assert.Equal("Operation", savedOperation.PropertyName);
            Assert.Equal(OperationType.CreateLogin, savedOperation.Values.Single());

            Assert.True(monitor.CheckCondition(new AuditEvent { LoginName = "admin", Operation = OperationType.CreateLogin }));
            Assert.False(monitor.CheckCondition(new AuditEvent { LoginName = "sadmin", Operation = OperationType.CreateLogin }));
            Assert.False(monitor.CheckCondition(new AuditEvent { LoginName = "admin", Operation = OperationType.DropLogin }));

            // Opened again, the page shows the server-operation entry the condition was made with.
            var reopened = new DataAlertConditionsAdvancedViewModel(alert).RootCondition.ChildConditions.Single();
            Assert.Equal("LoginName", reopened.CurrentPropertyPath);
            Assert.Equal("ServerOperation", reopened.ChildConditions.Single().CurrentPropertyPath);
        }

        [Fact]
        public void ASystemAlertEditedThroughItsPagesIsSavedWithItsNameConditionIntervalAndActions()
        {
            // A new central disk space alert, as the editor makes it, and the pages AlertEditor opens for it.
            var alert = new AlertViewModel(AlertType.SystemCentralDiskSpace.CreateAlert());
            var basic = new BasicSettingsViewModel(alert);
            var conditions = new CentralDiskSpaceConditionsViewModel(alert);
            var interval = new CheckIntervalViewModel(alert);
            var actions = new ActionsViewModel(alert, null);

            basic.Name = "Central disk";
            basic.Severity = Severity.High;
            conditions.MinimumSpace = 5;
            conditions.Unit = DiskSpaceUnit.Gigabyte;
            interval.RepeatIntervalUnit = TimeUnit.Hour;
            interval.RepeatIntervalLength = 2;
            actions.ByEmail = true;
            Assert.False(actions.IsValid);
            actions.EmailTo = "dba@example.com";

            Assert.True(basic.IsValid && conditions.IsValid && interval.IsValid && actions.IsValid);
            var monitor = (DiskSpaceMonitor)alert.Alert;
            Assert.Equal("Central disk", monitor.Name);
            Assert.Equal(Severity.High, monitor.ReportOptions.Severity);
            Assert.Equal(5, monitor.MinimumSpace);
            Assert.Equal(DiskSpaceUnit.Gigabyte, monitor.Unit);
            Assert.Equal(InformMe.ThroughGui | InformMe.ByEmail, monitor.ReportOptions.NotificationOptions);
            Assert.Equal("dba@example.com", monitor.ReportOptions.EmailTo);
            Assert.Equal(TimeSpan.FromHours(2), monitor.Timer.TimeSpan);
            Assert.Equal(10, interval.PreviewValues.Count);
            Assert.Equal(TimeSpan.FromHours(18), interval.PreviewValues[9] - interval.PreviewValues[0]);
            Assert.Equal(interval.PreviewValues[0], monitor.Timer.TargetTime);

            // Opened again, the interval page shows the saved span as that many seconds.
            Assert.Equal(7200, new CheckIntervalViewModel(alert).RepeatIntervalLength);

            basic.Name = " ";
            Assert.False(basic.IsValid);
        }

        [Fact]
        public void TheAlertEditorsTitlesItsServersPageAndTheCentralServerShowTheAlertingTexts()
        {
            // The management tab's new and edit commands make the editor so; the editor's title is read from the texts first.
            Assert.Equal("New auditing alert", new AlertEditorViewModel(AlertType.Data, null).Title);
            var alert = new AlertViewModel(AlertType.Data.CreateAlert()) { Name = "Admin logins" };
            Assert.Equal("Edit alert ", new AlertEditorViewModel(alert, null).Title);

            // The servers page refuses an alert on no server.
            var servers = new ServersViewModel(alert);
            Assert.False(servers.IsValid);
            Assert.Equal("Please select at least one server ", servers.GetErrorsString("PotentialServers"));

            // The server lists name the repository's host by its role.
            var central = new AlertServerViewModel(new InstanceId(new InstanceName("SQLHOST", "CRD"), true), null);
            Assert.Equal("Central repository database", central.Description);
        }

        [Fact]
        public void AValueAddedToAConditionRowAfterItsValuesWereRetypedIsSavedOnTheCondition()
        {
            var condition = new Condition { PropertyName = "LoginName", MatchingOperation = MatchingOperation.Equals, Values = new List<object> { "sa" } };
            var row = new ConditionViewModel(condition);

            row.ValuesAsString = "admin" + Environment.NewLine + "sa";
            row.Values.Add("backup");
            row.Values.Remove("sa");

            Assert.Equal(new object[] { "admin", "backup" }, condition.Values);
        }
    }
}
