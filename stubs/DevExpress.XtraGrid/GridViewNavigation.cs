// Stand-in for DevExpress grid views' row navigation, hints and find panel options (XtraGrid, not served by NuGet):
// MoveNext/MovePrev move the focus one row, MakeRowVisible scrolls to a row; the other options are kept only.
using System;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    [Flags]
    public enum ScrollStyleFlags { None = 0, LiveVertScroll = 1, LiveHorzScroll = 2 }

    public class GridOptionsHint
    {
        public bool ShowColumnHeaderHints { get; set; } = true;
        public bool ShowCellHints { get; set; } = true;
        public bool ShowFooterHints { get; set; } = true;
    }

    public partial class GridView
    {
        public GridOptionsHint OptionsHint { get; } = new GridOptionsHint();
        public bool FindPanelVisible { get; set; }
        public ScrollStyleFlags ScrollStyle { get; set; }

        public void MoveNext()
        {
            if (FocusedRowHandle < RowCount - 1)
                FocusedRowHandle = FocusedRowHandle + 1;
        }

        public void MovePrev()
        {
            if (FocusedRowHandle > 0)
                FocusedRowHandle = FocusedRowHandle - 1;
        }

        public void MakeRowVisible(int rowHandle)
        {
            if (Grid != null && rowHandle >= 0 && rowHandle < Grid.Rows.Count && Grid.Rows[rowHandle].Visible)
                Grid.FirstDisplayedScrollingRowIndex = rowHandle;
        }
    }
}
