// Stand-in for the DevExpress grid view's data-row members (XtraGrid, not served by NuGet): columns made from the
// bound table, the focused DataRow, a row's index in its source, filters cleared, clicks on the grid
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        public event EventHandler Click;

        /// <summary>One visible column per column of the bound table or view.</summary>
        public void PopulateColumns()
        {
            DataTable table = GridControl?.DataSource as DataTable ?? (GridControl?.DataSource as DataView)?.Table;
            if (table == null)
                return;
            Columns.Clear();
            foreach (DataColumn column in table.Columns)
                Columns.AddVisible(column.ColumnName, column.Caption);
            RefreshData();
        }

        /// <summary>Shows every row again.</summary>
        public void ClearColumnsFilter() => ApplyFindFilter(null);

        public DataRow GetFocusedDataRow() => (GetFocusedRow() as DataRowView)?.Row;

        /// <summary>The row's position in its source table (the handle itself for other sources).</summary>
        public int GetDataSourceRowIndex(int rowHandle)
        {
            DataRow row = (GetRow(rowHandle) as DataRowView)?.Row;
            return row == null ? rowHandle : row.Table.Rows.IndexOf(row);
        }
    }
}
