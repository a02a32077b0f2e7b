using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using SelsaRen.Complete.Controls.Options;
using Xunit;

namespace Complete.Tests
{
    public class TabColoringTests
    {
        private static readonly BindingFlags Internal = BindingFlags.Instance | BindingFlags.NonPublic;

        // Options, Tab coloring: a rule clicked and edited is saved into that rule, also when the focus moved on by keyboard.
        [Fact]
        public void SaveWritesTheClickedRuleNotTheFocusedOne()
        {
            using (var form = new Form())
            using (var page = new TabColoring())
            {
                var tables = ((DataSet)typeof(TabColoring).GetField("dataSet1", Internal).GetValue(page)).Tables;
                tables["GlobalEnvironments"].Rows.Add("Dev", 0);
                tables["GlobalColoring"].Rows.Add("srv1", "db1", "Dev", 0);
                tables["GlobalColoring"].Rows.Add("srv2", "db2", "Dev", 0);
                page.AddDatabases("srv1", new[] { "db1", "db9" }, false);
                page.AddDatabases("srv2", new[] { "db2" }, false);
                page.FillColoringServers();
                typeof(TabColoring).GetMethod("FillEnvironments", Internal).Invoke(page, null);
                form.Controls.Add(page);
                form.Show();
                var grid = (GridView)typeof(TabColoring).GetField("dataGridColoring", Internal).GetValue(page);
                Action<string> run = name => typeof(TabColoring).GetMethod(name, Internal).Invoke(page, new object[] { null, EventArgs.Empty });
                // Mono's drop-down lists raise no TextChanged when an item is chosen: the page's handler is run as the editor runs it.
                Action<string, string, string> choose = (combo, text, handler) =>
                {
                    ((Control)typeof(TabColoring).GetField(combo, Internal).GetValue(page)).Text = text;
                    run(handler);
                };

                grid.FocusedRowHandle = 0;
                run("DataGridTabColoringClick");
                choose("cbServersColoring", "srv1", "ServersColoring_TextChanged");
                choose("cbDatabasesColoring", "db9", "DatabaseColoring_TextChanged");
                grid.FocusedRowHandle = 1;
                run("btnSaveColoring_Click");

                Assert.Equal(new object[] { "srv1", "db9", "Dev", 0 }, tables["GlobalColoring"].Rows[0].ItemArray);
                Assert.Equal(new object[] { "srv2", "db2", "Dev", 0 }, tables["GlobalColoring"].Rows[1].ItemArray);
            }
        }
    }
}
