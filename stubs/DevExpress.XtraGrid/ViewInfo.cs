// Stand-in for the DevExpress grid view information (XtraGrid, not served by NuGet): hit testing and sizes read from the DataGridView
using System.Drawing;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, RowCell, Row, Column, ColumnEdge, EmptyRow, RowIndicator, RowEdge, ColumnButton }

    /// <summary>A cell being drawn, with the view info of its text editor.</summary>
    public class GridCellInfo
    {
        public DevExpress.XtraEditors.ViewInfo.TextEditViewInfo ViewInfo { get; } = new DevExpress.XtraEditors.ViewInfo.TextEditViewInfo();
        public DevExpress.XtraEditors.Repository.RepositoryItem Editor { get; set; }
        public Rectangle CellButtonRect { get; set; }
    }

    /// <summary>A row as drawn (data rows only: the stand-in grid does not group).</summary>
    public class GridRowInfo
    {
        public DevExpress.Utils.Paint.XPaint Paint { get; } = new DevExpress.Utils.Paint.XPaint();
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject { BackColor = SystemColors.Window };
        public int RowHandle { get; set; }
        public virtual bool IsGroupRow => false;
        public bool IsGroupRowExpanded { get; set; }
    }

    public class GridGroupRowInfo : GridRowInfo
    {
        public override bool IsGroupRow => true;
        public GridColumn Column { get; set; }
        public object EditValue { get; set; }
        public string GroupText { get; set; }
        public Rectangle ButtonBounds;
    }

    public class GridHitInfo
    {
        public GridRowInfo RowInfo => new GridRowInfo { RowHandle = RowHandle };
        /// <summary>The stand-in grid shows no group rows.</summary>
        public bool InGroupRow => false;
        public int RowHandle { get; set; } = int.MinValue;
        /// <summary>The row's place among the shown rows (row handles are row indices here).</summary>
        public int VisibleIndex => RowHandle;
        public GridColumn Column { get; set; }
        public GridHitTest HitTest { get; set; }
        public Point HitPoint { get; set; }
        public bool InRow => RowHandle >= 0;
        public bool InRowCell => RowHandle >= 0 && Column != null;
        public bool InColumn => HitTest == GridHitTest.Column;
        /// <summary>In the column header row.</summary>
        public bool InColumnPanel => HitTest == GridHitTest.Column;
        /// <summary>The view that calculated this hit.</summary>
        public DevExpress.XtraGrid.Views.Base.BaseView View { get; set; }
        public bool InDataRow => InRow;
        public bool IsValid => true;
    }

    public class GridViewInfo : DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo
    {
        private readonly GridView m_view;

        public GridViewInfo(GridView view) : base(view)
        {
            m_view = view;
        }

        public int CalcRealViewHeight(Rectangle viewRect, bool calcMaxHeight) => m_view.CalcRealViewHeight(viewRect);

        public GridRowInfo GetGridRowInfo(int rowHandle) => rowHandle < 0 ? null : new GridRowInfo { RowHandle = rowHandle };

        /// <summary>The rows on screen, top to bottom.</summary>
        public System.Collections.Generic.List<GridRowInfo> RowsInfo => System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(m_view.DisplayedRowHandles(), h => new GridRowInfo { RowHandle = h }));

        public int CalcColumnBestWidth(GridColumn column) => m_view.CalcColumnBestWidth(column);
    }
}

namespace DevExpress.Utils.Paint
{
    /// <summary>Drawing helpers of a view's painting.</summary>
    public class XPaint
    {
        public void FillRectangle(Graphics graphics, Brush brush, Rectangle rectangle)
        {
            graphics.FillRectangle(brush, rectangle);
        }
    }
}

namespace DevExpress.XtraGrid.Drawing
{
    /// <summary>Draws a grid object; the stand-in grid draws its rows itself, so this draws nothing more.</summary>
    public class GridRowPainter
    {
        public void DrawObject(object info) { }
    }
}
