using System.Data;
using System.Linq;
using SelsaRen.Common.Db;
using SelsaRen.Common.ExtendedPropertyEditor;
using Xunit;

namespace Search.Tests
{
    public class ExtendedPropertiesTests
    {
        [Fact]
        public void EditedDescriptionsBecomeAddUpdateAndDropCalls()
        {
            var session = new CurrentSession("srv", "Sales", true, "", "");
            using (var form = new ExtendedPropertiesEditorForm(null, session, "MS_Description", true))
            {
                var items = form.Items;
                items.Rows.Add("dbo", "Customer", "U", null);
                items.Rows.Add("dbo", "GetOrders", "P", "Old text");
                items.Rows.Add("sales", "Totals", "V", "Gone");
                items.Rows.Add("dbo", "Untouched", "FN", "Same");
                items.Rows.Add(null, "Sales", "DATABASE", null);
                items.AcceptChanges();

                items.Rows[0]["Description"] = "Customers";
                items.Rows[1]["Description"] = "New text";
                items.Rows[2]["Description"] = "";
                items.Rows[4]["Description"] = "Sales database";

                var commands = form.GetChangeCommands();

                Assert.Equal(new[] { "sys.sp_addextendedproperty", "sys.sp_updateextendedproperty", "sys.sp_dropextendedproperty", "sys.sp_addextendedproperty" },
                    commands.Select(c => c.CommandText).ToArray());
                Assert.All(commands, c => Assert.Equal(CommandType.StoredProcedure, c.CommandType));
                Assert.Equal("TABLE", commands[0].Parameters["@level1type"].Value);
                Assert.Equal("Customers", commands[0].Parameters["@value"].Value);
                Assert.Equal("PROCEDURE", commands[1].Parameters["@level1type"].Value);
                Assert.Equal("sales", commands[2].Parameters["@level0name"].Value);
                Assert.False(commands[2].Parameters.Contains("@value"));
                Assert.False(commands[3].Parameters.Contains("@level0type"));
                Assert.Equal("Sales database", commands[3].Parameters["@value"].Value);
            }
        }
    }
}
