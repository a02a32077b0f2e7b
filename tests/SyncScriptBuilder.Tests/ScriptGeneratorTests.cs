using System;
using System.IO;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder;
using SelsaRen.Common.SyncScriptBuilder.Exceptions;
using SelsaRen.Common.SyncScriptBuilder.Source;
using Xunit;

namespace SyncScriptBuilder.Tests
{
    public class ScriptGeneratorTests
    {
        private const string BEGIN = "BEGIN TRAN";
        private const string GUARD = "IF @@ERROR<>0 OR @@TRANCOUNT=0 BEGIN IF @@TRANCOUNT>0 ROLLBACK SET NOEXEC ON END";

        private static readonly string END = "IF @@TRANCOUNT>0\r\n COMMIT\r\nSET NOEXEC OFF";

        // Parse, Build and GenerateBatch, the way the source-control updater joins them.
        private static string[] Sync(bool wrapInTransaction, string defaultSchema, params ScriptSource[] sources)
        {
            var generator = new ScriptGenerator();
            var parsed = generator.Parse(new SourcesCollection(sources), new ParseOptions("Db", defaultSchema, SqlServerVersion.Sql2012));
            var built = generator.Build(parsed, wrapInTransaction, new BuildOptions());
            var batch = ScriptGenerator.GenerateBatch(built);
            var splitter = string.Format("{0}GO{0}", Environment.NewLine);
            return batch.Length == 0 ? new string[0] : batch.Split(new[] { splitter }, StringSplitOptions.None);
        }

        private static string[] Sync(params ScriptSource[] sources)
        {
            return Sync(true, "dbo", sources);
        }

        private static ScriptSource Src(string sql)
        {
            return new ScriptSource(sql);
        }

        [Fact]
        public void Build_PutsDependenciesBeforeTheObjectsThatUseThem_InsideOneTransaction()
        {
            var batches = Sync(
                Src("CREATE PROCEDURE dbo.P AS SELECT Id FROM dbo.V"),
                Src("CREATE VIEW dbo.V AS SELECT Id FROM dbo.T"),
                Src("CREATE TABLE dbo.T (Id int NOT NULL)"));

            Assert.Equal(new[]
            {
                BEGIN,
                "CREATE TABLE dbo.T (Id int NOT NULL)", GUARD,
                "CREATE VIEW dbo.V AS SELECT Id FROM dbo.T", GUARD,
                "CREATE PROCEDURE dbo.P AS SELECT Id FROM dbo.V",
                END
            }, batches);
        }

        [Fact]
        public void Parse_ScriptThatDoesNotParse_ThrowsParseExceptionWithLineAndColumn()
        {
            var ex = Assert.Throws<ParseException>(() => Sync(Src("CREATE TABLE dbo.T (Id int NOT NULL")));

            Assert.StartsWith("[Line: 1, Column: 36] ", ex.Message);
            Assert.Single(ex.Errors);
            Assert.Equal(ex.Message, ex.Errors[0].Message);
        }

        [Fact]
        public void Build_OldAndNewScripts_GiveAlterForChangedObjects_AndNothingForUnchanged()
        {
            var batches = Sync(
                new ScriptSource("CREATE TABLE dbo.T (Id int NOT NULL)", "CREATE TABLE dbo.T (Id int NOT NULL, Name nvarchar(50) NULL)"),
                new ScriptSource("CREATE VIEW dbo.V AS SELECT 1 AS A", "CREATE VIEW dbo.V AS SELECT 2 AS A"),
                new ScriptSource("CREATE VIEW dbo.W AS SELECT 1 AS A", "CREATE VIEW dbo.W AS SELECT 1 AS A"));

            Assert.Equal(new[]
            {
                BEGIN,
                "ALTER TABLE dbo.T" + Environment.NewLine + "    ADD Name NVARCHAR (50) NULL", GUARD,
                "ALTER VIEW dbo.V AS SELECT 2 AS A",
                END
            }, batches);
        }

        [Fact]
        public void Build_ObjectsOnlyInOldScript_AreDroppedDependantsFirst()
        {
            var batches = Sync(new ScriptSource(
                "CREATE TABLE dbo.T (Id int NOT NULL)\nGO\nCREATE INDEX IX ON dbo.T(Id)\nGO\nCREATE VIEW dbo.V AS SELECT Id FROM dbo.T", ""));

            Assert.Equal(3, batches.Count(b => b.StartsWith("DROP ")));
            Assert.True(Array.FindIndex(batches, b => b.StartsWith("DROP TABLE")) > Array.FindIndex(batches, b => b.StartsWith("DROP VIEW")));
            Assert.True(Array.FindIndex(batches, b => b.StartsWith("DROP TABLE")) > Array.FindIndex(batches, b => b.StartsWith("DROP INDEX")));
        }

        [Fact]
        public void SplitBatch_GivesOneScriptPerBatch()
        {
            var parts = ScriptGenerator.SplitBatch("SELECT 1\nGO\nSELECT 2", SqlServerVersion.Sql2012).Select(p => p.Trim()).ToArray();

            Assert.Equal(new[] { "SELECT 1;", "SELECT 2;" }, parts);
        }
    }
}
