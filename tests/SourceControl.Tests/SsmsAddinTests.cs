using System;
using System.IO;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.Ssms;
using SelsaRen.SourceControl.Ssms.ContextParser;
using SelsaRen.SourceControl.Ssms.SqlMetadata;
using SelsaRen.SourceControlTool;
using Xunit;

namespace SourceControl.Tests
{
    public sealed class SsmsAddinTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "scssms-" + Guid.NewGuid().ToString("N"));

        public SsmsAddinTests()
        {
            Directory.CreateDirectory(m_root);
        }

        public void Dispose()
        {
            Directory.Delete(m_root, true);
        }

        /// <summary>
        /// The database settings file a commit puts in the repository (gen A's DatabaseSettings.xml) is read back
        /// with its level and version number, and a full apply counts one more database version in it.
        /// </summary>
        [Fact]
        public void DatabaseSettingsOfACommitAreReadBackAndAnApplyRaisesTheirVersion()
        {
            var saved = new DatabaseSettingsInfo(m_root) { ServerVersion = ScriptCompatibilityLevel.Sql2014, DatabaseVersionInfo = 7 };
            saved.Save(saved);

            var read = new DatabaseSettingsInfo(m_root);
            Assert.True(read.Load());
            Assert.True(read.Loaded);
            Assert.Equal(ScriptCompatibilityLevel.Sql2014, read.ServerVersion);
            Assert.Equal(7, read.DatabaseVersionInfo);
            Assert.Equal(saved.Collation, read.Collation);

            new DatabaseInfo(m_root, "srv", "db").RaiseDatabaseVersion(read, ActionType.AllClear);
            var raised = new DatabaseSettingsInfo(m_root);
            Assert.True(raised.Load());
            Assert.Equal(8, raised.DatabaseVersionInfo);
            Assert.Equal(ScriptCompatibilityLevel.Sql2014, raised.ServerVersion);
        }

        /// <summary>
        /// An Object Explorer node's context is read into its server, database and object, quoted values kept whole
        /// (a backslash in the instance, a doubled quote in a name).
        /// </summary>
        [Fact]
        public void AnObjectExplorerContextIsReadIntoServerDatabaseAndObject()
        {
            var nodes = new NodeContextParser().Parse("Server[@Name='SRV\\SQL2019']/Database[@Name='Sales''s']/Table[@Name='Orders' and @Schema='dbo']");

            Assert.Equal(new[] { "Server", "Database", "Table" }, nodes.Select(n => n.NodeTypeName).ToArray());
            Assert.Equal("SRV\\SQL2019", nodes[0]["Name"]);
            Assert.Equal("Sales's", nodes[1]["Name"]);
            Assert.Equal("Orders", nodes[2]["Name"]);
            Assert.Equal("dbo", nodes[2]["Schema"]);
        }

        /// <summary>
        /// The script comparison the commit page rests on reads files in windows of 1000 lines: a change past the
        /// first window, or a line more, makes two scripts differ; equal scripts stay equal.
        /// </summary>
        [Fact]
        public void ScriptsDifferingPastTheFirstThousandLinesAreNotEqual()
        {
            string[] lines = Enumerable.Range(0, 1500).Select(i => "PRINT " + i).ToArray();
            string first = Path.Combine(m_root, "a.sql");
            string same = Path.Combine(m_root, "b.sql");
            string changed = Path.Combine(m_root, "c.sql");
            string longer = Path.Combine(m_root, "d.sql");
            File.WriteAllLines(first, lines);
            File.WriteAllLines(same, lines);
            File.WriteAllLines(changed, lines.Select((l, i) => i == 1200 ? "PRINT 'changed'" : l));
            File.WriteAllLines(longer, lines.Concat(new[] { "PRINT 'more'" }));

            Assert.True(Comparer.CheckEqualFileArrayByte(new FileInfo(first), new FileInfo(same)));
            Assert.False(Comparer.CheckEqualFileArrayByte(new FileInfo(first), new FileInfo(changed)));
            Assert.False(Comparer.CheckEqualFileArrayByte(new FileInfo(first), new FileInfo(longer)));
        }
    }
}
