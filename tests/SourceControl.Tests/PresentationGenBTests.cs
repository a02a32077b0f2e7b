using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using SelsaRen.Common.Misc;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Presentation;
using SelsaRen.SourceControl.Presentation.Database;
using SelsaRen.SourceControl.Presentation.History;
using SelsaRen.SourceControl.Presentation.History.ViewModels;
using SelsaRen.SourceControlUI.UI.Controls;
using Xunit;

namespace SourceControl.Tests
{
    /// <summary>
    /// Gen B's presentation over its links: history through the history view model, the working
    /// repository copy moved by the options.
    /// </summary>
    public sealed class PresentationGenBTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "scgenbui-" + Guid.NewGuid().ToString("N"));

        public PresentationGenBTests()
        {
            Directory.CreateDirectory(m_root);
            ProductInfoInternal.ProductName = ProductInfoInternal.ProductName ?? "SelsaRen Source Control";
        }

        public void Dispose()
        {
            foreach (var file in Directory.GetFiles(m_root, "*", SearchOption.AllDirectories))
                File.SetAttributes(file, FileAttributes.Normal);
            Directory.Delete(m_root, true);
        }

        private static void RunGit(string folder, params string[] args)
        {
            var info = new ProcessStartInfo("git", string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                WorkingDirectory = folder,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            using (var process = Process.Start(info))
            {
                var output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, output);
            }
        }

        /// <summary>
        /// A database's script folder linked to a local Git repository: two objects' scripts are
        /// committed through the link's driver (as the action center commits) and the history view
        /// model reads both changesets back, the newest first; an object's own history holds only its
        /// commit.
        /// </summary>
        [Fact]
        public void TwoCommittedObjectsAreReadBackInTheHistory()
        {
            string remote = Path.Combine(m_root, "remote.git");
            RunGit(m_root, "init", "--bare", "--initial-branch=master", remote);
            var link = new LinkDatabaseInfo
            {
                DatabaseInfo = new DatabaseInfo { ServerAndDb = new ServerAndDb("srv", "Sales") },
                SourceControlConnectionInfo = new SourceControlConnectionInfo
                {
                    SourceControlType = SCNativeType.GIT,
                    RepositoryPath = "file://" + remote,
                    Username = "tester",
                    Password = string.Empty,
                    ActiveBranch = "master",
                    LocalRootPath = Path.Combine(m_root, "workingcopy"),
                    RelativeProjectPath = string.Empty
                }
            };

            // linking maps the repository into the link's working folder (the linking wizard's step)
            Assert.True(SourceControlDriver.Driver(link.SourceControlConnectionInfo).MapRepository());

            Commit(link, Path.Combine("Tables", "dbo.Orders.sql"), "CREATE TABLE dbo.Orders (a int)", "add orders");
            Commit(link, Path.Combine("Views", "dbo.OrderList.sql"), "CREATE VIEW dbo.OrderList AS SELECT a FROM dbo.Orders", "add order list");

            var history = HistoryOf(link, null);
            Assert.Equal("add order list", history[0].CommitMessage.Trim());
            Assert.Contains(history, c => c.CommitMessage.Trim() == "add orders");
            var viewHistory = HistoryOf(link, "Views/dbo.OrderList.sql");
            Assert.Equal("add order list", Assert.Single(viewHistory).CommitMessage.Trim());
        }

        /// <summary>
        /// The object history window ("View history..." on an object of a Git link) lists the object's two commits,
        /// newest first, with the focused commit's changed script and its action; focusing the older commit shows its
        /// details, and compared with the newer commit the diff's repository side holds the script the older commit
        /// left. It is built as the command builds it,
        /// without the command's wait window: under Mono that window, made on its own thread while the history window
        /// makes its controls, can crash libgdiplus. The diff pane's database side is scripted from SQL Server, which
        /// nothing serves here: the pane has no database script, and no message is shown.
        /// </summary>
        [Fact]
        public void TheObjectHistoryWindowListsTheObjectsTwoCommits()
        {
            string remote = Path.Combine(m_root, "remote.git");
            RunGit(m_root, "init", "--bare", "--initial-branch=master", remote);
            var link = new LinkDatabaseInfo
            {
                DatabaseInfo = new DatabaseInfo { ServerAndDb = new ServerAndDb("srv", "Sales"), CurrentSession = new MsSQLConnectionInfo("127.0.0.1,1", "Sales", true, null, null) { Timeout = 1 } },
                SourceControlConnectionInfo = new SourceControlConnectionInfo
                {
                    SourceControlType = SCNativeType.GIT,
                    RepositoryPath = "file://" + remote,
                    Username = "tester",
                    Password = string.Empty,
                    ActiveBranch = "master",
                    LocalRootPath = Path.Combine(m_root, "workingcopy"),
                    RelativeProjectPath = string.Empty
                }
            };
            Assert.True(SourceControlDriver.Driver(link.SourceControlConnectionInfo).MapRepository());
            Commit(link, Path.Combine("Tables", "dbo.Orders.sql"), "CREATE TABLE dbo.Orders (a int)", "add orders");
            Commit(link, Path.Combine("Tables", "dbo.Orders.sql"), "CREATE TABLE dbo.Orders (a int, b int)", "add column b");
            ProductInfo.Instance.Initialize(SelsaRenProductId.SourceControl, new Version(1, 0));

            var shown = new List<string>();
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.OfType<XtraMessageBox.MessageBoxForm>().Where(f => f.Visible).ToList())
                {
                    shown.Add(box.MessageLabel.Text);
                    box.Close();
                }
            };
            timer.Start();
            List<object> rows, olderRows;
            string newerScript, olderScript;
            using (var window = new HistoryForm(link, new ObjectHistoryInfo { Type = SqlObjClass.Table, Schema = "dbo", Name = "Orders", Server = "srv" }))
            {
                window.Show();
                rows = Rows(window);
                // the user focuses the older commit, then compares it with the newer one instead of the database
                var history = Controls(window).OfType<GridControl>().First(g => g.Rows.Cast<DataGridViewRow>().Any(r => r.DataBoundItem is Changeset));
                history.CurrentCell = history.Rows[1].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                olderRows = Rows(window);
                var compareWith = Controls(window).OfType<ComboBoxEdit>().Single(c => c.Properties.Items.OfType<ChangesetsAsSource>().Any());
                compareWith.SelectedItem = compareWith.Properties.Items.OfType<ChangesetsAsSource>().First();
                var diff = Controls(window).OfType<MergeDiffTool>().Single().MergedSessionUI1.TextDifferenceUI;
                newerScript = diff.LeftTextViewer.TextContent;
                olderScript = diff.RightTextViewer.TextContent;
                window.Close();
            }
            timer.Dispose();

            Assert.Empty(shown);
            var listed = rows.OfType<Changeset>().ToList();
            Assert.Equal(new[] { "add column b", "add orders" }, listed.Select(c => c.CommitMessage.Trim()));
            Assert.All(listed, c => Assert.False(string.IsNullOrEmpty(c.Version) || string.IsNullOrEmpty(c.User)));
            var changed = Assert.Single(rows.OfType<ChangesetDetails>());
            Assert.Equal("Tables/dbo.Orders.sql", changed.Path);
            Assert.Equal("Modified", changed.Status);
            // the older commit's details; the repository side holds the object's script as that commit left it
            var added = Assert.Single(olderRows.OfType<ChangesetDetails>());
            Assert.Equal("Tables/dbo.Orders.sql", added.Path);
            Assert.Equal("Added", added.Status);
            Assert.Equal("CREATE TABLE dbo.Orders (a int)", olderScript.Trim());
            Assert.Equal("CREATE TABLE dbo.Orders (a int, b int)", newerScript.Trim());
        }

        private static IEnumerable<Control> Controls(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));

        private static List<object> Rows(Control window) => Controls(window).OfType<DataGridView>().SelectMany(g => g.Rows.Cast<DataGridViewRow>()).Select(r => r.DataBoundItem).ToList();

        private static void Commit(LinkDatabaseInfo link, string relativePath, string script, string comment)
        {
            string path = Path.Combine(link.SourceControlConnectionInfo.LocalProjectPath, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, script);
            var change = new CommitObject { CommitChangeType = CommitChangeType.Add, Path = path, RelativePath = relativePath };

            Assert.True(SourceControlDriver.Driver(link.SourceControlConnectionInfo).InvokeSafe(sc => sc.CommitChanges(new List<CommitObject> { change }, comment)));
        }

        private static List<Changeset> HistoryOf(LinkDatabaseInfo link, string relativePath)
        {
            // the history window's view model (internal to the presentation)
            Type viewModelType = typeof(WorkingCopyOfRepository).Assembly.GetType("SelsaRen.SourceControl.Presentation.History.ViewModels.ChangeSetsViewModel");
            object viewModel = Activator.CreateInstance(viewModelType, link, relativePath);
            return (List<Changeset>)viewModelType.GetProperty("Changesets").GetValue(viewModel);
        }

        /// <summary>
        /// The options move the working repository copy: the links' data folders are copied to the
        /// new location and every path of a working-folder link is rewritten to it.
        /// </summary>
        [Fact]
        public void MovingTheWorkingRepositoryCopyMovesTheLinksFolders()
        {
            string savedOptions = NewApplicationOptions.OptionsFilePath;
            NewApplicationOptions.OptionsFilePath = Path.Combine(m_root, "Options.json");
            try
            {
                string oldCopy = Path.Combine(m_root, "old"), newCopy = Path.Combine(m_root, "new");
                string data = Path.Combine(oldCopy, "Data", "srv", "Sales");
                var options = new NewApplicationOptions();
                options.General.WorkingRepositoryCopy = oldCopy;
                options.LinksCollection.AddLink(new LinkDatabaseInfo
                {
                    DatabaseInfo = new DatabaseInfo
                    {
                        ServerAndDb = new ServerAndDb("srv", "Sales"),
                        LocalPath = Path.Combine(data, "DatabaseScripts"),
                        LocalStaticDataPath = Path.Combine(data, "StaticDataScriptLocation"),
                        LocalMigrationScriptsPath = Path.Combine(data, "MigrationScripts")
                    },
                    SourceControlConnectionInfo = new SourceControlConnectionInfo
                    {
                        SourceControlType = SCNativeType.WorkingFolder,
                        RepositoryPath = Path.Combine(m_root, "repository"),
                        LocalRootPath = Path.Combine(data, "Repository")
                    }
                });
                options.Save();
                Directory.CreateDirectory(Path.Combine(data, "DatabaseScripts", "Tables"));
                File.WriteAllText(Path.Combine(data, "DatabaseScripts", "Tables", "dbo.Orders.sql"), "CREATE TABLE dbo.Orders (a int)");

                Assert.True(WorkingCopyOfRepository.CopyToNewWorkingDirectory(oldCopy, newCopy));
                Assert.True(WorkingCopyOfRepository.UpdatePathsAndWorkspaces(oldCopy, newCopy));

                var moved = NewApplicationOptions.Instance;
                Assert.Equal(newCopy, moved.General.WorkingRepositoryCopy);
                var link = Assert.Single(moved.LinksCollection.Links);
                string newData = Path.Combine(newCopy, "Data", "srv", "Sales");
                Assert.Equal(Path.Combine(newData, "DatabaseScripts"), link.DatabaseInfo.LocalPath);
                Assert.Equal(Path.Combine(newData, "Repository"), link.SourceControlConnectionInfo.LocalRootPath);
                Assert.Equal(Path.Combine(newData, "MigrationScripts"), link.DatabaseInfo.LocalMigrationScriptsPath);
                Assert.Equal("CREATE TABLE dbo.Orders (a int)", File.ReadAllText(Path.Combine(link.DatabaseInfo.LocalPath, "Tables", "dbo.Orders.sql")));
            }
            finally
            {
                NewApplicationOptions.OptionsFilePath = savedOptions;
                NewApplicationOptions.Instance.UpdateInstance(new NewApplicationOptions());
            }
        }

        [Fact]
        public void ScriptOptionsShowTheLoadedDefaultsAndSaveThemAsMyDefaults()
        {
            var defaults = new SelsaRen.Diff.Engine.Options.Options();
            defaults.AddWithEncryption = !defaults.AddWithEncryption;
            defaults.CheckForExistence = !defaults.CheckForExistence;

            using (var editor = new SelsaRen.SourceControl.Presentation.Options.Views.ScriptOption(new SelsaRen.Diff.Engine.Options.Options()))
            {
                Assert.True(editor.LoadMyDefaults(defaults));

                var myDefaults = new MyDefaultsOptions();
                editor.UpdateMyDefaults(myDefaults);

                Assert.Equal(defaults.AddWithEncryption, myDefaults.ComparisonOptions.AddWithEncryption);
                Assert.Equal(defaults.CheckForExistence, myDefaults.ComparisonOptions.CheckForExistence);
                Assert.NotSame(editor.ComparisonOptions.Options, myDefaults.ComparisonOptions);
            }
        }

        /// <summary>
        /// The Object Explorer's go-offline command through the dispatcher: a Git link (distributed) turns offline
        /// and back online, with the action center closed (the host answers that it is not shown).
        /// </summary>
        [Fact]
        public void GoOnlineCommandTogglesAGitLinkOffline()
        {
            EventHandlerHelper.IsActionCenterVisible = () => false;
            var link = new LinkDatabaseInfo();
            link.SourceControlConnectionInfo.SourceControlType = SCNativeType.GIT;

            PresentationLayer.InvokeMenuCommand(MenuEnum.GoOnline, null, link, true, null, null, null);
            Assert.True(link.IsLinkedInOffline);

            PresentationLayer.InvokeMenuCommand(MenuEnum.GoOnline, null, link, true, null, null, null);
            Assert.False(link.IsLinkedInOffline);
        }
    }
}
