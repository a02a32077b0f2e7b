using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraEditors;
using Newtonsoft.Json;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Core;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Domain.Options.ConvertOldOptions;
using ApplicationOptions = SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions.ApplicationOptions;
using ScConnectionInfoEx = SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions.ScConnectionInfoEx;
using ScInfoWrapper = SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions.ScInfoWrapper;
using Xunit;

namespace SourceControl.Tests
{
    /// <summary>
    /// Gen B's action center, driver join and old-options conversion, on folders only.
    /// </summary>
    public sealed class DomainGenBTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "scgenb-" + Guid.NewGuid().ToString("N"));

        public DomainGenBTests()
        {
            Directory.CreateDirectory(m_root);
        }

        public void Dispose()
        {
            Directory.Delete(m_root, true);
        }

        /// <summary>
        /// The action center's "apply to database" runs its sync script through ExecuteScript, which shows a failure
        /// over the active window and answers false (under Mono, finding the foreground window threw from user32
        /// instead). Nothing listens on the server's port here, so the script fails as a refused one does.
        /// </summary>
        [Fact]
        public void ASyncScriptThatFailsIsShownInAMessageAndAnsweredFalse()
        {
            var session = new MsSQLConnectionInfo("127.0.0.1,1", "Sales", true, null, null);
            string shown = null;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.OfType<XtraMessageBox.MessageBoxForm>().Where(f => f.Visible).ToList())
                {
                    shown = box.MessageLabel.Text;
                    box.Close();
                }
            };
            timer.Start();
            bool applied = session.ExecuteScript("UPDATE dbo.Orders SET a = 1", false, true);
            timer.Dispose();

            Assert.False(applied);
            Assert.False(string.IsNullOrEmpty(shown));
        }

        /// <summary>
        /// The scripter opens the session's connection string, as 036 builds it (its "Trust Server Certificate" was
        /// refused as a keyword before any connection): nothing listens on the server's port, so the failure it logs
        /// is the server's, and no scripter comes back.
        /// </summary>
        [Fact]
        public void TheScripterConnectsWithTheSessionsConnectionString()
        {
            ProductInfo.Instance.Initialize(SelsaRenProductId.SourceControl, new Version(1, 0));
            var session = new MsSQLConnectionInfo("127.0.0.1,1", "Sales", true, null, null) { Timeout = 1 };
            var logged = new List<string>();
            Logger.MessageLoggedEventHandler log = (level, message) => logged.Add(message);
            Logger.MessageLogged += log;
            try
            {
                Assert.Null(Scripter.Instance.Get(session.ConnectionString));
            }
            finally
            {
                Logger.MessageLogged -= log;
            }

            Assert.Contains(logged, m => m.Contains("Type: System.Data.SqlClient.SqlException"));
            Assert.DoesNotContain(logged, m => m.Contains("Keyword not supported"));
        }

        private LinkDatabaseInfo WorkingFolderLink()
        {
            return new LinkDatabaseInfo
            {
                DatabaseInfo = new DatabaseInfo
                {
                    ServerAndDb = new ServerAndDb("srv", "Sales"),
                    LocalPath = Path.Combine(m_root, "data", "DatabaseScripts"),
                    LocalMigrationScriptsPath = Path.Combine(m_root, "data", "MigrationScripts"),
                    LocalStaticDataPath = Path.Combine(m_root, "data", "StaticDataScriptLocation")
                },
                SourceControlConnectionInfo = new SourceControlConnectionInfo
                {
                    SourceControlType = SCNativeType.WorkingFolder,
                    RepositoryPath = Path.Combine(m_root, "repository"),
                    LocalRootPath = Path.Combine(m_root, "workingcopy"),
                    RelativeProjectPath = string.Empty
                },
                CustomScriptsPath = Path.Combine(m_root, "custom")
            };
        }

        /// <summary>
        /// A link's driver (SourceControlDriver.Driver over the registered working-folder driver)
        /// brings the repository's scripts into the link's project path, as the action center's get
        /// latest does before it compares.
        /// </summary>
        [Fact]
        public void GetLatestThroughTheLinksDriverFillsTheProjectPath()
        {
            SelsaRen.Common.SourceControl.ProductInfoInternal.ProductName = SelsaRen.Common.SourceControl.ProductInfoInternal.ProductName ?? "SelsaRen Source Control";
            var link = WorkingFolderLink();
            string tables = Path.Combine(link.SourceControlConnectionInfo.RepositoryPath, "Tables");
            Directory.CreateDirectory(tables);
            File.WriteAllText(Path.Combine(tables, "dbo.Orders.sql"), "CREATE TABLE dbo.Orders (a int)");

            bool done = SourceControlDriver.Driver(link.SourceControlConnectionInfo).InvokeSafe(sc => sc.GetLatest(true));

            Assert.True(done);
            Assert.Equal("CREATE TABLE dbo.Orders (a int)",
                File.ReadAllText(Path.Combine(link.SourceControlConnectionInfo.LocalProjectPath, "Tables", "dbo.Orders.sql")));
            Assert.True(SourceControlDriver.Driver(link.SourceControlConnectionInfo).IsOfflineModeSupported);
        }

        /// <summary>
        /// A migration script committed to the repository shows in the action center with its id and
        /// text; taken, it is kept in the link's migration-script folder, and read back from there
        /// it is the database side's copy.
        /// </summary>
        [Fact]
        public void MigrationScriptIsKeptAndReadBack()
        {
            var link = WorkingFolderLink();
            var id = Guid.NewGuid();
            string repositoryScripts = Path.Combine(link.SourceControlConnectionInfo.LocalProjectPath, "MigrationScripts");
            Directory.CreateDirectory(repositoryScripts);
            File.WriteAllText(Path.Combine(repositoryScripts, "AddColumnB.json"), JsonConvert.SerializeObject(
                new MigrationScriptContent("ALTER TABLE dbo.Orders ADD b int", "AddColumnB", "dbo", "Orders", SqlObjClass.Table, id)));

            var differences = MigrationScriptsHandler.GetMigrationScriptsDifferences(link);

            var incoming = Assert.Single(differences);
            Assert.Equal(ChangeType.AddedOnRepository, incoming.ChangeType);
            Assert.Equal(ActionType.CommitToDatabase, incoming.ActionType);
            Assert.Equal(id, incoming.MigrationScriptGuid);
            Assert.Equal("ALTER TABLE dbo.Orders ADD b int", incoming.Script);

            Assert.True(MigrationScriptsHandler.UpdateMigrationScriptsFolder(differences, link, true));

            var kept = MigrationScriptsHandler.GetMigrationScripts(link.DatabaseInfo.LocalMigrationScriptsPath);
            var read = JsonConvert.DeserializeObject<MigrationScriptContent>(File.ReadAllText(Assert.Single(kept)));
            Assert.Equal(id, read.UniqueId);
            Assert.Equal("ALTER TABLE dbo.Orders ADD b int", read.Script);
            Assert.Equal("dbo.Orders", read.FullyQualifiedName);
        }

        /// <summary>
        /// Custom scripts: one only in the repository, one changed on each side and one only in the
        /// linked folder each get their own kind of difference against the link's last copy.
        /// </summary>
        [Fact]
        public void CustomScriptsDifferBetweenTheWorkingFolderAndTheLinkedFolder()
        {
            var link = WorkingFolderLink();
            string remote = Path.Combine(link.SourceControlConnectionInfo.LocalProjectPath, "CustomScripts");
            string local = Path.Combine(link.DatabaseInfo.LocalPath, "CustomScripts");
            foreach (var folder in new[] { remote, local, link.CustomScriptsPath })
                Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(remote, "new.sql"), "SELECT 1");
            File.WriteAllText(Path.Combine(local, "same.sql"), "SELECT 2");
            File.WriteAllText(Path.Combine(remote, "same.sql"), "SELECT 2");
            File.WriteAllText(Path.Combine(link.CustomScriptsPath, "same.sql"), "SELECT 2 -- edited");
            File.WriteAllText(Path.Combine(link.CustomScriptsPath, "mine.sql"), "SELECT 3");

            var differences = CustomScriptsHandler.GetCustomScriptsDifferences(link).ToDictionary(o => o.Name, o => o.ChangeType);

            Assert.Equal(3, differences.Count);
            Assert.Equal(ChangeType.AddedOnRepository, differences["new.sql"]);
            Assert.Equal(ChangeType.ChangedInDatabase, differences["same.sql"]);
            Assert.Equal(ChangeType.AddedInDatabase, differences["mine.sql"]);
        }

        /// <summary>
        /// The old XML options (a Git link with a stored password, its comparison options and the
        /// general settings) are converted into the new JSON options and read back; the old file is
        /// kept aside and the password is written encrypted.
        /// </summary>
        [Fact]
        public void OldOptionsAreConvertedAndReadBack()
        {
            string savedOld = ApplicationOptions.OptionsFilePath, savedOldDefaults = ApplicationOptions.OptionsMyDefaultsFilePath;
            string savedNew = NewApplicationOptions.OptionsFilePath;
            ApplicationOptions.OptionsFilePath = Path.Combine(m_root, "Options.xml");
            ApplicationOptions.OptionsMyDefaultsFilePath = Path.Combine(m_root, "MyDefaults.xml");
            NewApplicationOptions.OptionsFilePath = Path.Combine(m_root, "Options.json");
            try
            {
                var old = ApplicationOptions.Instance;
                old.Public.SourceControlPublic.HistoryChangesetsNumber = 30;
                old.ScConnections.Clear();
                old.ScConnections.Add(new ScInfoWrapper
                {
                    Server = "srv",
                    Database = "Sales",
                    SCInfo = new ScConnectionInfoEx
                    {
                        ComparisonOptions = new SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions.ComparisonOptions { IgnoreCase = true },
                        ScConnectionInfo = new SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions.ScConnectionInfo
                        {
                            SourceControlType = "Git",
                            Server = "file:///srv/git",
                            Repository = "sales.git",
                            Branch = "main",
                            UserName = "dev",
                            Password = "secret",
                            StoreEncryptedPassword = true,
                            DatabaseModel = SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions.DatabaseModel.DedicatedDatabaseModel
                        }
                    }
                });
                using (var writer = File.CreateText(ApplicationOptions.OptionsFilePath))
                    new XmlSerializer(typeof(ApplicationOptions)).Serialize(writer, old);
                NewApplicationOptions.Instance.UpdateInstance(new NewApplicationOptions());

                OptionsConverter.ConvertOldOptions();

                Assert.False(File.Exists(ApplicationOptions.OptionsFilePath));
                Assert.True(File.Exists(ApplicationOptions.OptionsFilePath + "_converted"));
                Assert.DoesNotContain("secret", File.ReadAllText(NewApplicationOptions.OptionsFilePath));
                var read = NewApplicationOptions.Load(NewApplicationOptions.OptionsFilePath);
                Assert.Equal(30, read.General.HistoryChangeSetsNumber);
                var link = Assert.Single(read.LinksCollection.Links);
                Assert.Equal("Sales", link.DatabaseInfo.ServerAndDb.Database);
                Assert.Equal(SelsaRen.Common.SC.Enums.DatabaseModel.Dedicated, link.DatabaseInfo.DatabaseModel);
                Assert.Equal(SCNativeType.GIT, link.SourceControlConnectionInfo.SourceControlType);
                Assert.Equal("/srv/git/sales.git", link.SourceControlConnectionInfo.RepositoryPath);
                Assert.Equal("main", link.SourceControlConnectionInfo.ActiveBranch);
                Assert.Equal("secret", link.SourceControlConnectionInfo.Password);
                Assert.True(link.ComparisonOptions.IgnoreCase);
            }
            finally
            {
                ApplicationOptions.OptionsFilePath = savedOld;
                ApplicationOptions.OptionsMyDefaultsFilePath = savedOldDefaults;
                NewApplicationOptions.OptionsFilePath = savedNew;
                NewApplicationOptions.Instance.UpdateInstance(new NewApplicationOptions());
            }
        }
    }
}
