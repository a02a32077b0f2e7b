// Stand-in for the DevExpress XtraGrid grid view: the mouse and focus events, row load and row style events, focused-cell
// values, level name and clone members the autocomplete list uses (the stand-in grid shows no detail rows, so its only level is 0)
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        private GridControl m_pointerWatched;
        private MouseEventHandler m_mouseMove;
        private MouseEventHandler m_mouseUp;
        private EventHandler m_mouseLeave;
        private EventHandler m_lostFocus;
        private RowEventHandler m_rowLoaded;
        private RowStyleEventHandler m_rowStyle;

        public event MouseEventHandler MouseMove { add { WatchPointer(); m_mouseMove += value; } remove { m_mouseMove -= value; } }
        public event MouseEventHandler MouseUp { add { WatchPointer(); m_mouseUp += value; } remove { m_mouseUp -= value; } }
        public event EventHandler MouseLeave { add { WatchPointer(); m_mouseLeave += value; } remove { m_mouseLeave -= value; } }
        public event EventHandler LostFocus { add { WatchPointer(); m_lostFocus += value; } remove { m_lostFocus -= value; } }
        /// <summary>Raised for each row the control adds.</summary>
        public event RowEventHandler RowLoaded { add { WatchPointer(); m_rowLoaded += value; } remove { m_rowLoaded -= value; } }
        /// <summary>Raised before a row is painted; the appearance set is applied to the row's cells.</summary>
        public event RowStyleEventHandler RowStyle { add { WatchPointer(); m_rowStyle += value; } remove { m_rowStyle -= value; } }

        public object Tag { get; set; }
        public string LevelName { get; set; } = string.Empty;
        public int DetailLevel => 0;
        public bool SynchronizeClones { get; set; } = true;

        public void MoveLast()
        {
            if (RowCount > 0)
                FocusedRowHandle = RowCount - 1;
        }

        public void SmoothScroll(int topRowIndex) => TopRowIndex = topRowIndex;
        public void SetMasterRowExpanded(int rowHandle, bool expand) { }
        public string GetRelationName(int rowHandle, int relationIndex) => null;
        public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(FocusedRowHandle, column);
        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(FocusedRowHandle, fieldName);
        public void SetFocusedRowCellValue(GridColumn column, object value) => SetRowCellValue(FocusedRowHandle, column, value);

        private void WatchPointer()
        {
            GridControl grid = GridControl;
            if (grid == null || ReferenceEquals(grid, m_pointerWatched))
                return;
            m_pointerWatched = grid;
            grid.MouseMove += (s, e) => m_mouseMove?.Invoke(this, e);
            grid.MouseUp += (s, e) => m_mouseUp?.Invoke(this, e);
            grid.MouseLeave += (s, e) => m_mouseLeave?.Invoke(this, e);
            grid.LostFocus += (s, e) => m_lostFocus?.Invoke(this, e);
            grid.RowsAdded += (s, e) =>
            {
                for (int i = e.RowIndex; i < e.RowIndex + e.RowCount; i++)
                    m_rowLoaded?.Invoke(this, new RowEventArgs(i));
            };
            grid.RowPrePaint += (s, e) =>
            {
                if (m_rowStyle == null || e.RowIndex < 0)
                    return;
                var args = new RowStyleEventArgs(e.RowIndex, new DevExpress.Utils.AppearanceObject());
                m_rowStyle(this, args);
                if (!args.Appearance.ForeColor.IsEmpty)
                    grid.Rows[e.RowIndex].DefaultCellStyle.ForeColor = args.Appearance.ForeColor;
            };
        }
    }
}
