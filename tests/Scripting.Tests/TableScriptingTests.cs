using System.IO;
using System.Text;
using SelsaRen.Common.Scripting;
using Xunit;

namespace Scripting.Tests
{
    /// <summary>
    /// Tables built in the test are scripted into DDL through the object model and ScriptingOptions.
    /// </summary>
    public class TableScriptingTests
    {
        internal static ScriptFormatProvider NewFormatProvider(ScriptCompatibilityLevel level)
        {
            var options = new ScriptingOptions();
            options.ScriptCompatibility = level;
            return new ScriptFormatProvider { Options = options };
        }

        internal static string Script(SqlObject obj)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream, Encoding.Unicode);
            obj.ScriptCreate(writer);
            writer.Flush();
            return Encoding.Unicode.GetString(stream.ToArray()).TrimStart('\uFEFF');
        }

        private static T AddColumn<T>(SqlTable table, T column, string name, int columnId, string type, int maxLength, bool nullable) where T : SqlColumn
        {
            column.Formater = table.Formater;
            column.Name = name;
            column.ColumnId = columnId;
            column.NativeTypeName = type;
            ((Sql2005Column)(object)column).MaxLength = maxLength;
            column.IsNullable = nullable;
            table.AddColumn(column);
            return column;
        }

        private static Sql2005Table NewCustomers(IScriptFormatProvider formater)
        {
            var table = new Sql2005Table { Formater = formater, Name = "Customers", SchemaName = "dbo", Id = 101 };
            table.IdentSeed = 1;
            table.IdentIncr = 1;
            var id = AddColumn(table, new Sql2005Column { IsIdentity = true }, "Id", 1, "int", 4, false);
            AddColumn(table, new Sql2005Column(), "Notes", 2, "nvarchar", -1, true);
            return table;
        }

        [Fact]
        public void TableModelIsScriptedAsCreateTable()
        {
            string script = Script(NewCustomers(NewFormatProvider(ScriptCompatibilityLevel.Sql2016)));

            Assert.Contains("CREATE TABLE [dbo].[Customers] (", script);
            Assert.Contains("[Id]", script);
            Assert.Contains("[int] IDENTITY(1, 1) NOT NULL,", script);
            Assert.Contains("[nvarchar](max) NULL", script);
            Assert.Contains("GO", script);
        }

        [Fact]
        public void OlderCompatibilityWritesLargeValueTypesAsNtext()
        {
            string script = Script(NewCustomers(NewFormatProvider(ScriptCompatibilityLevel.Sql2000)));

            Assert.Contains("CREATE TABLE", script);
            Assert.Contains("ntext NULL", script);
            Assert.DoesNotContain("(max)", script);
        }

        [Fact]
        public void SparseColumnsAreMarkedFrom2008On()
        {
            var formater = NewFormatProvider(ScriptCompatibilityLevel.Sql2016);
            var table = new Sql2012Table { Formater = formater, Name = "Props", SchemaName = "dbo", Id = 102 };
            AddColumn(table, new Sql2012Column { IsSparse = true }, "Color", 1, "varchar", 20, true);
            AddColumn(table, new Sql2012Column { IsColumnSet = true }, "AllProps", 2, "xml", -1, true);

            string script = Script(table);
            Assert.Contains("[varchar](20) SPARSE NULL", script);
            Assert.Contains("COLUMN_SET FOR ALL_SPARSE_COLUMNS", script);

            formater.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2005;
            table = new Sql2012Table { Formater = formater, Name = "Props", SchemaName = "dbo", Id = 102 };
            AddColumn(table, new Sql2012Column { IsSparse = true }, "Color", 1, "varchar", 20, true);
            Assert.DoesNotContain("SPARSE", Script(table));
        }

        [Fact]
        public void LockEscalationAndChangeTrackingFollowTheTable()
        {
            var formater = NewFormatProvider(ScriptCompatibilityLevel.Sql2016);
            var table = new Sql2012Table { Formater = formater, Name = "Orders", SchemaName = "sales", Id = 103, LockEscalation = "auto", ChangeTrackingEnabled = true, TrackColumnsUpdatedEnabled = true };
            AddColumn(table, new Sql2012Column(), "Id", 1, "int", 4, false);

            string script = Script(table);
            Assert.Contains("ALTER TABLE [sales].[Orders] SET (LOCK_ESCALATION = AUTO)", script);
            Assert.Contains("ALTER TABLE [sales].[Orders] ENABLE CHANGE_TRACKING WITH (TRACK_COLUMNS_UPDATED = ON)", script);

            formater.Options.IgnoreChangeTracking = true;
            table.LockEscalation = "TABLE";
            script = Script(table);
            Assert.DoesNotContain("LOCK_ESCALATION", script);
            Assert.DoesNotContain("CHANGE_TRACKING", script);
        }
    }
}
