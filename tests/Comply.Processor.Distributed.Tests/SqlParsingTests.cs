using System.Linq;
using SelsaRen.Comply.Processor.Distributed.Parser;
using SelsaRen.Comply.Shared;
using Xunit;

namespace Comply.Processor.Distributed.Tests
{
    public class SqlParsingTests
    {
        [Fact]
        public void DataChange_IsNamedWithItsTargetAndTheTablesItReads()
        {
            var parsed = SqlParserPool.GetParsedObject(
                "UPDATE [Sales].dbo.Orders SET Qty = c.Qty FROM [Sales].dbo.Orders o JOIN Stock.dbo.Counts c ON c.Id = o.Id");

            Assert.Equal(OperationType.Update, parsed.Operation);
            Assert.Equal("[Sales]", parsed.DatabaseName);
            Assert.Equal("dbo", parsed.SchemaName);
            // the access list is kept because the statement touches more than one table
            Assert.Equal(new[] { "Sales.dbo.Orders", "Stock.dbo.Counts" },
                parsed.AccessList.Select(n => n.DatabaseName + "." + n.Schema + "." + n.Name).ToArray());
        }

        [Fact]
        public void StatementTypes_AreMappedToOperations()
        {
            Assert.Equal(OperationType.Select, SqlParserPool.GetParsedObject("select * from dbo.T1 where 1 = 0", false).Operation);
            var drop = SqlParserPool.GetParsedObject("DROP TABLE Archive.dbo.Old2010");
            Assert.Equal(OperationType.DropTable, drop.Operation);
            Assert.Equal("Archive", drop.DatabaseName);
            Assert.Equal(OperationType.Backup, SqlParserPool.GetParsedObject("BACKUP DATABASE Sales TO DISK = N'c:\\b\\sales.bak'", false).Operation);
            Assert.Equal(OperationType.BeginTransaction, SqlParserPool.GetParsedObject("BEGIN TRANSACTION", false).Operation);
        }

        [Fact]
        public void Statement_FirstParsedForItsOperationOnly_IsNamedWhenAskedWithNames()
        {
            const string sql = "DELETE FROM Billing.dbo.Invoices WHERE Id = 4";
            Assert.Equal(OperationType.Delete, SqlParserPool.GetParsedObject(sql, false).Operation);

            var parsed = SqlParserPool.GetParsedObject(sql);

            Assert.Equal(OperationType.Delete, parsed.Operation);
            Assert.Equal("Billing", parsed.DatabaseName);
            Assert.Equal("dbo", parsed.SchemaName);
        }

        [Fact]
        public void TextThatDoesNotParse_FallsBackToItsLeadingComment()
        {
            Assert.Equal(OperationType.CreateMasterKey, SqlParserPool.GetParsedObject("-- CREATE MASTER KEY ENCRYPTION BY PASSWORD = '***'", false).Operation);
            Assert.Equal(OperationType.BulkInsert, SqlParserPool.GetParsedObject("insert bulk dbo.Orders (Id int)", false).Operation);
            Assert.Equal(OperationType.Undetermined, SqlParserPool.GetParsedObject("this is not sql").Operation);
        }
    }
}
