using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.Refactor.Ssms.SsmsLibrary;
using Xunit;

namespace Refactor.Tests
{
    /// <summary>The older SSMS add-in's (109) Object Explorer context menus, added to a node as the host selects it.</summary>
    public class ObjectExplorerMenuTests
    {
        /// <summary>A node's menu as the host keeps it: the children added to it, shown as their menu items.</summary>
        private sealed class NodeMenu : HierarchyObject, IWinformsMenuHandler
        {
            public readonly List<object> Children = new List<object>();

            public override void AddChild(string name, object value) { Children.Add(value); }

            public ToolStripItem[] GetMenuItems()
            {
                return Children.OfType<IWinformsMenuHandler>().SelectMany(c => c.GetMenuItems()).ToArray();
            }
        }

        private sealed class Node : INodeInformation
        {
            public Node(string context) { Context = context; }
            public readonly NodeMenu Menu = new NodeMenu();
            public string Context { get; }
            public SqlOlapConnectionInfoBase Connection => null;
            public string Name => Context;
            public INodeInformation Parent => null;
            public string UrnPath => Context;
            public object this[string name] => null;
            public object GetService(Type serviceType) => serviceType == typeof(IMenuHandler) ? Menu : null;
        }

        /// <summary>The host's Object Explorer: its tree sits in the private field the add-in reads by reflection.</summary>
        private sealed class ObjectExplorer : IObjectExplorerService
        {
            private readonly TreeView tree;
            public ObjectExplorer(TreeView treeView) { tree = treeView; }

            public void GetSelectedNodes(out int arraySize, out INodeInformation[] nodes)
            {
                var selected = tree.SelectedNode as HierarchyTreeNode;
                nodes = selected == null ? new INodeInformation[0] : new[] { selected.NodeInformation };
                arraySize = nodes.Length;
            }

            public void ConnectToServer(UIConnectionInfo connectionInfo) { }
            public void NewConnection() { }
            public INodeInformation FindNode(string context) => null;
            public void SynchronizeTree(INodeInformation node) { }
        }

        private sealed class ScriptFactory : IScriptFactory
        {
            public CurrentlyActiveWndConnectionInfo CurrentlyActiveWndConnectionInfo { get; set; }
            public object CreateNewBlankScript(ScriptType scriptType) => null;
            public void CreateNewBlankScript(ScriptType scriptType, UIConnectionInfo connectionInfo, object connection) { }
        }

        [Fact]
        public void ADatabaseNodeGivesItsNameAndAServerFolderKeepsTheWindowsDatabase()
        {
            var connection = new UIConnectionInfo { ServerName = "srv" };
            connection.AdvancedOptions["DATABASE"] = "master";
            ServiceCache.ScriptFactory = new ScriptFactory { CurrentlyActiveWndConnectionInfo = new CurrentlyActiveWndConnectionInfo(connection) };

            Assert.Equal("Sales", ParsedDatabase("Server[@Name='srv']/Database[@Name='Sales']"));
            Assert.Equal("master", ParsedDatabase("Server[@Name='srv']/Folder[@Type='Security']"));
        }

        private static string ParsedDatabase(string context)
        {
            Type parserType = typeof(SsmsManager).Assembly.GetType("SelsaRen.Refactor.Ssms.NodeInformationParser");
            object parser = Activator.CreateInstance(parserType, new object[] { context });
            Assert.True((bool)parserType.GetMethod("ExtractBasicNodeData").Invoke(parser, null));
            return (string)parserType.GetProperty("Database").GetValue(parser);
        }

        [Fact]
        public void ATableNodeGetsTheTableRefactoringsOnceAndADatabaseNodeGetsNone()
        {
            string[][] menus = AddinDomain.Run(SelectATableAndItsDatabase);

            Assert.Equal(new[] { "SelsaRen Refactor", "Safe rename", "Split table", "Add surrogate key", "Replace one-to-many relationship" }, menus[0]);
            Assert.Empty(menus[1]);
        }

        /// <summary>The menus each node holds once selected (the table twice): the add-in's submenu and its items.</summary>
        private static string[][] SelectATableAndItsDatabase()
        {
            var table = new Node("Server[@Name='srv']/Database[@Name='Sales']/Table[@Name='Orders' and @Schema='dbo']");
            var database = new Node("Server[@Name='srv']/Database[@Name='Sales']");
            var tableNode = new HierarchyTreeNode { Text = "dbo.Orders", NodeInformation = table };
            var databaseNode = new HierarchyTreeNode { Text = "Sales", NodeInformation = database };
            var treeView = new TreeView();
            treeView.Nodes.Add(databaseNode);
            databaseNode.Nodes.Add(tableNode);
            ServiceCache.ServiceProvider = new HostServiceProvider();
            ServiceCache.ServiceProvider.AddService(typeof(IObjectExplorerService), new ObjectExplorer(treeView));

            using (var host = new Form())
            {
                host.Controls.Add(treeView);
                host.Show();
                SsmsManager.NodeSelected(null, null);
                treeView.SelectedNode = tableNode;
                treeView.SelectedNode = databaseNode;
                treeView.SelectedNode = tableNode;
                Application.DoEvents();
            }

            return new[] { table, database }.Select(node => node.Menu.GetMenuItems().OfType<ToolStripMenuItem>()
                .SelectMany(menu => new[] { menu.Text }.Concat(menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text))).ToArray()).ToArray();
        }
    }
}
