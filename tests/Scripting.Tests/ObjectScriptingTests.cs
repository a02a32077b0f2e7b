using System.IO;
using System.Text;
using SelsaRen.Common.Scripting;
using Xunit;

namespace Scripting.Tests
{
    /// <summary>
    /// Keys and permissions built in the test are scripted through the object model.
    /// </summary>
    public class ObjectScriptingTests
    {
        internal static string ScriptDrop(IScriptableObject obj)
        {
            var stream = new MemoryStream();
            var writer = new StreamWriter(stream, Encoding.Unicode);
            obj.ScriptDrop(writer);
            writer.Flush();
            return Encoding.Unicode.GetString(stream.ToArray()).TrimStart('\uFEFF');
        }

        private static string ScriptCreate(SqlSubObject obj)
        {
            string script;
            obj.ScriptCreate(out script);
            return script;
        }

        private static Sql2005Table NewTable(IScriptFormatProvider formater, params string[] columns)
        {
            var table = new Sql2005Table { Formater = formater, Name = "Orders", SchemaName = "dbo", Id = 201 };
            for (int i = 0; i < columns.Length; i++)
                table.AddColumn(new Sql2005Column { Formater = formater, Name = columns[i], ColumnId = i + 1, NativeTypeName = "int" });
            return table;
        }

        [Fact]
        public void ColumnPermissionsAreGrantedAndRevokedForTheirColumnsOnly()
        {
            var formater = TableScriptingTests.NewFormatProvider(ScriptCompatibilityLevel.Sql2016);
            var table = NewTable(formater, "Id", "Total");
            var permission = new Sql2005Permission { Formater = formater, Parent = table, UserName = "clerk", PermissionName = "SELECT", PermissionStateValue = "GRANT", PermissionClass = 1 };
            permission.AddColumn((ITopObjectColumn)table.Columns[1]);

            Assert.Contains("([Total])", ScriptCreate(permission));
            Assert.Contains("REVOKE SELECT\r\n" + formater.Tab + "([Total])", ScriptDrop(permission));

            // a 2000 permission on the ninth column only: its map's first byte is zero
            formater = TableScriptingTests.NewFormatProvider(ScriptCompatibilityLevel.Sql2000);
            table = NewTable(formater, "C1", "C2", "C3", "C4", "C5", "C6", "C7", "C8", "Total");
            var old = new SqlPermission(table, null, new byte[] { 0, 2 }, SqlPermissionType.SELECT, SqlPermissionState.GRANT, formater) { UserName = "clerk" };

            Assert.Contains("([Total])", ScriptCreate(old));
            Assert.Contains("REVOKE SELECT\r\n" + formater.Tab + "([Total])", ScriptDrop(old));
        }

        [Fact]
        public void APrimaryKeyLoadedWithoutItsLockOptionsKeepsTheServerDefault()
        {
            var formater = TableScriptingTests.NewFormatProvider(ScriptCompatibilityLevel.Sql2016);
            var table = NewTable(formater, "Id");
            // made as the light catalog row makes it: id, name, parent and formatter only
            var key = new Sql2005PrimaryKey { Formater = formater, Name = "PK_Orders", Id = 1, Parent = table };
            key.AddColumn(new Sql2005IndexColumn { Formater = formater, ColumnId = 1, Name = "Id", KeyNo = 1 });

            string script = ScriptCreate(key);
            Assert.Contains("PRIMARY KEY", script);
            Assert.DoesNotContain("LOCKS = OFF", script);
            Assert.DoesNotContain("IGNORE_DUP_KEY", script);
        }

        [Fact]
        public void ASpatialIndexIsScriptedWithItsBoundingBoxAndIndexOptionsInAnyCulture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var formater = TableScriptingTests.NewFormatProvider(ScriptCompatibilityLevel.Sql2016);
                var table = NewTable(formater, "Shape");
                var index = new Sql2008Index { Formater = formater, Name = "SX_Orders", Id = 2, Parent = table, IsSpatialIndex = true, SpatialIndexType = "GEOMETRY", FillFactor = 80,
                    BoundingBoxXMin = 0.5, BoundingBoxYMin = 0, BoundingBoxXMax = 10.5, BoundingBoxYMax = 10 };
                index.AddColumn(new Sql2008IndexColumn { Formater = formater, ColumnId = 1, Name = "Shape", KeyNo = 1 });

                string script = ScriptCreate(index);
                Assert.Contains("BOUNDING_BOX = (0.5, 0, 10.5, 10)", script);
                Assert.Contains("FILLFACTOR = 80", script);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
