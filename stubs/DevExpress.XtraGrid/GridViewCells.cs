// Stand-in for DevExpress grid views' cell refresh and visibility: the row is redrawn; the view is visible with its grid.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        public void RefreshRowCell(int rowHandle, GridColumn column)
        {
            if (Grid != null && rowHandle >= 0 && rowHandle < Grid.Rows.Count)
                Grid.InvalidateRow(rowHandle);
        }

        public bool IsVisible => GridControl != null && GridControl.Visible;
    }
}
