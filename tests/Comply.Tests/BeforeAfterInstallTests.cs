using System.Collections.Generic;
using System.Linq;
using SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB;
using SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations;
using Xunit;

namespace Comply.Tests
{
    public class BeforeAfterInstallTests
    {
        private static AuditConfig Config(string db, string table, string column, string changeType)
        {
            return new AuditConfig { DBName = db, Schema = "dbo", TableName = table, ColumnName = column, ChangeType = changeType };
        }

        [Fact]
        public void TriggerOrder_PutsTheBeforeTriggerFirstAndTheAuditTriggerLastPerAuditedChangeOfEachTableInTheDatabase()
        {
            var configs = new List<AuditConfig>
            {
                Config("Sales", "Orders", "Amount", "Update"),
                Config("Sales", "Orders", "Note", "Update"),
                Config("Sales", "Orders", "Amount", "Delete"),
                Config("Stock", "Items", "Qty", "Insert"),
            };
            var operation = new SetTriggerOrderOperation("Sales");

            var sql = operation.InstallationCommand(configs).Select(c => c.InstallationSQL).ToList();

            Assert.Equal(new[]
            {
                "EXEC sp_settriggerorder @triggername=N'[dbo].[OrdersSelsaRen AuditBeforeTrig]', @order=N'First', @stmttype=N'UPDATE'",
                "EXEC sp_settriggerorder @triggername=N'[dbo].[OrdersSelsaRen AuditUpdTrig]', @order=N'Last', @stmttype=N'UPDATE'",
                "EXEC sp_settriggerorder @triggername=N'[dbo].[OrdersSelsaRen AuditBeforeTrig]', @order=N'First', @stmttype=N'DELETE'",
                "EXEC sp_settriggerorder @triggername=N'[dbo].[OrdersSelsaRen AuditDelTrig]', @order=N'Last', @stmttype=N'DELETE'",
            }, sql);
            Assert.Equal(new[] { "OrdersSelsaRen AuditBeforeTrig", "OrdersSelsaRen AuditUpdTrig", "OrdersSelsaRen AuditDelTrig" },
                operation.TriggersTouched.Select(t => t.TriggerName));
            Assert.All(operation.TriggersTouched, t => Assert.Equal("Sales", t.DatabaseName));
        }
    }
}
