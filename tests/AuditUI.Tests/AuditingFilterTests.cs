using System.Collections.Generic;
using System.Linq;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using SelsaRen.Audit.UI.Shared.Controls.Configure;
using Xunit;

namespace AuditUI.Tests
{
    public class AuditingFilterTests
    {
        [Fact]
        public void SimpleToAdvancedFilter_ConvertsFirstDatabaseUnderLogin_WithoutServerOperations()
        {
            var server = new ServersTreeItemWrapper { Type = ServerItemType.Server, AllApplications = new List<string>(), AllLogins = new List<string>() };
            server.ConfigurationInfo = new ConfigurationInfo(null, Configuration.CreateDefaultConfiguration(null));
            var viewModel = new AuditingFilterViewModel(server);
            viewModel.DatabaseConditions.Clear();
            viewModel.Logins.Selection = CheckList.SelectionType.Include;
            viewModel.Logins.CheckList.Add(new CheckList.CheckListItem(true, "sa"));
            viewModel.DatabaseConditions.Add(new DatabaseConditionWrapper { DatabaseName = "Sales", Operations = { OperationType.Insert } });
            viewModel.DatabaseConditions.Add(new DatabaseConditionWrapper { DatabaseName = "Stock", Operations = { OperationType.Update } });

            var login = viewModel.SimpleToAdvancedFilter().FilterConditions.Single(c => c.PropertyName == "LoginName");

            Assert.Equal(2, login.NextConditions.Count);
            Assert.All(login.NextConditions, database => Assert.Equal("DatabaseName", database.Tag));
        }
    }
}
