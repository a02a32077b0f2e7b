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

        [Fact]
        public void Parse_CyclicOrRepeatedCreates_ThrowParseException()
        {
            var cycle = Assert.Throws<ParseException>(() => Sync(
                Src("CREATE VIEW dbo.A AS SELECT X FROM dbo.B"),
                Src("CREATE VIEW dbo.B AS SELECT X FROM dbo.A")));
            Assert.Equal("Cyclic dependency found on [View].Db.dbo.A", cycle.Message);

            var twice = Assert.Throws<ParseException>(() => Sync(
                Src("CREATE TABLE dbo.T (Id int NOT NULL)"),
                Src("CREATE TABLE dbo.T (Id int NOT NULL)")));
            Assert.Equal("Script can contain only one create statement for same object : [TableColumn].Db.dbo.T.Id", twice.Message);
        }

        [Fact]
        public void Build_NonTransactionalStatementsRunOutsideTheTransaction()
        {
            var batches = Sync(
                Src("CREATE FULLTEXT INDEX ON dbo.T(Name) KEY INDEX PK_T ON ftc"),
                Src("CREATE TABLE dbo.T (Id int NOT NULL CONSTRAINT PK_T PRIMARY KEY, Name nvarchar(50))"),
                Src("CREATE FULLTEXT CATALOG ftc"));

            Assert.Equal(new[]
            {
                "CREATE FULLTEXT CATALOG ftc",
                BEGIN,
                "CREATE TABLE dbo.T (Id int NOT NULL CONSTRAINT PK_T PRIMARY KEY, Name nvarchar(50))", GUARD,
                END,
                "CREATE FULLTEXT INDEX ON dbo.T(Name) KEY INDEX PK_T ON ftc"
            }, batches);
        }

        [Fact]
        public void Build_WithoutTransaction_UnqualifiedNamesResolveToDefaultSchemaOrDbo()
        {
            var batches = Sync(false, "s1",
                Src("CREATE PROCEDURE P AS SELECT Id FROM V"),
                Src("CREATE VIEW V AS SELECT Id FROM T"),
                Src("CREATE TABLE dbo.T (Id int NOT NULL)"),
                Src("CREATE SCHEMA s1"));

            Assert.Equal(new[]
            {
                "CREATE SCHEMA s1",
                "CREATE TABLE dbo.T (Id int NOT NULL)",
                "CREATE VIEW V AS SELECT Id FROM T",
                "CREATE PROCEDURE P AS SELECT Id FROM V"
            }, batches);
        }

        [Fact]
        public void Build_SingleScriptMarkedConvertToAlter_GivesAlter()
        {
            var batches = Sync(false, "dbo", new ScriptSource("CREATE VIEW dbo.V AS SELECT 1 AS A", true));

            Assert.Equal(new[] { "ALTER VIEW dbo.V" + Environment.NewLine + "AS" + Environment.NewLine + "SELECT 1 AS A" }, batches);
        }

        [Fact]
        public void Build_ChangedOptions_AlterOnlyWhatChanged()
        {
            var nl = Environment.NewLine;
            var batches = Sync(
                new ScriptSource("CREATE DATABASE D WITH TRUSTWORTHY ON", "CREATE DATABASE D WITH TRUSTWORTHY OFF"),
                new ScriptSource("ALTER LOGIN L WITH CHECK_POLICY = ON, DEFAULT_DATABASE = master", "ALTER LOGIN L WITH CHECK_POLICY = OFF, DEFAULT_DATABASE = master"));

            Assert.Contains("ALTER DATABASE D" + nl + "    SET TRUSTWORTHY OFF", batches);
            Assert.Contains("ALTER LOGIN L WITH CHECK_POLICY = OFF", batches);
        }

        [Fact]
        public void Build_SymmetricKeyEncryption_ComparesCertificateNamesIgnoringCase()
        {
            const string key = "CREATE SYMMETRIC KEY K WITH ALGORITHM = AES_256 ENCRYPTION BY CERTIFICATE ";

            Assert.Empty(Sync(new ScriptSource(key + "Cert1", key + "CERT1")));
            Assert.Equal(new[]
            {
                BEGIN,
                "ALTER SYMMETRIC KEY K ADD ENCRYPTION BY CERTIFICATE Cert2", GUARD,
                "ALTER SYMMETRIC KEY K DROP ENCRYPTION BY CERTIFICATE Cert1",
                END
            }, Sync(new ScriptSource(key + "Cert1", key + "Cert2")));
        }

        [Fact]
        public void Build_ExtendedProperty_FollowsItsTable_UpdatesChangedValue_DropsWithoutValue()
        {
            const string prop = "EXEC sp_addextendedproperty @name = N'D', @value = N'{0}', @level0type = N'SCHEMA', @level0name = N'dbo', @level1type = N'TABLE', @level1name = N'T'";

            var created = Sync(false, "dbo", Src(string.Format(prop, "x")), Src("CREATE TABLE dbo.T (Id int NOT NULL)"));
            Assert.Equal(new[] { "CREATE TABLE dbo.T (Id int NOT NULL)", string.Format(prop, "x") }, created);

            var updated = Sync(false, "dbo", new ScriptSource(string.Format(prop, "x"), string.Format(prop, "y")));
            Assert.Equal(new[] { "EXECUTE sp_updateextendedproperty @name = N'D', @value = N'y', @level0type = N'SCHEMA', @level0name = N'dbo', @level1type = N'TABLE', @level1name = N'T'" }, updated);

            var dropped = Sync(false, "dbo", new ScriptSource(string.Format(prop, "x"), ""));
            Assert.Equal(new[] { "EXECUTE sp_dropextendedproperty @name = N'D', @level0type = N'SCHEMA', @level0name = N'dbo', @level1type = N'TABLE', @level1name = N'T'" }, dropped);
        }

        [Fact]
        public void Parse_GrantOnQualifiedName_IsNotTakenForTheDboObjectOfThatName()
        {
            var batches = Sync(false, "dbo",
                Src("CREATE SCHEMA s2 CREATE TABLE X (Id int NOT NULL) GRANT SELECT ON s1.T TO u"),
                Src("CREATE VIEW dbo.T AS SELECT Id FROM s2.X"));

            Assert.Equal(new[]
            {
                "CREATE SCHEMA s2 CREATE TABLE X (Id int NOT NULL) GRANT SELECT ON s1.T TO u",
                "CREATE VIEW dbo.T AS SELECT Id FROM s2.X"
            }, batches);
        }

        [Fact]
        public void Parse_TwoProceduresSearchingOneTable_BothFollowItsFullTextIndex()
        {
            var batches = Sync(false, "dbo",
                Src("CREATE PROCEDURE dbo.P1 AS SELECT Id FROM dbo.T WHERE CONTAINS(Name, 'a')"),
                Src("CREATE PROCEDURE dbo.P2 AS SELECT Id FROM dbo.T WHERE CONTAINS(Name, 'b')"),
                Src("CREATE FULLTEXT INDEX ON dbo.T(Name) KEY INDEX PK_T ON ftc"),
                Src("CREATE TABLE dbo.T (Id int NOT NULL CONSTRAINT PK_T PRIMARY KEY, Name nvarchar(50))"));

            Assert.Equal(new[]
            {
                "CREATE TABLE dbo.T (Id int NOT NULL CONSTRAINT PK_T PRIMARY KEY, Name nvarchar(50))",
                "CREATE FULLTEXT INDEX ON dbo.T(Name) KEY INDEX PK_T ON ftc",
                "CREATE PROCEDURE dbo.P1 AS SELECT Id FROM dbo.T WHERE CONTAINS(Name, 'a')",
                "CREATE PROCEDURE dbo.P2 AS SELECT Id FROM dbo.T WHERE CONTAINS(Name, 'b')"
            }, batches);
        }

        [Fact]
        public void Build_ChangedColumns_RenameByCase_NoAlterToTimestamp_TypeChangeBesideNewDefault()
        {
            const string table = "CREATE TABLE dbo.T (Id int NOT NULL, {0})";

            Assert.Equal(new[] { "EXECUTE sp_rename 'dbo.T.V', 'v', 'COLUMN'" },
                Sync(false, "dbo", new ScriptSource(string.Format(table, "V int NULL"), string.Format(table, "v int NULL"))));
            Assert.DoesNotContain(Sync(false, "dbo", new ScriptSource(string.Format(table, "V int NULL"), string.Format(table, "V TimeStamp"))),
                b => b.Contains("ALTER COLUMN"));
            Assert.StartsWith("ALTER TABLE dbo.T ALTER COLUMN V BIGINT NULL;",
                Assert.Single(Sync(false, "dbo", new ScriptSource(string.Format(table, "V int NULL"), string.Format(table, "V bigint NULL CONSTRAINT DF_V DEFAULT 0")))));
        }

        [Fact]
        public void Build_ChangedAlterTableStatements_GiveOnlyTheChange()
        {
            const string rebuild = "ALTER TABLE dbo.T REBUILD WITH (DATA_COMPRESSION = {0})";
            const string switchTo = "ALTER TABLE dbo.T SWITCH PARTITION 1 TO dbo.T2 PARTITION 1 WITH (WAIT_AT_LOW_PRIORITY (MAX_DURATION = {0} MINUTES, ABORT_AFTER_WAIT = NONE))";

            Assert.Equal(new[] { string.Format(rebuild, "PAGE") },
                Sync(false, "dbo", new ScriptSource(string.Format(rebuild, "ROW"), string.Format(rebuild, "PAGE"))));
            Assert.Empty(Sync(false, "dbo", new ScriptSource(string.Format(switchTo, 1), string.Format(switchTo, 1))));
            Assert.Contains("MAX_DURATION = 5 MINUTES", Assert.Single(Sync(false, "dbo", new ScriptSource(string.Format(switchTo, 1), string.Format(switchTo, 5)))));
            Assert.Equal(new[] { "ALTER TABLE dbo.T DROP CONSTRAINT CK_C" },
                Sync(false, "dbo", new ScriptSource("ALTER TABLE dbo.T ADD C int NULL CONSTRAINT CK_C CHECK (C > 0)", "ALTER TABLE dbo.T ADD C int NULL")));
        }

        [Fact]
        public void Build_ChangedCredentialViewAndTableType_GiveWorkingScripts()
        {
            Assert.Equal(new[] { "ALTER CREDENTIAL C" + Environment.NewLine + "    WITH IDENTITY = 'b', SECRET = 's'" },
                Sync(false, "dbo", new ScriptSource("CREATE CREDENTIAL C WITH IDENTITY = 'a', SECRET = 's'", "CREATE CREDENTIAL C WITH IDENTITY = 'b', SECRET = 's'")));
            Assert.Equal(new[] { "ALTER\nVIEW dbo.V AS SELECT 2 AS A" },
                Sync(false, "dbo", new ScriptSource("CREATE VIEW dbo.V AS SELECT 1 AS A", "CREATE\nVIEW dbo.V AS SELECT 2 AS A")));
            Assert.Equal(2, Sync(false, "dbo", new ScriptSource("CREATE TYPE dbo.TT AS TABLE (C int IDENTITY(1,1) NOT NULL)", "CREATE TYPE dbo.TT AS TABLE (C int NOT NULL)")).Length);
        }

        [Fact]
        public void Build_SingleScriptsMarkedConvertToAlter_KeepViewColumns_LeaveOutSequenceType()
        {
            var nl = Environment.NewLine;

            Assert.Equal(new[] { "ALTER VIEW dbo.V (" + nl + "    A" + nl + ")" + nl + "AS" + nl + "SELECT 1" },
                Sync(false, "dbo", new ScriptSource("CREATE VIEW dbo.V (A) AS SELECT 1", true)));
            Assert.Equal(new[] { "ALTER SEQUENCE dbo.S" + nl + "    INCREMENT BY 2" },
                Sync(false, "dbo", new ScriptSource("CREATE SEQUENCE dbo.S AS bigint INCREMENT BY 2", true)));
        }
    }
}
