using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.UnitTest.Data.Options;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.UI.Controls;
using SelsaRen.UnitTest.UI.Interfaces;
using Xunit;

namespace SelsaRen.UnitTest.Tests
{
    public class UnitTestsExplorerTests
    {
        // Test double of the host: gives back the servers of the saved layout; no other command is reached.
        private class FakeHost : ICommandsProvider, IOptionsProvider
        {
            public string Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            public event OnInstallFrameworkCanceledEventHandler InstallFrameworkCanceled { add { } remove { } }
            public event OnUninstallFrameworkCanceledEventHandler UninstallFrameworkCanceled { add { } remove { } }
            public List<ServerObject> LoadServers(List<ServerRecord> servers, IMessagesListener listener) =>
                servers.Select(r =>
                {
                    var server = new ServerObject(r.Name, r.ConnectionString);
                    foreach (string db in r.Databases) server.AddDatabase(new DatabaseObject(server, db));
                    return server;
                }).ToList();
            public string GetOptionsDir() { Directory.CreateDirectory(Dir); return Dir; }
            public string GetShortcutForCommandId(string commandId) => null;
            public void SetActiveDatabase(DatabaseObject database) { }
            public ExecResult RunTest(IUITestsManager testsManager, IObject obj) => throw new NotSupportedException();
            public void Cancel() { }
            public IObject Refresh(IUITestsManager testsManager, IObject obj) => throw new NotSupportedException();
            public DatabaseObject AddDatabase() => throw new NotSupportedException();
            public void OpenNewOutputScript(string content, string connectionString, string name, string fullScriptPath) { }
            public TestClassObject ShowNewTestClass(DatabaseObject database) => null;
            public void ShowNewTest(IUITestsManager testsManager, IObject parent) { }
            public void RenameClass(TestClassObject testClass) { }
            public void RenameTest(TestObject test) { }
            public bool EditClass(TestClassObject testClass, out string error) => throw new NotSupportedException();
            public bool EditTest(TestObject test, out string error) => throw new NotSupportedException();
            public ExecResult DeleteClass(IUITestsManager testsManager, TestClassObject testClass) => throw new NotSupportedException();
            public ExecResult DeleteTest(IUITestsManager testsManager, TestObject test) => throw new NotSupportedException();
            public ServerObject ConnectNewServer() => null;
            public void StartInstalltSQLt(DatabaseObject database) { }
            public void StartInstallSqlCopTests(DatabaseObject database) { }
        }

        private static TreeView Tree(UnitTestsWindow window) => window.Controls.OfType<TreeView>().Single();

        // UNT: the Unit Test Explorer shows a database added to a server under it, and shows it again when reopened from its saved layout.
        [Fact]
        public void Explorer_shows_an_added_database_under_its_server_and_again_after_reopening()
        {
            var host = new FakeHost();
            var server = new ServerObject("srv1", "Data Source=srv1;Integrated Security=true");
            var window = new UnitTestsWindow();
            window.Bind(host, host, null);
            window.InitAsync(new List<ServerObject> { server }, null);

            window.AddNewDatabase(server, new DatabaseObject(server, "Sales"));

            TreeNode serverNode = Assert.Single(Tree(window).Nodes.Cast<TreeNode>());
            Assert.Equal("srv1", serverNode.Text);
            Assert.Equal("Sales", Assert.Single(serverNode.Nodes.Cast<TreeNode>()).Text);
            Assert.Same(server, window.UITestsManager.GetServers().Single());

            var reopened = new UnitTestsWindow();
            reopened.Bind(host, host, null);
            reopened.InitAsync(new List<ServerObject>(), null);

            TreeNode restored = Assert.Single(Tree(reopened).Nodes.Cast<TreeNode>());
            Assert.Equal("srv1", restored.Text);
            Assert.Equal("Sales", Assert.Single(restored.Nodes.Cast<TreeNode>()).Text);
            Directory.Delete(host.Dir, true);
        }
    }
}
