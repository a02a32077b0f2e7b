// Stand-in for the DevExpress grid columns (XtraGrid, not served by NuGet): a column names the field of the records it shows
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public enum ColumnGroupInterval { Default, Value, Date, DateMonth, DateYear, DateRange, Alphabetical, DisplayText }
}

namespace DevExpress.XtraGrid.Columns
{
    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowMerge { get; set; } = DefaultBoolean.Default;
        public bool AllowShowHide { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowAutoFilter { get; set; } = true;
        public DefaultBoolean AllowFilterModeChanging { get; set; }
        public AutoFilterCondition AutoFilterCondition { get; set; }
        public DefaultBoolean FilterBySortField { get; set; }
        public bool ImmediateUpdateAutoFilter { get; set; } = true;
    }

    public class OptionsColumnEditForm
    {
        public bool UseEditorColRowSpan { get; set; } = true;
        public DefaultBoolean Visible { get; set; }
        public bool StartNewRow { get; set; }
    }

    public class GridColumn : Component
    {
        /// <summary>The header image (kept: the grid draws the caption only).</summary>
        public System.Drawing.Image Image { get; set; }
        private bool m_visible;
        private int m_visibleIndex = -1;

        public string Name { get; set; }
        public object Tag { get; set; }
        public DevExpress.XtraGrid.ColumnFilterMode FilterMode { get; set; }
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public System.Type ColumnType { get; set; } = typeof(object);
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; } = 20;
        public int MaxWidth { get; set; }
        public int GroupIndex { get; set; } = -1;
        public int SortIndex { get; set; } = -1;
        public OptionsColumnEditForm OptionsEditForm { get; } = new OptionsColumnEditForm();
        public string ToolTip { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public RepositoryItem RealColumnEdit => ColumnEdit ?? new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
        public DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum ShowButtonMode { get; set; }
        public UnboundColumnType UnboundType { get; set; }
        public ColumnSortMode SortMode { get; set; }
        public ColumnSortOrder SortOrder { get; set; }
        public ColumnGroupInterval GroupInterval { get; set; }
        public System.Drawing.StringAlignment ImageAlignment { get; set; }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public DevExpress.Utils.FormatInfo DisplayFormat { get; } = new DevExpress.Utils.FormatInfo();
        public ColumnView View { get; internal set; }
        public int AbsoluteIndex => View?.Columns.IndexOf(this) ?? -1;
        public string GetCaption() => Caption ?? FieldName;

        /// <summary>Widens the column to its longest shown text.</summary>
        public void BestFit()
        {
            if (View is DevExpress.XtraGrid.Views.Grid.GridView grid)
                Width = System.Math.Max(MinWidth, grid.CalcColumnBestWidth(this));
        }

        public void Group() => GroupIndex = 0;

        public void UnGroup() => GroupIndex = -1;

        public bool Visible
        {
            get => m_visible;
            set
            {
                m_visible = value;
                if (value && m_visibleIndex < 0)
                    m_visibleIndex = View?.Columns.Count(c => c.Visible) ?? 0;
                if (!value)
                    m_visibleIndex = -1;
                View?.Bind();
            }
        }

        public int VisibleIndex
        {
            get => m_visibleIndex;
            set
            {
                m_visibleIndex = value;
                m_visible = value >= 0;
                View?.Bind();
            }
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly ColumnView m_view;

        public GridColumnCollection(ColumnView view)
        {
            m_view = view;
        }

        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);

        public GridColumn ColumnByFieldName(string fieldName) => this[fieldName];

        /// <summary>Room for columns (a list grows by itself).</summary>
        public int Capacity { get; set; }

        public void AddRange(GridColumn[] columns)
        {
            foreach (var column in columns)
                Add(column);
        }

        public GridColumn AddField(string fieldName)
        {
            var column = new GridColumn { FieldName = fieldName, Caption = fieldName };
            Add(column);
            return column;
        }

        public GridColumn AddVisible(string fieldName, string caption = null)
        {
            var column = new GridColumn { FieldName = fieldName, Caption = caption ?? fieldName };
            Add(column);
            column.Visible = true;
            return column;
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.View = m_view;
            base.InsertItem(index, item);
            m_view.Bind();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            m_view.Bind();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            m_view.Bind();
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }
        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        public void AddRange(GridColumnSortInfo[] infos) { foreach (var i in infos) Add(i); }
    }
}
