// Stand-in for the DevExpress XtraGrid grid view: row-count, scroll and column-move events, sorting brackets, row
// deletion, the grouped columns, and the detail members of a view that shows no detail rows (as the stand-in grid).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        private GridControl m_watched;
        private EventHandler m_rowCountChanged;
        private EventHandler m_leftCoordChanged;
        private EventHandler m_columnPositionChanged;

        /// <summary>Raised when rows are added to or removed from the control.</summary>
        public event EventHandler RowCountChanged { add { Watch(); m_rowCountChanged += value; } remove { m_rowCountChanged -= value; } }

        /// <summary>Raised when the view scrolls sideways.</summary>
        public event EventHandler LeftCoordChanged { add { Watch(); m_leftCoordChanged += value; } remove { m_leftCoordChanged -= value; } }

        /// <summary>Raised when the user moves a column.</summary>
        public event EventHandler ColumnPositionChanged { add { Watch(); m_columnPositionChanged += value; } remove { m_columnPositionChanged -= value; } }

        public event CustomMasterRowEventHandler MasterRowCollapsing;

        /// <summary>The horizontal scroll position, in pixels.</summary>
        public int LeftCoord
        {
            get => Grid?.HorizontalScrollingOffset ?? 0;
            set { if (Grid != null) Grid.HorizontalScrollingOffset = Math.Max(0, value); }
        }

        public IList<GridColumn> GroupedColumns => Columns.Cast<GridColumn>().Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).ToList();

        // The stand-in grid shows its rows in the order of its source and shows no detail views.
        public void BeginSort() { }
        public void EndSort() => RefreshData();
        public void ClearSorting()
        {
            foreach (GridColumn column in Columns)
                column.SortOrder = ColumnSortOrder.None;
            RefreshData();
        }

        public bool GetRowExpanded(int rowHandle) => false;
        public void ExpandMasterRow(int rowHandle) { }
        public void CollapseAllDetails() { }
        public int DefaultRelationIndex { get; set; }
        public int DetailVerticalIndent { get; set; }
        public bool IsDetailView => false;
        public BaseView ParentView => null;
        public int SourceRowHandle => GridControl_InvalidRowHandle;

        public void BestFitColumns(bool applyAutoHeight) => BestFitColumns();

        public string GetDisplayTextByColumnValue(GridColumn column, object value) => Convert.ToString(value);

        /// <summary>Removes the row's record from the list the view shows.</summary>
        public void DeleteRow(int rowHandle)
        {
            object record = GetRow(rowHandle);
            if (record != null && DataSource is IList list && !list.IsReadOnly && !list.IsFixedSize)
            {
                list.Remove(record);
                RefreshData();
            }
        }

        private void Watch()
        {
            GridControl grid = GridControl;
            if (grid == null || ReferenceEquals(grid, m_watched))
                return;
            m_watched = grid;
            grid.RowsAdded += (s, e) => m_rowCountChanged?.Invoke(this, EventArgs.Empty);
            grid.RowsRemoved += (s, e) => m_rowCountChanged?.Invoke(this, EventArgs.Empty);
            grid.Scroll += (s, e) => { if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll) m_leftCoordChanged?.Invoke(this, EventArgs.Empty); };
            grid.ColumnDisplayIndexChanged += (s, e) => m_columnPositionChanged?.Invoke(e.Column.Tag ?? this, EventArgs.Empty);
        }
    }
}
