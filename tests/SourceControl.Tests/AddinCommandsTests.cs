using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using EnvDTE80;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms;
using SelsaRen.SourceControl.Ssms.Model;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI.Forms;
using DevExpress.XtraEditors;
using Xunit;

namespace SourceControl.Tests
{
    /// <summary>
    /// Gen A's add-in (124) over a link kept in its options file: the node tracker turns the saved link into the
    /// database's mapping, the mapping opens the local Git repository, and the project history command's lookup of the
    /// linked folder reads what was committed. The commit commands script each object from the live database first
    /// (see the README).
    /// </summary>
    public sealed class AddinCommandsTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "scaddin-" + Guid.NewGuid().ToString("N"));

        public AddinCommandsTests()
        {
            ProductInfoInternal.ProductName = ProductInfoInternal.ProductName ?? "SelsaRen Source Control";
            Directory.CreateDirectory(m_root);
        }

        public void Dispose()
        {
            // the options and the mappings are the add-in's statics: the link goes with the test
            ApplicationOptions.Instance.ScConnections.Clear();
            foreach (var mapping in WrapperContainer.MappedDatabases.Where(m => m.Value.DatabaseInfo.DatabaseName == "Sales").ToList())
            {
                mapping.Value.SourceControlSystemForDB = null;
                WrapperContainer.MappedDatabases.Remove(mapping.Key);
            }
            foreach (var file in Directory.GetFiles(m_root, "*", SearchOption.AllDirectories))
                File.SetAttributes(file, FileAttributes.Normal);
            Directory.Delete(m_root, true);
        }

        private sealed class Node : INodeInformation
        {
            public string Name { get; set; }
            public string Context { get; set; }
            public string UrnPath { get; set; }
            public SqlOlapConnectionInfoBase Connection { get; set; }
            public INodeInformation Parent { get; set; }
            public object this[string name] => null;
            public object GetService(Type serviceType) => null;
        }

        /// <summary>SMO's connection string names MARS, which Mono's SqlConnectionStringBuilder does not know.</summary>
        private sealed class NodeConnection : SqlConnectionInfo
        {
            public NodeConnection() : base("SRV1", "tester", "secret")
            {
            }

            public override string ConnectionString => "Data Source=SRV1;User ID=tester;Password=secret";
        }

        /// <summary>A test-side host object (SSMS's DTE): every call answers nothing, so the parts of SSMS the start wires stay absent.</summary>
        private sealed class NoHost : RealProxy
        {
            private NoHost(Type type) : base(type)
            {
            }

            public static T Of<T>() => (T)new NoHost(typeof(T)).GetTransparentProxy();

            public override IMessage Invoke(IMessage message) => new ReturnMessage(null, null, 0, null, (IMethodCallMessage)message);
        }

        private static void Git(string folder, string args)
        {
            var info = new ProcessStartInfo("git", args) { WorkingDirectory = folder, UseShellExecute = false };
            using (var process = Process.Start(info))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        /// <summary>The database Sales on SRV1 linked to a new bare Git repository, as the node tracker maps it.</summary>
        private DatabaseMappingInfo LinkSales()
        {
            var remote = Path.Combine(m_root, "remote.git");
            Git(m_root, "init --bare --initial-branch=master \"" + remote + "\"");
            var local = Path.Combine(m_root, "local");
            var link = new ScConnectionInfo
            {
                IsNative = true, SourceControlType = "Git", Server = "file://" + remote, UserName = "tester", Password = string.Empty,
                Repository = string.Empty, Branch = "master", ProjectPath = "$", SourceControlFolder = local,
                LastChangesFolder = Path.Combine(m_root, "lastchanges"), DatabaseModel = DatabaseModel.DedicatedDatabaseModel
            };

            // the link as the linking command keeps it in the options file
            ApplicationOptions.OptionsFilePath = Path.Combine(m_root, ApplicationOptions.OPTIONS_FILE_NAME);
            ApplicationOptions.Instance.ScConnections.Clear();
            ApplicationOptions.Instance.ScConnections.Add(new ScInfoWrapper { Server = "SRV1", Database = "Sales", FrameworkVersion = 1.4m, SCInfo = new ScConnectionInfoEx(link, null, null) });
            ApplicationOptions.Instance.Save();
            ApplicationOptions.Instance.ScConnections.Clear();

            // an Object Explorer refresh: the node tracker reloads the options and maps the linked databases
            typeof(NodeTrackerBase).GetMethod("CheckForNewLinkedOrUnlinkedDatabases", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(new NodeTracker2008R2(), null);
            DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping("SRV1", "Sales");
            Assert.NotNull(dmi);
            Assert.Equal(local, dmi.SourceControlPath);
            Assert.NotNull(dmi.SourceControlSystemForDB);
            return dmi;
        }

        [Fact]
        public void TwoScriptsCommittedThroughALinkFromTheOptionsFileAreInTheProjectHistory()
        {
            DatabaseMappingInfo dmi = LinkSales();

            // the repository calls of the dedicated commit (CommitChangesToSourceControlDedicated): each script
            // from the last-changes folder into the source-control folder, then one commit of that folder; made, as
            // the executor makes them, on SCSystemForDBWithoutConnection, a new control over the driver the mapping
            // logged in
            var scripts = new Dictionary<string, string>
            {
                { "Tables\\dbo.Orders.sql", "CREATE TABLE dbo.Orders (id int)" },
                { "Views\\dbo.OpenOrders.sql", "CREATE VIEW dbo.OpenOrders AS SELECT id FROM dbo.Orders" }
            };
            ISourceControlSystem nsc = dmi.SCSystemForDBWithoutConnection;
            foreach (var script in scripts)
            {
                string lastChanges = Path.Combine(dmi.LastChangesPath, script.Key.Replace('\\', Path.DirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(lastChanges));
                File.WriteAllText(lastChanges, script.Value);
                string target = Path.Combine(dmi.SourceControlPath, script.Key.Replace('\\', Path.DirectorySeparatorChar));
                var added = nsc.AddChangeForCommitting(lastChanges, target, CommitChangeType.Add, null);
                Assert.False(added.IsError, added.ToString());
            }
            var committed = nsc.CommitChanges(dmi.SourceControlPath, "orders and open orders", dmi.RepoConnectionChecker.RepositoryConnectionAvailable, dmi.DatabaseSCConnectionInfo.TfsPolicyChecked);
            Assert.False(committed.IsError, committed.ToString());

            // "Project history..." on the database node: the command's lookup of the linked folder, whose versions and
            // each version's changed scripts its history window lists (the window itself is not opened here: under
            // Mono the command's wait window, closing on its own thread, can leave a later test's form waiting)
            var node = new Node { Name = "Sales", Context = "Server[@Name='SRV1']/Database[@Name='Sales']", Connection = new NodeConnection() };
            var context = new SsmsNodeContext(node);
            var folder = (NativeSCItem)WrapperContainer.GetSourceControlFolder(context);
            Assert.NotNull(folder);
            folder.Item.Refresh(false);
            var versions = folder.Versions.Cast<ISCVersion>().ToList();
            var version = versions.FirstOrDefault(v => v.Comment.Trim() == "orders and open orders");
            Assert.NotNull(version);
            List<string> changed = folder.GetListOfChangesForVersion(version, Path.Combine(m_root, "history")).Keys.ToList();

            Assert.Contains(changed, c => c.Contains("dbo.Orders.sql"));
            Assert.Contains(changed, c => c.Contains("dbo.OpenOrders.sql"));
        }

        /// <summary>One script committed through the link, as the dedicated commit makes it.</summary>
        private static void CommitOrders(DatabaseMappingInfo dmi)
        {
            var script = Path.Combine(dmi.LastChangesPath, "dbo.Orders.sql");
            Directory.CreateDirectory(dmi.LastChangesPath);
            File.WriteAllText(script, "CREATE TABLE dbo.Orders (id int)");
            ISourceControlSystem nsc = dmi.SCSystemForDBWithoutConnection;
            Assert.False(nsc.AddChangeForCommitting(script, Path.Combine(dmi.SourceControlPath, "dbo.Orders.sql"), CommitChangeType.Add, null).IsError);
            Assert.False(nsc.CommitChanges(dmi.SourceControlPath, "orders", true, false).IsError);
        }

        [Fact]
        public void TheProjectHistoryWindowOpensOnTheLinkedFolder()
        {
            // in SSMS the add-in's libraries are loaded (some of their types need WPF, which Mono lacks)
            foreach (var library in typeof(SsmsCommandTarget).Assembly.GetReferencedAssemblies())
                Assembly.Load(library);
            DatabaseMappingInfo dmi = LinkSales();
            CommitOrders(dmi);
            var node = new Node { Name = "Sales", Context = "Server[@Name='SRV1']/Database[@Name='Sales']", Connection = new NodeConnection() };
            var folder = (NativeSCItem)WrapperContainer.GetSourceControlFolder(new SsmsNodeContext(node));
            folder.Item.Refresh(false);

            // as "Project history..." opens it (the command itself first asks SSMS's shell for the commit page window)
            using (var window = new ViewAllHistoryForm(dmi.ScConnectionInfo.ScConnectionInfo.Server, dmi.ScConnectionInfo.ScConnectionInfo.Repository, folder, dmi))
            {
                window.Show();
                Assert.True(window.Visible);
                window.Close();
            }
        }

        [Fact]
        public void ANodeCommandOnALinkedDatabaseRunsWithoutEndingTheHost()
        {
            DatabaseMappingInfo dmi = LinkSales();
            CommitOrders(dmi);
            // the package creates the command target and starts it on SSMS's DTE
            var target = new SsmsCommandTarget();
            target.VSPackageInit(NoHost.Of<DTE2>(), null, null, null);

            // the user declines the evaluation's offer to activate, names the label and confirms it
            var messages = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
                {
                    if (form is AddLabelForm labelForm)
                    {
                        Controls(labelForm).OfType<TextBox>().First().Text = "release-1";
                        Controls(labelForm).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    }
                    else if (form is XtraMessageBox.MessageBoxForm box)
                    {
                        messages.Add(box.MessageLabel.Text);
                        box.Close();
                    }
                }
            };
            timer.Start();
            // the node's context menu item, clicked: the handler OnConnection hooks to the Object Explorer menu (its
            // DTE here has no menus or toolbars, so the start ends before it hooks the handler)
            var item = new SsmsMenuItem("Create label...", false, null, null, false, null, true);
            var node = new Node { Name = "Sales", Context = "Server[@Name='SRV1']/Database[@Name='Sales']", Connection = new NodeConnection() };
            typeof(SsmsCommandTarget).GetMethod("SsmsManagerMenuItemClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(target, new object[] { item, new SsmsMenuClickEventArgs(new SsmsNodeContext(node), item) });
            timer.Dispose();
            target.OnDisconnection(Extensibility.ext_DisconnectMode.ext_dm_HostShutdown, ref s_none);

            // the evaluation notice is the only message: the command paused and resumed the change listener and ended
            Assert.StartsWith("Evaluation:", Assert.Single(messages));
        }

        [Fact]
        public void ADatabaseNodesMenuIsReadFromTheEmbeddedMenuConfiguration()
        {
            // the source control menu SSMSManager adds to a database's node in Object Explorer, with the texts the click
            // handler matches
            var node = new Node { Name = "Sales", Context = "Server[@Name='SRV1']/Database[@Name='Sales']", Connection = new NodeConnection() };
            var menus = new List<SsmsMenuDescription>();

            typeof(SsmsMenuDescription).Assembly.GetType("SelsaRen.SourceControl.Ssms.SsmsLibrary.SsmsManager", true)
                .GetMethod("ParsingMenu", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new SsmsNodeContext(node), "Database", menus });

            SsmsMenuDescription menu = Assert.Single(menus);
            Assert.Equal("More source control options", menu.Text);
            Assert.Contains(menu.MenuItemDescriptions, i => i.Name == "menuLinkDatabaseToSourceControl" && i.Text == "Link database to source control...");
            Assert.Equal(new[] { "Create branch...", "Merge branches..." },
                menu.MenuItemDescriptions.Single(i => i.IsPopup).Children.Select(c => c.Text));
        }

        [Fact]
        public void AboutShowsTheProductAndItsVersion()
        {
            var target = new SsmsCommandTarget();
            target.VSPackageInit(NoHost.Of<DTE2>(), null, null, null);
            string shown = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var about = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "AboutForm");
                if (about == null)
                    return;
                timer.Stop();
                shown = Controls(about).OfType<LabelControl>().Select(l => l.Text).FirstOrDefault(t => t != null && t.StartsWith("SelsaRen")) + " " + Controls(about).OfType<LabelControl>().Count(l => l.Text == ProductInfo.Instance.FormatVersion);
                about.Close();
            };
            timer.Start();
            object none = null;
            bool handled = false;
            target.Exec("SelsaRen.SourceControl.Ssms.SsmsCommandTarget.About", EnvDTE.vsCommandExecOption.vsCommandExecOptionDoDefault, ref none, ref none, ref handled);
            timer.Dispose();
            target.OnDisconnection(Extensibility.ext_DisconnectMode.ext_dm_HostShutdown, ref s_none);

            Assert.True(handled);
            Assert.Equal("SelsaRen Source Control 1", shown);
        }

        /// <summary>The commit's progress: the first object goes through, then the user cancels.</summary>
        private sealed class CancelAfterFirst : ISetProgress2
        {
            private int m_asked;
            public IEnumerable<string> Steps => new string[0];
            public void SetStepProgress(int currentPercent, int totalProgress, string name) { }
            public void SetStepProgress(string stepName) { }
            public void SetStepProgress(int currentPercent) { }
            public void SetStepProgress(string stepName, int totalCount, bool useWaitingControl) { }
            public bool IfCanceling() => m_asked++ == 0;
            public void SetStepWithCancellation() { }
            public void FinishStepWithCancellation() { }
            public void SetFinishStep() { }
            public void Increment() { }
        }

        [Fact]
        public void ACancelledCommitPutsTheLastChangesScriptOfADeletedObjectBack()
        {
            DatabaseMappingInfo dmi = LinkSales();
            CommitOrders(dmi);
            // the dedicated commit of two objects deleted from the database, cancelled after the first
            var changes = new List<ICommitPageObject>
            {
                new CommitPageObject(true, "dbo.Orders.sql", "Orders", "dbo", SqlObjClass.All, ChangeType.Deleted),
                new CommitPageObject(true, "dbo.Customers.sql", "Customers", "dbo", SqlObjClass.All, ChangeType.Deleted)
            };
            var commit = new CommitChangesToSourceControlDedicated("orders dropped", changes, dmi, null, new SourceControlOperation());

            Assert.Throws<CanceledByUserException>(() => commit.CommitChanges(new CancelAfterFirst(), changes.Count));

            Assert.Equal("CREATE TABLE dbo.Orders (id int)", File.ReadAllText(Path.Combine(dmi.LastChangesPath, "dbo.Orders.sql")));
        }

        /// <summary>An Object Explorer service whose tree cannot be reached.</summary>
        private sealed class NoTreeExplorer : IObjectExplorerService
        {
            public void ConnectToServer(Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo connectionInfo) { }
            public void NewConnection() { }
            public void GetSelectedNodes(out int arraySize, out INodeInformation[] nodes) { arraySize = 0; nodes = null; }
            public INodeInformation FindNode(string context) => null;
            public void SynchronizeTree(INodeInformation node) { }
        }

        [Fact]
        public void ExitIsAllowedWhenTheObjectExplorerTreeCannotBeReached()
        {
            FieldInfo explorer = typeof(SsmsCommandTarget).GetField("s_objectExplorerService", BindingFlags.Static | BindingFlags.NonPublic);
            var options = ApplicationOptions.Instance.Public.SourceControlPublic;
            bool warn = options.WarnAboutPendChanges;
            explorer.SetValue(null, new NoTreeExplorer());
            options.WarnAboutPendChanges = true;
            try
            {
                // File > Exit with the pending-changes warning on: nothing to check, so SSMS may close
                var target = new SsmsCommandTarget();
                Assert.True((bool)typeof(SsmsCommandTarget).GetMethod("CheckPendingChangesAndPromptUserForExit", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null));
            }
            finally
            {
                explorer.SetValue(null, null);
                options.WarnAboutPendChanges = warn;
            }
        }

        private static IEnumerable<Control> Controls(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));

        private static Array s_none;
    }
}
