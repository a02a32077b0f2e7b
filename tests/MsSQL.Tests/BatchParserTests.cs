using SelsaRen.Common.Db;
using SelsaRen.Common.MsSQL.Db;
using Xunit;

namespace MsSQL.Tests
{
    public class BatchParserTests
    {
        [Fact]
        public void SplitScriptByGo_SplitsOnGoLines_WithLineOfNextBatch()
        {
            string script = "CREATE TABLE t (a int)\r\nGO\r\nINSERT t VALUES ('GO')\r\n/* GO */\r\nGOTO l\r\n  go -- next\r\nSELECT 1";

            SqlStatement[] statements = MsSQLConnection.SplitScriptByGo(script);

            Assert.Equal(3, statements.Length);
            Assert.Equal("CREATE TABLE t (a int)\r\n", statements[0].Statement);
            Assert.Equal(3, statements[0].Line);
            Assert.Equal("INSERT t VALUES ('GO')\r\n/* GO */\r\nGOTO l\r\n  ", statements[1].Statement);
            Assert.Equal(7, statements[1].Line);
            Assert.Equal("SELECT 1", statements[2].Statement);
            Assert.Equal(7, statements[2].Line);
        }

        [Fact]
        public void SplitScriptByGo_GoFollowedByNumber_IsNoSeparator()
        {
            SqlStatement[] statements = MsSQLConnection.SplitScriptByGo("SELECT 1\nGO 5\nSELECT 2\n");

            Assert.Single(statements);
            Assert.StartsWith("SELECT 1\nGO", statements[0].Statement);
            Assert.EndsWith("SELECT 2\n", statements[0].Statement);
        }

        [Fact]
        public void SplitScriptByGo_TextAfterGo_ThrowsWithItsLine()
        {
            var ex = Assert.Throws<SqlBatchParsingException>(() => MsSQLConnection.SplitScriptByGo("SELECT 1\nGO SELECT 2\n"));

            Assert.Equal(2, ex.LineNumber);
        }
    }
}
