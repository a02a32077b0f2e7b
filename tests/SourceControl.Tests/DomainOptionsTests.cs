using System;
using System.IO;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.DatabaseLayer;
using SelsaRen.SourceControl.Domain.Options;
using Xunit;

namespace SourceControl.Tests
{
    public sealed class DomainOptionsTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "scdomain-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(m_root))
            {
                Directory.Delete(m_root, true);
            }
        }

        [Fact]
        public void ExcludingAnObjectNotYetInTheCollectionAddsItExcluded()
        {
            var collection = new SqlObjectInfoCollection();
            var table = new SQLObject(SqlObjClass.Table, "dbo", "Orders");

            collection.Exclude(table, true);

            Assert.True(collection[table].IsExcluded);
            Assert.Single(collection.Excluded);
        }

        [Fact]
        public void ScriptPathsKeepObjectNamesThatFileNamesCannotHold()
        {
            var path = IO.GetObjectFilePath2(m_root, SqlObjClass.Procedure, "sales/eu", "Get:Orders?%");

            Assert.Equal("Procedures", Path.GetFileName(Path.GetDirectoryName(path)));
            Assert.DoesNotContain(":", Path.GetFileName(path));
            IO.GetObjectFromPath(path, out var type, out var schema, out var name);
            Assert.Equal(SqlObjClass.Procedure, type);
            Assert.Equal("sales/eu", schema);
            Assert.Equal("Get:Orders?%", name);

            IO.GetObjectFromPath(IO.GetObjectFilePath2(m_root, SqlObjClass.Schema, "ignored", "audit"), out type, out schema, out name);
            Assert.Equal(SqlObjClass.Schema, type);
            Assert.Equal(string.Empty, schema);
            Assert.Equal("audit", name);
        }

        [Fact]
        public void OptionsAndLinksAreSavedAndReadBack()
        {
            var saved = NewApplicationOptions.OptionsFilePath;
            NewApplicationOptions.OptionsFilePath = Path.Combine(m_root, "options", "Options.json");
            try
            {
                var options = new NewApplicationOptions();
                options.General.HistoryChangeSetsNumber = 25;
                options.ActionCenter.ShowDifferentRowsOnly = true;
                options.Shortcuts.HistoryShortcut = "Ctrl+Alt+H";
                options.LinksCollection.AddLink(new LinkDatabaseInfo
                {
                    DatabaseInfo = new DatabaseInfo { ServerAndDb = new ServerAndDb("srv", "Sales"), DatabaseModel = DatabaseModel.Dedicated, LocalPath = "local" },
                    SourceControlConnectionInfo = new SourceControlConnectionInfo { SourceControlType = SCNativeType.GIT, RepositoryPath = "repo", LocalRootPath = "root", RelativeProjectPath = "Sales", ActiveBranch = "main" },
                    IsLinkedInOffline = true
                });
                options.Save();

                var read = NewApplicationOptions.Load(NewApplicationOptions.OptionsFilePath);

                Assert.Equal(25, read.General.HistoryChangeSetsNumber);
                Assert.True(read.ActionCenter.ShowDifferentRowsOnly);
                Assert.Equal("Ctrl+Alt+H", read.Shortcuts.HistoryShortcut);
                var link = read.LinksCollection.GetLink(new MsSQLConnectionInfo { ServerName = "srv", DatabaseName = "Sales" });
                Assert.NotNull(link);
                Assert.Equal(DatabaseModel.Dedicated, link.DatabaseInfo.DatabaseModel);
                Assert.Equal(SCNativeType.GIT, link.SourceControlConnectionInfo.SourceControlType);
                Assert.Equal(Path.Combine("root", "Sales"), link.SourceControlConnectionInfo.LocalProjectPath);
                Assert.True(link.IsLinkedInOffline);
                Assert.Null(read.LinksCollection.GetLink(new MsSQLConnectionInfo { ServerName = "srv", DatabaseName = "Other" }));

                read.LinksCollection.RemoveLink(new MsSQLConnectionInfo { ServerName = "srv", DatabaseName = "Sales" });
                Assert.Empty(read.LinksCollection.Links);
            }
            finally
            {
                NewApplicationOptions.OptionsFilePath = saved;
            }
        }
    }
}
