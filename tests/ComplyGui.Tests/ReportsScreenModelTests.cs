using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply;
using SelsaRen.Comply.Reports;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Reports.Shared;
using SelsaRen.Comply.Reports.Shared.Columns;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared.Types;
using SelsaRen.Comply.Shared.Types.Entities;
using SelsaRen.Comply.WebForms.Reports.Options;
using Xunit;

namespace ComplyGui.Tests
{
    /// <summary>
    /// The reports screens' model (192's ReportsModel as the console's Home, CommonReports, CommonReport, CustomReports and
    /// EventsView drive it; their controls are WPF, which Mono can't load).
    /// </summary>
    public class ReportsScreenModelTests
    {
        [Fact]
        public void ChoosingACommonReportGivesACopyOfItsDefinitionAndAReportOnItWhosePreviewSendsTheParameters()
        {
            // Home.InitReportConfig, then the common reports tab's list
            Initializer.Initialize(new ReportingConfiguration() { PageSize = 20 });
            var model = new ReportsModel();
            model.LoadCommonReports();
            var chosen = model.Categories.SelectMany(c => c.Reports).First(r => r.Parameters.Count > 0);
            var changes = new List<string>();
            model.Property(m => m.CommonReport).WhenChangedExecute((m, p) => changes.Add(p));

            model.SelectCommonDefinition(chosen);

            Assert.NotSame(chosen, model.CommonDefinition);
            Assert.Equal(chosen.Report, model.CommonDefinition.Report);
            Assert.Same(model.CommonDefinition, model.CommonReport.Definition);
            Assert.Equal(chosen.Parameters.Select(p => p.ParameterType), model.CommonReport.Parameters.Select(p => p.ParameterType));
            Assert.Same(model.Pager, model.CommonReport.Pager);
            Assert.Equal(1, model.Pager.CurrentPage);
            Assert.Equal(20, model.Pager.RowsPerPage);
            Assert.Equal(ColumnType.StartTime, model.OrderBy_ColumnType);
            Assert.True(model.OrderBy_Descending);
            Assert.Equal(new[] { "CommonReport" }, changes);

            // CommonReport's preview: the screen's parameter values go into the definition, which EventsView sends as XML
            model.CommonDefinition.Parameters.Clear();
            model.CommonDefinition.Parameters.AddRange(model.CommonReport.Parameters);
            model.CommonDefinition.OrderBy = new[] { new OrderByColumn { ColumnType = model.OrderBy_ColumnType, Descending = model.OrderBy_Descending } };
            var sent = model.CommonDefinition.ToXmlString().FromXmlString<CommonDefinition>();
            Assert.Equal(chosen.Report, sent.Report);
            Assert.Equal(model.CommonReport.Parameters.Select(p => p.ParameterType), sent.Parameters.Select(p => p.ParameterType));
            Assert.True(sent.OrderBy[0].Descending);

            // the export's definition is the common one
            var cli = model.GetCliDefinition();
            Assert.False(cli.IsCustom);
            Assert.Same(model.CommonDefinition, cli.CommonDefinition);
            Assert.Null(cli.CustomDefinition);
        }

        [Fact]
        public void CustomDefinitionSavedThroughTheCentralIsReadBackWithItsFilterColumnsAndOrder()
        {
            Initializer.Initialize(new ReportingConfiguration() { PageSize = 20 });
            var model = new ReportsModel { IsCustomReports = true };
            var central = new List<CommMessageBase>();
            var saved = new List<ReportDefinitionEntity>();
            // what the central does with these two messages: keeps the user's definitions and lists them
            ReportsModel.SendMessageHandler = (message, timeout) =>
            {
                central.Add(message);
                var save = message as CommReportCustomDefinitionSaveMessage;
                if (save != null)
                {
                    saved.Add(save.CustomDefinitionXml.FromXmlString<ReportDefinitionEntity>());
                }
                var list = message as CommReportCustomDefinitionsListMessage;
                if (list != null)
                {
                    list.CustomReportDefinitionsXml = Serialization.ToXmlString(saved);
                }
                return new ReplyMessage<CommMessageBase>(message);
            };
            try
            {
                // the new definition Home puts first in the list, opened
                var entity = model.GetNewReportDefinition();
                model.SelectCustomDefinition(entity);
                Assert.Equal(entity.Id, model.NewDefinitionId);
                Assert.Equal(CommonDefinition.AllOutputColumns.ToList(), model.CustomDefinition.DisplayColumns[0].Select(c => c.ColumnType).ToList());
                Assert.Equal(ColumnType.StartTime, model.OrderBy_ColumnType);
                Assert.Same(model.CustomDefinition, model.CustomReport.Definition);

                // CustomReports' save: the filter, its SQL and columns chosen, stored on the entity, sent as XML
                entity.DefinitionName = "Logins of ann";
                var condition = new Condition { PropertyName = "LoginName", MatchingOperation = MatchingOperation.Equals, Values = new List<object> { @"SHOP\ann" } };
                var parameters = new List<SqlParameterProxy>();
                model.CustomDefinition.FilterProxy = new List<Condition> { condition };
                model.CustomDefinition.SqlWhereExpression = ConditionToSql.ToSql(new Condition { NextConditions = new List<Condition> { condition } }, parameters, true, false);
                model.CustomDefinition.Parameters = parameters;
                model.CustomDefinition.DisplayColumns[0] = model.CustomDefinition.DisplayColumns[0].Take(3).ToArray();
                model.CustomDefinition.OrderBy = new[] { new OrderByColumn { ColumnType = ColumnType.LoginName, Descending = false } };
                model.SelectedCustomDefinitionEntity.DefinitionData = model.CustomDefinition.GetDefinitionDataBinary();
                var reply = model.SendMessage(new CommReportCustomDefinitionSaveMessage(model.CurrentUser, Serialization.ToXmlString(model.SelectedCustomDefinitionEntity)), 30000);
                Assert.True(reply.Success);

                // Home.LoadCustomReportDefinitions: the list comes back and the saved one is opened again
                var listed = model.GetCustomReportDefinitions();
                var definitions = Serialization.FromXmlString<List<ReportDefinitionEntity>>(listed.Message.CustomReportDefinitionsXml);
                var back = definitions.Single();
                Assert.Equal(entity.Id, back.Id);
                Assert.Equal("Logins of ann", back.DefinitionName);
                model.SelectCustomDefinition(back);

                Assert.Equal(model.CurrentUser, ((CommReportCustomDefinitionsListMessage)central.Last()).Username);
                var filter = model.CustomDefinition.FilterProxy.Single();
                Assert.Equal("LoginName", filter.PropertyName);
                Assert.Equal(@"SHOP\ann", filter.Values.Single());
                Assert.Equal("((LoginName = @LoginName_0))", model.CustomDefinition.SqlWhereExpression.Trim());
                Assert.Equal(@"SHOP\ann", model.CustomDefinition.Parameters.Single().ParameterValue);
                Assert.Equal(3, model.CustomDefinition.DisplayColumns[0].Length);
                Assert.Equal(ColumnType.LoginName, model.OrderBy_ColumnType);
                Assert.False(model.OrderBy_Descending);
                Assert.True(model.GetCliDefinition().IsCustom);

                // EventsView keeps the columns chosen for the new report in the user's default definition; the next new
                // report starts from them, without the filter
                model.DefaultDefinition = back;
                model.SelectCustomDefinition(model.GetNewReportDefinition());
                Assert.Equal(3, model.CustomDefinition.DisplayColumns[0].Length);
                Assert.Equal(ColumnType.LoginName, model.OrderBy_ColumnType);
                Assert.Empty(model.CustomDefinition.FilterProxy);
            }
            finally
            {
                ReportsModel.SendMessageHandler = null;
            }
        }

        [Fact]
        public void UserOptionsReadFromTheCentralAreSavedBackWithTheQuickExportFormatChosen()
        {
            var model = new ReportsModel();
            var stored = new UserOptionsData { DateTimeFormatString = "yyyy-MM-dd HH:mm:ss.fff", ShowTimeAsUtc = true, CaseSensitiveSearch = false, QuickExportFormat = "PDF" };
            var sent = new List<CommMessageBase>();
            // the central's answers to the options tab and to a save
            ReportsModel.SendMessageHandler = (message, timeout) =>
            {
                sent.Add(message);
                var get = message as CommReportUserOptionsGetMessage;
                if (get != null)
                {
                    get.UserOptionsXml = stored.ToXmlString();
                }
                return new ReplyMessage<CommMessageBase>(message);
            };
            try
            {
                // Home.LoadOptions: the options, then the data sources, then the view model the Options tab shows
                var reply = model.GetUserOptions();
                var dataSources = new System.Collections.ObjectModel.ObservableCollection<DataSource>
                {
                    new DataSource { Id = Guid.NewGuid(), Name = DataSource.CURRENT_CRD_NAME, ConnectionString = "Data Source=CENTRAL;Initial Catalog=SelsaRenCrd;Integrated Security=True" }
                };
                model.UserOptions = new UserOptionsViewModel(model);
                model.UserOptions.Init(reply.Message.UserOptionsXml.FromXmlString<UserOptionsData>(), dataSources, new InstanceName("CENTRAL", null));

                Assert.Equal(model.CurrentUser, ((CommReportUserOptionsGetMessage)sent.Single()).Username);
                Assert.Equal("yyyy-MM-dd HH:mm:ss.fff", model.UserOptions.DateTimeFormatString);
                Assert.True(model.UserOptions.ShowTimeAsUtc);
                Assert.Equal(DataSource.CURRENT_CRD_NAME, model.UserOptions.DataSources.Single().Name);
                Assert.Equal("CENTRAL", model.UserOptions.DataSources.Single().CentralInstance.HostName);

                // EventsView's export menu: the format chosen is saved with the options
                model.UserOptions.QuickExportFormat = "CSV";
                Assert.True(model.UserOptions.Save().Success);
                var save = (CommReportUserOptionsSaveMessage)sent.Last();
                Assert.Equal(model.CurrentUser, save.Username);
                var saved = save.UserOptionsXml.FromXmlString<UserOptionsData>();
                Assert.Equal("CSV", saved.QuickExportFormat);
                Assert.Equal("yyyy-MM-dd HH:mm:ss.fff", saved.DateTimeFormatString);
                Assert.True(saved.ShowTimeAsUtc);
                Assert.Equal("CSV", model.GetCliDefinition().UserOptions.QuickExportFormat);
            }
            finally
            {
                ReportsModel.SendMessageHandler = null;
            }
        }
    }
}
