using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using Xunit;

namespace Diff.Tests
{
    /// <summary>
    /// The schema compare engine run on two models built in memory, as the loaders hand them over.
    /// </summary>
    public class SchemaCompareTests
    {
        internal static SelsaRen.Common.Scripting.Scripting Model(params SqlObject[] objects)
        {
            var scripting = new SelsaRen.Common.Scripting.Scripting();
            scripting.Description.ServerVersion = 90;
            scripting.Description.Version = 90;
            scripting.FormatProvider.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2005;
            foreach (SqlObject obj in objects)
            {
                obj.Formater = scripting.FormatProvider;
                if (obj is SqlTable)
                    foreach (SqlColumn column in ((SqlTable)obj).Columns)
                        column.Formater = scripting.FormatProvider;
                if (obj is SqlTable)
                    scripting.Tables.Add(obj.Id, obj);
                else
                    scripting.Procedures.Add(obj.Id, obj);
            }
            return scripting;
        }

        internal static Sql2005Table Table(int id, string name, params Sql2005Column[] columns)
        {
            var table = new Sql2005Table { Name = name, SchemaName = "dbo", Id = id };
            foreach (Sql2005Column column in columns)
                table.AddColumn(column);
            return table;
        }

        internal static Sql2005Column Column(int id, string name, string type, bool nullable)
        {
            return new Sql2005Column { Name = name, ColumnId = id, NativeTypeName = type, IsNullable = nullable };
        }

        [Fact]
        public void CompareListsTheDifferencesOfTwoModels()
        {
            var source = Model(
                Table(1, "Orders", Column(1, "Id", "int", false), Column(2, "Note", "nvarchar", true)),
                Table(2, "Customers", Column(1, "Id", "int", false)));
            var destination = Model(
                Table(11, "Orders", Column(1, "Id", "int", false), Column(2, "Note", "int", true)),
                Table(12, "Archive", Column(1, "Id", "int", false)));

            List<CatalogObject> result = CoreProject.Compare(source, destination, new SelsaRen.Diff.Engine.Options.Options()).ToList();

            CatalogObject orders = result.Single(o => o.Name == "Orders");
            Assert.True(orders.Different);
            Assert.True(result.Single(o => o.Name == "Customers").InSourceOnly);
            Assert.True(result.Single(o => o.Name == "Archive").InDestinationOnly);
        }
    }
}
