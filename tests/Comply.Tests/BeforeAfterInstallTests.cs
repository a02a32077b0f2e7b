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

        [Fact]
        public void TriggerOrder_TakesOnlyTheChangesAuditedInItsOwnDatabaseForASameNamedTable()
        {
            var configs = new List<AuditConfig>
            {
                Config("Sales", "Orders", "Amount", "Update"),
                Config("Archive", "Orders", "Amount", "Delete"),
            };

            var sql = new SetTriggerOrderOperation("Sales").InstallationCommand(configs).Select(c => c.InstallationSQL).ToList();

            Assert.Equal(new[]
            {
                "EXEC sp_settriggerorder @triggername=N'[dbo].[OrdersSelsaRen AuditBeforeTrig]', @order=N'First', @stmttype=N'UPDATE'",
                "EXEC sp_settriggerorder @triggername=N'[dbo].[OrdersSelsaRen AuditUpdTrig]', @order=N'Last', @stmttype=N'UPDATE'",
            }, sql);
        }
    
        [Fact]
        public void ValidationAndInstallMessages_AreEmbeddedAndTakeTheirCallersValues()
        {
            // the texts the validation operations and install jobs format (internal Properties.Messages, read as they read it)
            var messages = typeof(AuditConfig).Assembly.GetType("SelsaRen.Audit.BeforeAfter.AppLogic.Properties.Messages", true);
            System.Func<string, string> text = name => (string)messages.GetProperty(name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null, null);

            Assert.Equal("Trigger OrdersSelsaRen AuditUpdTrig on table Orders is not in its required firing order.",
                string.Format(text("TriggerOrderError"), "OrdersSelsaRen AuditUpdTrig", "Orders"));
            Assert.Equal("Column Amount of table dbo.Orders does not exist; it is left out of before-after auditing.",
                string.Format(text("InvalidConfigItem"), "Amount", "Orders", "dbo"));
            Assert.Contains("Sales", string.Format(text("ErrorDuringInstallExecution"), "Sales", "failed", "at ..."));
        }
    }
}
