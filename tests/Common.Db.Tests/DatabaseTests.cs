using System;
using SelsaRen.Common.Db;
using Xunit;

namespace Common.Db.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void SplitScriptByGo_SplitsOnGoLinesOnly_WithLineOfNextBatch()
        {
            string script = "SELECT 1\nGO\nSELECT 'GO'\n-- GO\nSELECT 2\ngo\nSELECT 3";

            SqlStatement[] statements = Database.SplitScriptByGo(script);

            Assert.Equal(3, statements.Length);
            Assert.Equal("SELECT 1\n", statements[0].Statement);
            Assert.Equal(3, statements[0].Line);
            Assert.Equal("SELECT 'GO'\n-- GO\nSELECT 2\n", statements[1].Statement);
            Assert.Equal(7, statements[1].Line);
            Assert.Equal("SELECT 3", statements[2].Statement);
        }

        [Fact]
        public void SplitScriptByGo_GoInsideBracketsOrBlockComment_DoesNotSplit()
        {
            string script = "SELECT [x\nGO\n]\n/*\nGO\n*/\nGO -- end of first\n";

            SqlStatement[] statements = Database.SplitScriptByGo(script);

            Assert.Single(statements);
            Assert.Equal("SELECT [x\nGO\n]\n/*\nGO\n*/\n", statements[0].Statement);
        }

        [Fact]
        public void SplitScriptByGo_TextAfterGo_ThrowsWithItsLine()
        {
            var ex = Assert.Throws<SqlBatchParsingException>(() => Database.SplitScriptByGo("SELECT 1\nSELECT 2\nGO x\nSELECT 3"));

            Assert.Equal(3, ex.LineNumber);
        }

        [Fact]
        public void DbInfoAreEqual_BackupSessions_CompareFileListsInOrderIgnoringCase()
        {
            var a = new CurrentSession { SourceType = DataSourceType.Backup, BackupFiles = new[] { @"C:\b\Full.bak", @"C:\b\log.trn" } };
            var sameOtherCase = new CurrentSession { SourceType = DataSourceType.Backup, BackupFiles = new[] { @"c:\B\full.BAK", @"c:\b\LOG.trn" } };
            var otherOrder = new CurrentSession { SourceType = DataSourceType.Backup, BackupFiles = new[] { @"C:\b\log.trn", @"C:\b\Full.bak" } };

            Assert.True(Database.DbInfoAreEqual(a, sameOtherCase));
            Assert.False(Database.DbInfoAreEqual(a, otherOrder));
        }

        [Fact]
        public void DbInfoAreEqual_DatabaseSessions_MatchOnCredentialsOrSameSnapshot()
        {
            var a = new CurrentSession("srv", "Sales", false, "bob", "pw");
            var same = new CurrentSession("srv", "Sales", false, "bob", "pw");
            var otherPassword = new CurrentSession("srv", "Sales", false, "bob", "other");
            var snapA = new CurrentSession("srv1", "Sales", true, "", "", false, "sales.snp");
            var snapB = new CurrentSession("srv2", "Hr", true, "", "", false, "sales.snp");
            var backup = new CurrentSession("srv", "Sales", false, "bob", "pw") { SourceType = DataSourceType.Backup };

            Assert.True(Database.DbInfoAreEqual(a, same));
            Assert.False(Database.DbInfoAreEqual(a, otherPassword));
            Assert.True(Database.DbInfoAreEqual(snapA, snapB));
            Assert.False(Database.DbInfoAreEqual(a, backup));
            Assert.False(Database.DbInfoAreEqual(a, null));
        }

        [Fact]
        public void ServerMessages_ErrorsGetHeaderWithScriptLine_InfoStaysAsSent()
        {
            var db = new Database(new CurrentSession("srv", "Sales", true, "", ""));
            db.SQLServerMessages.Add(new SqlServerMessage("Line 3: Incorrect syntax near 'x'.", 102, 15, 7));
            db.SQLServerMessages.Add(new SqlServerMessage("Changed database context to 'Sales'.", 5701, 0, 1));

            Assert.True(db.SQLServerMessages[0].IsError);
            Assert.Equal("Error 102, Severity 15, Line 7" + Environment.NewLine + ": Incorrect syntax near 'x'.", db.SQLServerMessages[0].Message);
            Assert.False(db.SQLServerMessages[1].IsError);
            Assert.Equal(
                "Line: 7" + Environment.NewLine + db.SQLServerMessages[0].Message + Environment.NewLine +
                "Line: 1" + Environment.NewLine + "Changed database context to 'Sales'." + Environment.NewLine,
                db.GetSqlErrors());
        }
    }
}
