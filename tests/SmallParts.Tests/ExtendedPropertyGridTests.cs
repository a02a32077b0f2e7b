using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using SelsaRen.Common.ExtendedPropertyEditor;
using SelsaRen.Common.ExtendedPropertyEditor.Custom_Items;
using Xunit;

namespace SmallParts.Tests
{
    public class ExtendedPropertyGridTests
    {
        [Fact]
        public void EditorGridShowsItemsInItsOwnViewAndEditsDescriptions()
        {
            // the grid makes its default view through its own registrator, shows the items and writes an edited description back
            var items = new List<DbItem>
            {
                new DbItem(null, null, "Orders", "Table", "dbo", "old text", "Tables", ""),
                new DbItem(null, null, "Id", "Column", "dbo", "key", "Tables", "")
            };
            using (var form = new Form())
            using (var grid = new MyGridControl())
            {
                form.Controls.Add(grid);
                grid.DataSource = items;
                var view = Assert.IsType<MyGridView>(grid.MainView);
                Assert.Equal(DetailsLayoutSynchronizationType.None, view.OptionsView.AutoSynchronizeDetailsLayout);
                view.Columns.Add(new GridColumn { FieldName = "Name", Visible = true });
                view.Columns.Add(new GridColumn { FieldName = "Description", Visible = true });
                grid.RefreshDataSource();
                form.Show();
                Assert.Equal(2, view.DataRowCount);
                Assert.Equal("Id", view.GetRowCellValue(1, "Name"));
                view.SetRowCellValue(0, view.Columns["Description"], "new text");
                Assert.Equal("new text", items[0].Description);
            }
        }

        [Fact]
        public void DetailsLayoutOptionRaisesChangeOnlyWhenItChangesAndIsCopiedByAssign()
        {
            var options = new MyGridOptionsView();
            var changes = new List<string>();
            options.Changed += (s, e) => changes.Add(e.Name + ":" + e.OldValue + ">" + e.NewValue);
            options.AutoSynchronizeDetailsLayout = DetailsLayoutSynchronizationType.Layout;
            options.AutoSynchronizeDetailsLayout = DetailsLayoutSynchronizationType.Layout;
            Assert.Equal(new[] { "AutoSynchronizeDetailsLayout:None>Layout" }, changes);

            var copy = new MyGridOptionsView();
            copy.Assign(options);
            Assert.Equal(DetailsLayoutSynchronizationType.Layout, copy.AutoSynchronizeDetailsLayout);
            Assert.Single(changes);
        }
    }
}
