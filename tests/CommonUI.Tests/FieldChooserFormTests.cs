using System.Data;
using System.Linq;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using SelsaRen.Common.UI.Forms;
using Xunit;

namespace CommonUI.Tests
{
    public class FieldChooserFormTests
    {
        [Fact]
        public void UncheckingAColumnAndPressingOk_HidesItInTheGrid_AndOkWithNoneCheckedKeepsTheChooserOpen()
        {
            var table = new DataTable();
            table.Columns.Add("Server");
            table.Columns.Add("Database");
            table.Columns.Add("Size");
            table.Rows.Add("s1", "db1", "10");
            using (var host = new Form())
            {
                var grid = new GridEX { Dock = DockStyle.Fill };
                host.Controls.Add(grid);
                grid.DataSource = table;
                host.Show();
                grid.RootTable.Columns["Size"].Visible = false;

                string[] listed = null;
                bool[] checkedAtOpen = null;
                string warning = null;
                UiDriver.WhenFormOpens<FieldChooserForm>(chooser =>
                {
                    GridEX list = UiDriver.FindAll<GridEX>(chooser).Single();
                    GridEXRow[] rows = list.GetRows();
                    listed = rows.Select(r => r.Cells["ColumnName"].Text).ToArray();
                    checkedAtOpen = rows.Select(r => r.IsChecked).ToArray();
                    foreach (GridEXRow row in rows)
                        row.IsChecked = false;
                    UiDriver.WhenFormOpens<DevExpress.XtraEditors.XtraMessageBox.MessageBoxForm>(box =>
                    {
                        warning = box.MessageLabel.Text;
                        box.Buttons.First().PerformClick();
                        rows[1].IsChecked = true;
                        rows[2].IsChecked = true;
                        UiDriver.Find<Button>(chooser, b => b.Name == "btnOK").PerformClick();
                    });
                    UiDriver.Find<Button>(chooser, b => b.Name == "btnOK").PerformClick();
                });

                DialogResult result = FieldChooserForm.Show(grid, host);

                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(new[] { "Server", "Database", "Size" }, listed);
                Assert.Equal(new[] { true, true, false }, checkedAtOpen);
                Assert.False(string.IsNullOrEmpty(warning));
                Assert.False(grid.RootTable.Columns["Server"].Visible);
                Assert.True(grid.RootTable.Columns["Database"].Visible);
                Assert.True(grid.RootTable.Columns["Size"].Visible);
                host.Close();
            }
        }
    }
}
