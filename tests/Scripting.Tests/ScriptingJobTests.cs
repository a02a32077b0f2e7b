using System.IO;
using System.Text;
using SelsaRen.Common.Scripting;
using Xunit;

namespace Scripting.Tests
{
    /// <summary>
    /// Objects held by Scripting are found by class, schema and name and scripted.
    /// </summary>
    public class ScriptingJobTests
    {
        [Fact]
        public void ScriptingScriptsAHeldTableByName()
        {
            var scripting = new SelsaRen.Common.Scripting.Scripting();
            scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2016;
            var table = new Sql2005Table { Formater = scripting.FormatProvider, Name = "Invoices", SchemaName = "dbo", Id = 201 };
            var column = new Sql2005Column { Formater = scripting.FormatProvider, Name = "Total", ColumnId = 1, NativeTypeName = "decimal", Precision = 18, Scale = 2, IsNullable = false };
            table.AddColumn(column);
            scripting.Tables.Add(table.Id, table);

            string script;
            Assert.True(scripting.Script(SqlObjClass.Table, "dbo", "Invoices", out script));
            Assert.Contains("CREATE TABLE [dbo].[Invoices]", script);
            Assert.Contains("[decimal](18, 2) NOT NULL", script);

            Assert.False(scripting.Script(SqlObjClass.Table, "sales", "Invoices", out script));
        }

        [Fact]
        public void DisabledTriggerAndFiringOrderAreScriptedAfterTheBody()
        {
            var formater = TableScriptingTests.NewFormatProvider(ScriptCompatibilityLevel.Sql2016);
            var table = new Sql2005Table { Formater = formater, Name = "Orders", SchemaName = "dbo", Id = 301 };
            var trigger = new Sql2005Trigger { Formater = formater, Name = "trOrders", SchemaName = "dbo", Id = 302, Parent = table, IsDisabled = true, IsFirstInsert = true, IsLastDelete = true };
            trigger.Bodies.Add(1, new SqlBody { Formater = formater, Parent = trigger, Body = "CREATE TRIGGER [dbo].[trOrders] ON [dbo].[Orders] AFTER INSERT, DELETE AS RETURN", Number = 1 });

            string script = TableScriptingTests.Script(trigger);
            Assert.Contains("CREATE TRIGGER [dbo].[trOrders]", script);
            Assert.Contains("DISABLE TRIGGER [dbo].[trOrders]", script);
            Assert.Contains("ON [dbo].[Orders]", script);
            Assert.Contains("sp_settriggerorder @triggername= '[dbo].[trOrders]', @order='First', @stmttype='INSERT'", script);
            Assert.Contains("@order='Last', @stmttype='DELETE'", script);
            Assert.DoesNotContain("@stmttype='UPDATE'", script);
            Assert.True(script.IndexOf("CREATE TRIGGER") < script.IndexOf("DISABLE TRIGGER"));

            formater.Options.IgnoreEnabledState = true;
            formater.Options.IgnoreDmlTriggersOrder = true;
            script = TableScriptingTests.Script(trigger);
            Assert.DoesNotContain("DISABLE TRIGGER", script);
            Assert.DoesNotContain("sp_settriggerorder", script);
        }

        [Fact]
        public void OptionsSurviveTheirXmlForm()
        {
            var options = new ScriptingOptions { ScriptCompatibility = ScriptCompatibilityLevel.Sql2008, IgnoreChangeTracking = true };
            var copy = new ScriptingOptions();
            copy.AsXml = options.AsXml;

            Assert.Equal(ScriptCompatibilityLevel.Sql2008, copy.ScriptCompatibility);
            Assert.True(copy.IgnoreChangeTracking);
        }
    }
}
