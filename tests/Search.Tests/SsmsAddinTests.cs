using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI;
using SelsaRen.Search;
using SelsaRen.Search.Controls;
using SelsaRen.Search.Forms;
using SelsaRen.Search.Options;
using SelsaRen.Search.Ssms;
using SelsaRen.Search.Ssms.SsmsLibrary;
using Xunit;

namespace Search.Tests
{
    /// <summary>The SSMS search add-in as the host joins it: its command target, Object Explorer selection and tool windows.</summary>
    [Collection("Search options")]
    public class SsmsAddinTests
    {
        private const string CommandPrefix = SsmsCommandTarget.SSMS_COMMAND_TARGET_NAMESPACE + ".";

        /// <summary>An Object Explorer node as the host serves it.</summary>
        internal sealed class Node : INodeInformation
        {
            public Node(string name, string context) { Name = name; Context = context; }
            public string Context { get; }
            public SqlOlapConnectionInfoBase Connection { get; set; }
            public NodeMenu Menu { get; set; }
            public string Name { get; }
            public INodeInformation Parent => null;
            public string UrnPath => Context;
            public object this[string name] => null;
            public object GetService(Type serviceType) => serviceType == typeof(IMenuHandler) ? Menu : null;
        }

        /// <summary>A node's menu as the host keeps it: the children added to it, shown as their menu items.</summary>
        internal sealed class NodeMenu : HierarchyObject, IWinformsMenuHandler
        {
            public readonly List<object> Children = new List<object>();

            public override void AddChild(string name, object value) { Children.Add(value); }

            public ToolStripItem[] GetMenuItems()
            {
                return Children.OfType<IWinformsMenuHandler>().SelectMany(c => c.GetMenuItems()).ToArray();
            }
        }

        /// <summary>The host's Object Explorer tree: the add-in's manager follows the first tree it is given for the whole process.</summary>
        private static readonly TreeView ObjectExplorerTree = new TreeView();

        /// <summary>The host's Object Explorer: its tree sits in the private field the add-in reads by reflection.</summary>
        private sealed class ObjectExplorer : IObjectExplorerService
        {
            private readonly TreeView tree;

            public ObjectExplorer(TreeView treeView) { tree = treeView; }

            public INodeInformation Synchronized { get; private set; }

            /// <summary>The server's hierarchy, as the host hands it out (a non-public member the add-in calls).</summary>
            private IExplorerHierarchy GetHierarchy(SqlConnectionInfo connection)
            {
                return new Hierarchy { Root = (HierarchyTreeNode)tree.Nodes[0] };
            }

            public void GetSelectedNodes(out int arraySize, out INodeInformation[] nodes)
            {
                var selected = tree.SelectedNode as HierarchyTreeNode;
                nodes = selected == null ? new INodeInformation[0] : new[] { selected.NodeInformation };
                arraySize = nodes.Length;
            }

            public void ConnectToServer(UIConnectionInfo connectionInfo) { }
            public void NewConnection() { }
            public INodeInformation FindNode(string context) => null;
            public void SynchronizeTree(INodeInformation node) { Synchronized = node; }
        }

        private sealed class Hierarchy : IExplorerHierarchy
        {
            public HierarchyTreeNode Root { get; set; }
        }

        /// <summary>The host's script factory: the connection of the active window.</summary>
        private sealed class ScriptFactory : IScriptFactory
        {
            public CurrentlyActiveWndConnectionInfo CurrentlyActiveWndConnectionInfo { get; set; }
            public object CreateNewBlankScript(ScriptType scriptType) => null;
            public void CreateNewBlankScript(ScriptType scriptType, UIConnectionInfo connectionInfo, object connection) { }
        }

        [Fact]
        public void ObjectSearchOnASelectedNodeIsRefusedByTheLicenceCheckAndOpensNoWindow()
        {
            // no Search product is held by the activation manager: the check refuses, the add-in reports it
            ErrorHandlingSupport.AllowTerminateApplication = false;
            var treeView = ObjectExplorerTree;
            treeView.Nodes.Clear();
            var serverNode = new HierarchyTreeNode { Text = "srv", NodeInformation = new Node("srv", "Server[@Name='srv']") };
            var databaseNode = new HierarchyTreeNode { Text = "Sales", NodeInformation = new Node("Sales", "Server[@Name='srv']/Database[@Name='Sales']") };
            serverNode.Nodes.Add(databaseNode);
            treeView.Nodes.Add(serverNode);
            ServiceCache.ServiceProvider = new HostServiceProvider();
            ServiceCache.ServiceProvider.AddService(typeof(IObjectExplorerService), new ObjectExplorer(treeView));
            ServiceCache.ScriptFactory = new ScriptFactory
            {
                CurrentlyActiveWndConnectionInfo = new CurrentlyActiveWndConnectionInfo(new UIConnectionInfo { ServerName = "srv", AuthenticationType = 0 })
            };
            using (var host = new Form())
            using (var closer = CloseMessages(host))
            {
                host.Controls.Add(treeView);
                host.Show();
                var target = new SsmsCommandTarget { MarshallingControl = treeView };
                SsmsManager.NodeSelected(null, null);
                treeView.SelectedNode = databaseNode;
                Application.DoEvents();
                Helper.CSession = null;

                object variantIn = null, variantOut = null;
                bool handled = false;
                target.Exec(CommandPrefix + "DatabaseObjectSearchMenu", EnvDTE.vsCommandExecOption.vsCommandExecOptionDoDefault, ref variantIn, ref variantOut, ref handled);

                Assert.True(handled);
                // the session is handed to the search window only once the licence check lets the search run
                Assert.Null(Helper.CSession);
                host.Controls.Remove(treeView);
            }
        }

        [Fact]
        public void ObjectExplorerMenusOfATableAndADatabaseHoldTheSearchCommandsForEach()
        {
            var connection = new SqlConnectionInfo("srv");
            var table = new Node("Orders", "Server[@Name='srv']/Database[@Name='Sales']/Table[@Name='Orders' and @Schema='dbo']") { Connection = connection, Menu = new NodeMenu() };
            var database = new Node("Sales", "Server[@Name='srv']/Database[@Name='Sales']") { Connection = connection, Menu = new NodeMenu() };
            var databaseNode = new HierarchyTreeNode { Text = "Sales", NodeInformation = database };
            var tableNode = new HierarchyTreeNode { Text = "dbo.Orders", NodeInformation = table };
            databaseNode.Nodes.Add(tableNode);
            var treeView = ObjectExplorerTree;
            treeView.Nodes.Clear();
            treeView.Nodes.Add(databaseNode);
            ServiceCache.ServiceProvider = new HostServiceProvider();
            ServiceCache.ServiceProvider.AddService(typeof(IObjectExplorerService), new ObjectExplorer(treeView));
            using (var host = new Form())
            {
                host.Controls.Add(treeView);
                host.Show();
                SsmsManager.NodeSelected(null, null);
                treeView.SelectedNode = tableNode;
                treeView.SelectedNode = databaseNode;
                Application.DoEvents();
                host.Controls.Remove(treeView);
            }

            // the host shows a separator and the add-in's submenu
            var tableMenu = (ToolStripMenuItem)table.Menu.GetMenuItems().Last();
            var databaseMenu = (ToolStripMenuItem)database.Menu.GetMenuItems().Last();
            Assert.Equal("SelsaRen Search", tableMenu.Text);
            Assert.Equal(new[] { "Database object search...", "Database text search...", "View dependencies...", "Safe rename...", "Edit extended properties..." },
                tableMenu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.Equal(new[] { "Database object search...", "Database text search...", "View dependencies...", "Edit extended properties..." },
                databaseMenu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
        }

        [Fact]
        public void AFoundObjectIsSelectedInTheHostsObjectExplorerThroughTheRegisteredNavigation()
        {
            // the server's tree as Object Explorer shows it, its folders filled when expanded
            var orders = new HierarchyTreeNode { Text = "dbo.Orders", NodeInformation = new Node("Orders", "Server[@Name='SRV']/Database[@Name='Sales']/Table[@Name='Orders' and @Schema='dbo']") };
            var tables = new HierarchyTreeNode { Text = "Tables", Populate = n => n.Nodes.AddRange(new TreeNode[] { new HierarchyTreeNode { Text = "dbo.Customers" }, orders }) };
            var sales = new HierarchyTreeNode { Text = "Sales", Populate = n => n.Nodes.Add(tables) };
            var databases = new HierarchyTreeNode { Text = "Databases", Populate = n => n.Nodes.AddRange(new TreeNode[] { new HierarchyTreeNode { Text = "System Databases" }, sales }) };
            var server = new HierarchyTreeNode { Text = "SRV", Populate = n => n.Nodes.Add(databases) };
            var treeView = new TreeView();
            treeView.Nodes.Add(server);
            var objectExplorer = new ObjectExplorer(treeView);
            ServiceCache.ServiceProvider = new HostServiceProvider();
            ServiceCache.ServiceProvider.AddService(typeof(IObjectExplorerService), objectExplorer);

            // what the add-in registers when it connects, and the search screens navigate through
            ObjectExplorerManager.Initialize();
            using (CloseMessages(null))
            {
                SelsaRen.Search.Contracts.ContractsManager.ObjectExplorerManager.InvokeNavigateToNode(
                    new CurrentSession("SRV", "Sales", true, null, null), "Table", "dbo", "Orders", null);
            }

            Assert.Same(orders.NodeInformation, objectExplorer.Synchronized);
        }

        [Fact]
        public void AFoundObjectMissingFromTheHostsObjectExplorerIsReportedInAWarning()
        {
            var tables = new HierarchyTreeNode { Text = "Tables", Populate = n => n.Nodes.Add(new HierarchyTreeNode { Text = "dbo.Customers" }) };
            var sales = new HierarchyTreeNode { Text = "Sales", Populate = n => n.Nodes.Add(tables) };
            var databases = new HierarchyTreeNode { Text = "Databases", Populate = n => n.Nodes.Add(sales) };
            var treeView = new TreeView();
            treeView.Nodes.Add(new HierarchyTreeNode { Text = "SRV", Populate = n => n.Nodes.Add(databases) });
            ServiceCache.ServiceProvider = new HostServiceProvider();
            ServiceCache.ServiceProvider.AddService(typeof(IObjectExplorerService), new ObjectExplorer(treeView));

            ObjectExplorerManager.Initialize();
            string warning = null;
            using (var reader = new Timer { Interval = 50 })
            {
                reader.Tick += (s, e) =>
                {
                    // Mono's message box keeps its text in this field
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (box == null)
                        return;
                    warning = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
                    box.Close();
                };
                reader.Start();
                SelsaRen.Search.Contracts.ContractsManager.ObjectExplorerManager.InvokeNavigateToNode(
                    new CurrentSession("SRV", "Sales", true, null, null), "Table", "dbo", "Orders", null);
            }

            Assert.Equal("Unable to navigate to selected object. Selected object was not found in a Database Object explorer tree.", warning);
        }

        [Fact]
        public void ObjectSearchWindowHoldsTheSearchScreenForTheNodesServerWithThatServersSavedSearches()
        {
            // no server answers here (port 1 of this machine): the screen's database lists fail and it goes on
            const string server = "localhost,1";
            // Load replaces the instance (when the file exists), and Save writes the current instance
            ApplicationOptions.Instance.Load();
            var options = ApplicationOptions.Instance;
            options.Internal.DatabaseObjectSearchOptionsInternal.HistoryObjectSearchList = new List<HistoryObjectSearch>
            {
                new HistoryObjectSearch { SearchText = "Invoice", ServerName = server, ObjectNames = true },
                new HistoryObjectSearch { SearchText = "Elsewhere", ServerName = "other", ObjectNames = true },
            };
            options.Save();
            try
            {
                // what the object search command leaves for its window: the selected node's session
                Helper.CSession = new CurrentSession(server, "Sales", false, "sa", "pw");
                Helper.CallingObjects = null;
                using (var host = new Form())
                using (var closer = CloseMessages(host))
                {
                    // the host makes the window's control by its type name and shows it
                    var window = (ObjectSearchWraper)Activator.CreateInstance(typeof(ObjectSearchWraper));
                    host.Controls.Add(window);
                    host.Show();

                    var screen = Assert.IsType<DatabaseObjectSearchForm>(window.SearchControl);
                    var searchText = (ComboBox)screen.Controls.Find("cmbSearchText", true)[0];
                    Pump(() => searchText.Items.Count > 0);
                    Assert.Equal(new[] { "Invoice" }, searchText.Items.Cast<object>().Select(i => i.ToString()).ToArray());
                }
            }
            finally
            {
                Helper.CSession = null;
                ApplicationOptions.Instance.Internal.DatabaseObjectSearchOptionsInternal.HistoryObjectSearchList.Clear();
                ApplicationOptions.Instance.Save();
            }
        }

        [Fact]
        public void HiddenTextSearchWindowStopsGivesUpItsScreenAndIsReusedForTheNextSearch()
        {
            Helper.CSession = new CurrentSession("localhost,1", "Sales", false, "sa", "pw");
            try
            {
                using (var host = new Form())
                using (var closer = CloseMessages(host))
                {
                    host.Show();
                    // the host makes the window's control by its type name; its hiding event is kept to be raised
                    int made = 0;
                    bool visible = false;
                    object control = null;
                    EnvDTE80._dispWindowVisibilityEvents_WindowHidingEventHandler hiding = null;
                    var window = FakeHost.Make(typeof(EnvDTE80.Window2), w => w
                        .On("get_Object", args => control)
                        .On("get_Visible", args => visible)
                        .On("set_Visible", args => visible = (bool)args[0]));
                    var windows = FakeHost.Of<EnvDTE80.Windows2>(f => f.On("CreateToolWindow2", args =>
                    {
                        made++;
                        control = args[5] = Activator.CreateInstance(Type.GetType((string)args[2] + ", " + typeof(SelsaRen.Search.Ssms.TextSearchWraper).Assembly.FullName));
                        host.Controls.Add((Control)control);
                        return window;
                    }));
                    var events = FakeHost.Of<EnvDTE80.Events2>(f => f.Set("get_WindowVisibilityEvents", FakeHost.Make(typeof(EnvDTE80.WindowVisibilityEvents),
                        v => v.On("add_WindowHiding", args => hiding = (EnvDTE80._dispWindowVisibilityEvents_WindowHidingEventHandler)args[0]))));
                    var dte = FakeHost.Of<EnvDTE80.DTE2>(f => f.Set("get_Windows", windows).Set("get_Events", events));

                    object instance = null;
                    Utils.GetToolWindowControlFromPool(dte, null, "SelsaRen.Search.Ssms.dll", typeof(SelsaRen.Search.Ssms.TextSearchWraper).FullName, "Database text search", ref instance, true);
                    var searchWindow = Assert.IsType<SelsaRen.Search.Ssms.TextSearchWraper>(instance);
                    var first = Assert.IsType<DatabaseTextSearchForm>(searchWindow.SearchControl);
                    Assert.True(visible);

                    visible = false;
                    hiding((EnvDTE.Window)window);
                    Assert.True(first.IsDisposed);

                    instance = null;
                    Utils.GetToolWindowControlFromPool(dte, null, "SelsaRen.Search.Ssms.dll", typeof(SelsaRen.Search.Ssms.TextSearchWraper).FullName, "Database text search", ref instance, true);
                    Assert.Same(searchWindow, instance);
                    Assert.Equal(1, made);
                    Assert.True(visible);
                    var second = Assert.IsType<DatabaseTextSearchForm>(searchWindow.SearchControl);
                    Assert.NotSame(first, second);
                    Assert.Same(second, Assert.Single(searchWindow.Controls.Cast<Control>()));
                }
            }
            finally
            {
                Helper.CSession = null;
            }
        }

        [Fact]
        public void OptionsCommandOpensTheSearchOptionsScreenWithTheAddinsShortcutCheck()
        {
            SearchOptionsForm seen = null;
            bool callbackSet = false;
            using (var opener = new Timer { Interval = 50 })
            {
                opener.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.OfType<SearchOptionsForm>().FirstOrDefault(f => f.Visible);
                    if (form == null)
                        return;
                    opener.Stop();
                    seen = form;
                    callbackSet = form.SCCallback != null;
                    form.DialogResult = DialogResult.Cancel;
                };
                opener.Start();

                object variantIn = null, variantOut = null;
                bool handled = false;
                new SsmsCommandTarget().Exec(CommandPrefix + "Options", EnvDTE.vsCommandExecOption.vsCommandExecOptionDoDefault, ref variantIn, ref variantOut, ref handled);
            }

            Assert.NotNull(seen);
            Assert.True(callbackSet);
        }

        /// <summary>Closes the messages and dialogs that open over the host while a test runs.</summary>
        private static Timer CloseMessages(Form host)
        {
            var closer = new Timer { Interval = 100 };
            closer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != host && f.Modal).ToList())
                    open.Close();
            };
            closer.Start();
            return closer;
        }

        private static void Pump(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.Elapsed < TimeSpan.FromSeconds(60))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }
    }
}
