// Stand-in for the DevExpress grid views (XtraGrid, not served by NuGet): a view lays its columns over the grid control's rows; row handles are row indices
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ScrollVisibility { Never, Always, Auto }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum GridAnimationType { Default, AnimateAllContent, AnimateFocusedItem, NeverAnimate }

    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl m_gridControl;

        public string Name { get; set; }
        public string ViewCaption { get; set; }

        /// <summary>The data row of a row handle (rows are a column view's).</summary>
        public object GetRow(int rowHandle) => (this as ColumnView)?.GetRow(rowHandle);
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }

        public GridControl GridControl
        {
            get => m_gridControl;
            set
            {
                m_gridControl = value;
                if (value == null)
                    return;
                if (value.MainView == null)
                    value.MainView = this;
                Attach(value);
            }
        }

        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event MouseEventHandler MouseDown;
        public event EventHandler DoubleClick;
        public event EventHandler Layout;
        public event EventHandler GotFocus;

        /// <summary>The rows the view shows (the stand-in's views show their control's rows).</summary>
        public int RowCount => GridControl == null ? 0 : GridControl.Rows.Cast<DataGridViewRow>().Count(r => r.Visible);
        public object DataSource => GridControl?.DataSource;

        public void BeginInit() { }
        public void EndInit() { }
        public virtual void RefreshData() { }
        public void Focus() => m_gridControl?.Focus();
        public void LayoutChanged() => m_gridControl?.Invalidate();

        protected virtual void Attach(GridControl grid)
        {
            grid.KeyDown += (s, e) => KeyDown?.Invoke(this, e);
            grid.KeyUp += (s, e) => KeyUp?.Invoke(this, e);
            grid.MouseDown += (s, e) => MouseDown?.Invoke(this, e);
            grid.DoubleClick += (s, e) => DoubleClick?.Invoke(this, e);
            grid.Layout += (s, e) => Layout?.Invoke(this, EventArgs.Empty);
            grid.GotFocus += (s, e) => GotFocus?.Invoke(this, EventArgs.Empty);
        }
    }

    public abstract class ColumnView : BaseView
    {
        private bool m_binding;
        private int m_lastFocused = GridControl_InvalidRowHandle;
        private string m_findText;
        internal const int GridControl_InvalidRowHandle = -2147483648;

        protected ColumnView()
        {
            Columns = new GridColumnCollection(this);
        }

        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
        public GridFormatRuleCollection FormatRules { get; } = new GridFormatRuleCollection();
        public OptionsFind OptionsFind { get; } = new OptionsFind();
        public OptionsBehavior OptionsBehavior { get; } = new OptionsBehavior();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public object DataSource => GridControl?.DataSource;
        public bool IsFindPanelVisible { get; private set; }
        public GridColumn FocusedColumn { get; set; }

        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event SelectionChangedEventHandler SelectionChanged;
        public event EventHandler DataSourceChanged;
        public event EventHandler ColumnFilterChanged;
        public event FilterControlEventHandler FilterEditorCreated;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event DragObjectOverEventHandler DragObjectOver;
        public event ColumnEventHandler ColumnWidthChanged;

        protected DataGridView Grid => GridControl;

        public int RowCount => Grid == null ? 0 : Grid.Rows.Cast<DataGridViewRow>().Count(r => r.Visible);
        public int DataRowCount => Grid?.Rows.Count ?? 0;
        public int SelectedRowsCount => Grid?.SelectedRows.Count ?? 0;

        public int FocusedRowHandle
        {
            get => Grid?.CurrentCell?.RowIndex ?? GridControl_InvalidRowHandle;
            set
            {
                if (Grid == null)
                    return;
                if (value < 0 || value >= Grid.Rows.Count)
                {
                    Grid.CurrentCell = null;
                    return;
                }
                var cell = Grid.Rows[value].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
                if (cell != null)
                    Grid.CurrentCell = cell;
            }
        }

        public object GetRow(int rowHandle) =>
            Grid != null && rowHandle >= 0 && rowHandle < Grid.Rows.Count ? Grid.Rows[rowHandle].DataBoundItem : null;

        public object GetFocusedRow() => GetRow(FocusedRowHandle);

        public int[] GetSelectedRows() =>
            Grid == null ? new int[0] : Grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();

        public void SelectRow(int rowHandle)
        {
            if (Grid != null && rowHandle >= 0 && rowHandle < Grid.Rows.Count)
                Grid.Rows[rowHandle].Selected = true;
        }

        public void UnselectRow(int rowHandle)
        {
            if (Grid != null && rowHandle >= 0 && rowHandle < Grid.Rows.Count)
                Grid.Rows[rowHandle].Selected = false;
        }

        public void SelectAll() => Grid?.SelectAll();
        public void ClearSelection() => Grid?.ClearSelection();
        public void BeginSelection() { }
        public void EndSelection() { }
        /// <summary>Selects the rows from one handle to the other, in either order.</summary>
        public void SelectRange(int startRowHandle, int endRowHandle)
        {
            for (int row = Math.Min(startRowHandle, endRowHandle); row <= Math.Max(startRowHandle, endRowHandle); row++)
                SelectRow(row);
        }
        public void InvertRowSelection(int rowHandle)
        {
            if (Grid != null && rowHandle >= 0 && rowHandle < Grid.Rows.Count)
                Grid.Rows[rowHandle].Selected = !Grid.Rows[rowHandle].Selected;
        }
        public bool IsGroupRow(int rowHandle) => false;
        public bool IsFirstRow => FocusedRowHandle == 0;
        public bool IsLastRow => FocusedRowHandle == DataRowCount - 1;
        public void RefreshDataSource() => Bind();
        public override void RefreshData() => Bind();
        public void PostEditor() => Grid?.EndEdit();
        public void CloseEditor() => Grid?.EndEdit();
        public void BestFitColumns() => Grid?.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
        public void BestFitColumns(bool applyAutoHeight) => BestFitColumns();
        public void ShowFindPanel() => IsFindPanelVisible = true;

        public void HideFindPanel()
        {
            IsFindPanelVisible = false;
            ApplyFindFilter(null);
        }

        /// <summary>Hides the rows none of whose shown cells holds the text.</summary>
        public void ApplyFindFilter(string text)
        {
            m_findText = string.IsNullOrEmpty(text) ? null : text;
            if (Grid == null)
                return;
            Grid.CurrentCell = null;
            foreach (DataGridViewRow row in Grid.Rows)
                row.Visible = m_findText == null || row.Cells.Cast<DataGridViewCell>()
                    .Any(c => c.Visible && Convert.ToString(c.FormattedValue).IndexOf(m_findText, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        /// <summary>The first row from startRowHandle on whose value in the column equals the value.</summary>
        public int LocateByValue(int startRowHandle, GridColumn column, object value)
        {
            for (var i = Math.Max(0, startRowHandle); i < DataRowCount; i++)
                if (Equals(GetRowCellValue(i, column), value))
                    return i;
            return GridControl_InvalidRowHandle;
        }

        public int LocateByValue(string fieldName, object value)
        {
            for (var i = 0; i < DataRowCount; i++)
                if (Equals(GetRowCellValue(i, fieldName), value))
                    return i;
            return GridControl_InvalidRowHandle;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            var record = GetRow(rowHandle);
            if (record == null || column == null)
                return null;
            if (column.UnboundType != UnboundColumnType.Bound || string.IsNullOrEmpty(column.FieldName))
            {
                var e = new CustomColumnDataEventArgs(column, rowHandle, record, null, true);
                CustomUnboundColumnData?.Invoke(this, e);
                return e.Value;
            }
            return ReadField(record, column.FieldName);
        }

        public object GetRowCellValue(int rowHandle, string fieldName) =>
            GetRowCellValue(rowHandle, Columns[fieldName] ?? new GridColumn { FieldName = fieldName });

        public string GetRowCellDisplayText(int rowHandle, GridColumn column) => Convert.ToString(GetRowCellValue(rowHandle, column));
        public string GetRowCellDisplayText(int rowHandle, string fieldName) => Convert.ToString(GetRowCellValue(rowHandle, fieldName));

        public void MoveFirst() => FocusedRowHandle = 0;

        /// <summary>Finds the handle of the row that shows a record.</summary>
        public ViewDataController DataController => new ViewDataController(this);

        public string GetFocusedDisplayText() => Convert.ToString(Grid?.CurrentCell?.FormattedValue);

        public void SetRowCellValue(int rowHandle, string fieldName, object value) =>
            SetRowCellValue(rowHandle, Columns[fieldName] ?? new GridColumn { FieldName = fieldName }, value);

        public void BeginUpdate() => Grid?.SuspendLayout();
        public void EndUpdate() { Grid?.ResumeLayout(); RefreshData(); }
        public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < DataRowCount;
        public bool IsDataRow(int rowHandle) => IsValidRowHandle(rowHandle);
        public int GetVisibleRowHandle(int rowVisibleIndex) => rowVisibleIndex >= 0 && rowVisibleIndex < DataRowCount ? rowVisibleIndex : GridControl_InvalidRowHandle;
        public bool IsRowSelected(int rowHandle) => IsValidRowHandle(rowHandle) && Grid.Rows[rowHandle].Selected;

        /// <summary>Opens the editor of the focused cell.</summary>
        public void ShowEditor() => Grid?.BeginEdit(true);

        /// <summary>Whether the handle is the auto-filter row's.</summary>
        public bool IsFilterRow(int rowHandle) => rowHandle == DevExpress.XtraGrid.GridControl.AutoFilterRowHandle;

        /// <summary>The editor control of the cell being edited, carrying the column's repository item as its Tag
        /// (typed loosely: callers read it as a DevExpress editor, the stand-in's grid edits in its own controls).</summary>
        public dynamic ActiveEditor
        {
            get
            {
                Control editor = Grid?.EditingControl;
                if (editor != null && FocusedColumn?.ColumnEdit != null)
                    editor.Tag = FocusedColumn.ColumnEdit;
                return editor;
            }
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            var record = GetRow(rowHandle);
            var property = record?.GetType().GetProperty(column?.FieldName ?? string.Empty);
            if (property != null && property.CanWrite)
            {
                property.SetValue(record, value);
                Grid.InvalidateRow(rowHandle);
                CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
            }
        }

        public void CopyToClipboard()
        {
            if (Grid == null || Grid.SelectedRows.Count == 0)
                return;
            var lines = GetSelectedRows().Select(i => string.Join("\t", VisibleColumnList().Select(c => Convert.ToString(GetRowCellValue(i, c)))));
            Clipboard.SetText(string.Join(Environment.NewLine, lines));
        }

        public List<GridColumn> VisibleColumns => VisibleColumnList().ToList();

        internal IEnumerable<GridColumn> VisibleColumnList() =>
            Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex);

        internal void RaiseDataSourceChanged() => DataSourceChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>Lays this view's visible columns over the grid and binds it to the data source.</summary>
        internal void Bind()
        {
            var grid = Grid;
            if (grid == null || m_binding || !ReferenceEquals(GridControl.MainView, this))
                return;
            m_binding = true;
            try
            {
                ((DataGridView)grid).DataSource = null;
                grid.Columns.Clear();
                foreach (var column in VisibleColumnList())
                {
                    DataGridViewColumn gridColumn;
                    if (column.ColumnEdit is RepositoryItemCheckEdit)
                        gridColumn = new DataGridViewCheckBoxColumn();
                    else if (column.ColumnEdit is RepositoryItemPictureEdit || column.UnboundType == UnboundColumnType.Object)
                        gridColumn = new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Normal };
                    else
                        gridColumn = new DataGridViewTextBoxColumn();
                    gridColumn.Name = column.Name ?? column.FieldName;
                    gridColumn.HeaderText = column.Caption ?? column.FieldName;
                    gridColumn.Width = Math.Max(column.Width, 5);
                    gridColumn.Tag = column;
                    gridColumn.ReadOnly = !column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly || !OptionsBehaviorEditable();
                    if (column.UnboundType == UnboundColumnType.Bound && !string.IsNullOrEmpty(column.FieldName))
                        gridColumn.DataPropertyName = column.FieldName;
                    grid.Columns.Add(gridColumn);
                }
                ApplyViewOptions(grid);
                var source = GridControl.DataSource;
                if (source is IEnumerable && !(source is IList) && !(source is IListSource) && !(source is IBindingList))
                    source = ((IEnumerable)source).Cast<object>().ToList();
                ((DataGridView)grid).DataSource = source;
                if (m_findText != null)
                    ApplyFindFilter(m_findText);
            }
            finally
            {
                m_binding = false;
            }
        }

        protected virtual bool OptionsBehaviorEditable() => OptionsBehavior.Editable && !OptionsBehavior.ReadOnly;

        protected virtual void ApplyViewOptions(DataGridView grid) { }

        protected override void Attach(GridControl grid)
        {
            base.Attach(grid);
            grid.CellFormatting += (s, e) =>
            {
                if (m_binding || e.RowIndex < 0 || e.ColumnIndex < 0 || !ReferenceEquals(GridControl.MainView, this))
                    return;
                var column = grid.Columns[e.ColumnIndex].Tag as GridColumn;
                if (column == null)
                    return;
                if (column.UnboundType != UnboundColumnType.Bound || string.IsNullOrEmpty(column.FieldName))
                {
                    e.Value = GetRowCellValue(e.RowIndex, column);
                    e.FormattingApplied = !(grid.Columns[e.ColumnIndex] is DataGridViewImageColumn) || e.Value is Image;
                    if (grid.Columns[e.ColumnIndex] is DataGridViewImageColumn && !(e.Value is Image))
                        e.Value = null;
                }
                foreach (var rule in FormatRules)
                {
                    if (rule.Enabled && rule.Column != null && rule.Rule is DevExpress.XtraEditors.FormatConditionRuleValue value
                        && (rule.ApplyToRow || ReferenceEquals(rule.ColumnApplyTo ?? rule.Column, column))
                        && !value.Appearance.BackColor.IsEmpty && value.Matches(GetRowCellValue(e.RowIndex, rule.Column)))
                        e.CellStyle.BackColor = value.Appearance.BackColor;
                }
                if (CustomColumnDisplayText != null && !(grid.Columns[e.ColumnIndex] is DataGridViewImageColumn))
                {
                    var args = new CustomColumnDisplayTextEventArgs(column, e.RowIndex, e.Value, Convert.ToString(e.Value));
                    CustomColumnDisplayText(this, args);
                    e.Value = args.DisplayText;
                    e.FormattingApplied = true;
                }
            };
            grid.CellValueChanged += (s, e) =>
            {
                if (!m_binding && e.RowIndex >= 0 && e.ColumnIndex >= 0 && grid.Columns[e.ColumnIndex].Tag is GridColumn column
                    && column.UnboundType != UnboundColumnType.Bound)
                {
                    var args = new CustomColumnDataEventArgs(column, e.RowIndex, GetRow(e.RowIndex), grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value, false);
                    CustomUnboundColumnData?.Invoke(this, args);
                }
            };
            grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (grid.CurrentCell is DataGridViewCheckBoxCell)
                    grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            grid.CellPainting += (s, e) =>
            {
                if (CustomDrawCell == null || m_binding || e.RowIndex < 0 || e.ColumnIndex < 0)
                    return;
                var args = new RowCellCustomDrawEventArgs(e.Graphics, e.CellBounds, e.RowIndex, grid.Columns[e.ColumnIndex].Tag as GridColumn, e.Value, Convert.ToString(e.FormattedValue));
                var cell = new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo();
                args.Cell = cell;
                CustomDrawCell(this, args);
                e.Handled = args.Handled;
                var image = cell.ViewInfo.ContextImage;
                if (!args.Handled && image != null)
                {
                    e.Paint(e.CellBounds, DataGridViewPaintParts.All);
                    e.Graphics.DrawImage(image, e.CellBounds.X + 2, e.CellBounds.Y + (e.CellBounds.Height - image.Height) / 2);
                    e.Handled = true;
                }
            };
            grid.SelectionChanged += (s, e) =>
            {
                if (m_binding)
                    return;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, FocusedRowHandle));
            };
            grid.CurrentCellChanged += (s, e) =>
            {
                var handle = FocusedRowHandle;
                if (handle == m_lastFocused)
                    return;
                var previous = m_lastFocused;
                m_lastFocused = handle;
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, handle));
            };
            Bind();
        }

        private static object ReadField(object record, string fieldName)
        {
            if (record is System.Data.DataRowView row)
                return row.Row.Table.Columns.Contains(fieldName) ? row[fieldName] : null;
            return record.GetType().GetProperty(fieldName)?.GetValue(record);
        }
    }

    public class OptionsFind
    {
        public bool AlwaysVisible { get; set; }
        public DevExpress.XtraEditors.FindMode FindMode { get; set; }
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowFindButton { get; set; } = true;
        public bool ShowClearButton { get; set; } = true;
        public bool HighlightFindResults { get; set; } = true;
        public int FindDelay { get; set; } = 1000;
        public bool AllowFindPanel { get; set; } = true;
        public GridFindPanelLocation FindPanelLocation { get; set; }
    }

    public class OptionsBehavior
    {
        public bool AutoSelectAllInEditor { get; set; } = true;
        public EditorShowMode EditorShowMode { get; set; }
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public DefaultBoolean AllowFixedGroups { get; set; }
        public bool AutoExpandAllGroups { get; set; }
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public bool AllowPartialRedrawOnScrolling { get; set; } = true;
        public DefaultBoolean AllowPixelScrolling { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
    }

    public class GridViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    using DevExpress.XtraGrid.Views.Base;

    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

    public enum RowVisibleState { Hidden, Visible, Partially }

    public class GridOptionsView : DevExpress.Utils.Controls.BaseOptions
    {
        public bool ShowIndicator { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public DefaultBoolean ShowVerticalLines { get; set; }
        public DefaultBoolean ShowHorizontalLines { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public bool RowAutoHeight { get; set; }
        public bool ColumnAutoWidth { get; set; } = true;
        public DefaultBoolean ShowPreviewRowLines { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowChildrenInGroupPanel { get; set; }
        public bool ShowBands { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public int BestFitMaxRowCount { get; set; } = -1;
        public GridAnimationType AnimationType { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowFooter { get; set; }
        public DefaultBoolean ColumnHeaderAutoHeight { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        /// <summary>Rows get a preview area below their cells, which the view's MeasurePreviewHeight sizes and CustomDrawRowPreview draws.</summary>
        public bool ShowPreview { get; set; }

        public override void Assign(DevExpress.Utils.Controls.BaseOptions options)
        {
            base.Assign(options);
            if (!(options is GridOptionsView source))
                return;
            foreach (var property in typeof(GridOptionsView).GetProperties())
                if (property.CanWrite)
                    property.SetValue(this, property.GetValue(source));
        }
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public bool MultiSelect { get; set; }
        public GridMultiSelectMode MultiSelectMode { get; set; }
        public bool UseIndicatorForSelection { get; set; } = true;
        public int CheckBoxSelectorColumnWidth { get; set; }
        public DefaultBoolean ShowCheckBoxSelectorInColumnHeader { get; set; }
        public DefaultBoolean ShowCheckBoxSelectorInGroupRow { get; set; }
        public bool ResetSelectionClickOutsideCheckboxSelector { get; set; }
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowConditionalFormattingItem { get; set; }
        public bool ShowAutoFilterRowItem { get; set; } = true;
    }

    public class GridOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public DefaultBoolean ShowAllTableValuesInFilterPopup { get; set; }
        public bool AllowFilterIncrementalSearch { get; set; } = true;
    }

    public class GridOptionsClipboard
    {
        public DefaultBoolean AllowHtmlFormat { get; set; }
        public DefaultBoolean AllowTxtFormat { get; set; }
        public DevExpress.Export.ClipboardMode ClipboardMode { get; set; }
    }

    public class GridOptionsCustomization
    {
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
    }

    public enum DetailMode { Default, Classic, Embedded, ExpandedCaptionMultiDetails }

    public class GridOptionsDetail
    {
        public bool SmartDetailExpand { get; set; } = true;
        public DevExpress.Utils.DefaultBoolean ShowEmbeddedDetailIndent { get; set; }
        public bool AllowZoomDetail { get; set; } = true;
        public bool AllowExpandEmptyDetails { get; set; }
        public bool EnableMasterViewMode { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
        public DetailMode DetailMode { get; set; }
        public DetailExpandButtonMode SmartDetailExpandButtonMode { get; set; }
    }

    public class GridOptionsEditForm
    {
        public bool Visible { get; set; }
    }

    public partial class GridView : ColumnView
    {
        private GridOptionsView m_optionsView;

        public GridView() { }
        public GridView(GridControl grid) { GridControl = grid; }

        public GridOptionsView OptionsView => m_optionsView ?? (m_optionsView = CreateOptionsView());
        protected virtual GridOptionsView CreateOptionsView() => new GridOptionsView();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsEditForm OptionsEditForm { get; } = new GridOptionsEditForm();
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public int RowHeight { get; set; } = -1;
        public int LevelIndent { get; set; }
        /// <summary>Kept as set: the stand-in grid shows its rows ungrouped.</summary>
        public int GroupCount { get; set; }
        public event EventHandler EndGrouping;
        public string GroupFormat { get; set; }
        public object Images { get; set; }
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public ScrollVisibility VertScrollVisibility { get; set; }
        public int ViewCaptionHeight { get; set; }
        public int PreviewIndent { get; set; }
        public int GroupRowHeight { get; set; }
        public int FooterPanelHeight { get; set; }
        public int ColumnPanelRowHeight { get; set; }
        public int DetailHeight { get; set; }
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsClipboard OptionsClipboard { get; } = new GridOptionsClipboard();

        public event RowObjectCustomDrawEventHandler CustomDrawRowPreview;
        public event RowHeightEventHandler MeasurePreviewHeight;
        public event CustomDrawEventHandler CustomDrawEmptyForeground;
        public event EventHandler EndSorting;
        public event MouseEventHandler MouseWheel;

        /// <summary>The area the rows take in the grid.</summary>
        public Rectangle ViewRect => Grid?.ClientRectangle ?? Rectangle.Empty;

        /// <summary>The scroll position in pixels, kept as whole rows by the stand-in grid.</summary>
        public int TopRowPixel
        {
            get => Grid == null || Grid.Rows.Count == 0 ? 0 : Grid.Rows.Cast<DataGridViewRow>().Take(Math.Max(0, Grid.FirstDisplayedScrollingRowIndex)).Sum(r => r.Height);
            set
            {
                if (Grid == null || Grid.Rows.Count == 0)
                    return;
                int top = 0, index = 0;
                while (index < Grid.Rows.Count - 1 && top + Grid.Rows[index].Height <= value)
                    top += Grid.Rows[index++].Height;
                Grid.FirstDisplayedScrollingRowIndex = index;
            }
        }

        private int PreviewHeight(int rowHandle)
        {
            if (!OptionsView.ShowPreview || MeasurePreviewHeight == null)
                return 0;
            var args = new RowHeightEventArgs(rowHandle, 0);
            MeasurePreviewHeight(this, args);
            return Math.Max(0, args.RowHeight);
        }

        /// <summary>
        /// Rows with a preview are made taller by the preview's height, their cells keep to the top, and the preview is drawn
        /// by CustomDrawRowPreview in the area below them; an empty grid draws through CustomDrawEmptyForeground.
        /// </summary>
        private void AttachPreview(GridControl grid)
        {
            grid.MouseWheel += (s, e) => MouseWheel?.Invoke(this, e);
            grid.Sorted += (s, e) => EndSorting?.Invoke(this, EventArgs.Empty);
            grid.RowPrePaint += (s, e) =>
            {
                int preview = PreviewHeight(e.RowIndex);
                if (preview <= 0)
                    return;
                var row = grid.Rows[e.RowIndex];
                int height = grid.RowTemplate.Height + preview;
                if (row.Height != height)
                    row.Height = height;
                row.DefaultCellStyle.Padding = new Padding(0, 0, 0, preview);
            };
            grid.RowPostPaint += (s, e) =>
            {
                if (CustomDrawRowPreview == null)
                    return;
                int preview = PreviewHeight(e.RowIndex);
                if (preview <= 0)
                    return;
                var bounds = new Rectangle(e.RowBounds.Left, e.RowBounds.Bottom - preview, e.RowBounds.Width, preview);
                var args = new RowObjectCustomDrawEventArgs(e.Graphics, bounds, e.RowIndex);
                CustomDrawRowPreview(this, args);
            };
            grid.Paint += (s, e) =>
            {
                if (CustomDrawEmptyForeground == null || grid.Rows.Count > 0)
                    return;
                CustomDrawEmptyForeground(this, new CustomDrawEventArgs(e.Graphics, grid.ClientRectangle));
            };
        }

        // The stand-in grid shows no master-detail rows and no groups.
        public bool IsMasterRow(int rowHandle) => false;
        public bool GetMasterRowExpanded(int rowHandle) => false;
        public BaseView GetVisibleDetailView(int rowHandle) => null;
        public BaseView GetDetailView(int rowHandle, int relationIndex) => null;
        public void ExpandGroupRow(int rowHandle) { }
        public void CollapseGroupRow(int rowHandle) { }

        public int TopRowIndex
        {
            get => Grid?.FirstDisplayedScrollingRowIndex ?? 0;
            set
            {
                if (Grid != null && value >= 0 && value < Grid.Rows.Count)
                    Grid.FirstDisplayedScrollingRowIndex = value;
            }
        }

        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowClickEventHandler RowClick;
        public event RowHeightEventHandler CalcRowHeight;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        public event RowGroupRowCellEventHandler CustomDrawGroupRowCell;
        public event RowFilterEventHandler CustomRowFilter;
        public event EventHandler ShownEditor;
        public event EventHandler ShowCustomizationForm;
        private Form m_customizationForm;
        /// <summary>The window listing the hidden columns.</summary>
        public Form CustomizationForm => m_customizationForm ?? (m_customizationForm = new Form { Text = "Customization" });
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event RowCellStyleEventHandler RowCellStyle;
        public event CustomColumnSortEventHandler CustomColumnGroup;
        public event CustomMasterRowEventHandler MasterRowExpanded;
        public event CustomMasterRowEventHandler MasterRowCollapsed;
        public event FilterPopupListBoxEventHandler ShowFilterPopupListBox;

        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }

        public GridHitInfo CalcHitInfo(Point point)
        {
            var info = new GridHitInfo { HitPoint = point, View = this };
            if (Grid == null)
                return info;
            var hit = Grid.HitTest(point.X, point.Y);
            info.RowHandle = hit.RowIndex >= 0 ? hit.RowIndex : ColumnView.GridControl_InvalidRowHandle;
            info.Column = hit.ColumnIndex >= 0 ? Grid.Columns[hit.ColumnIndex].Tag as GridColumn : null;
            info.HitTest = hit.Type == DataGridViewHitTestType.Cell ? GridHitTest.RowCell
                : hit.Type == DataGridViewHitTestType.ColumnHeader ? GridHitTest.Column : GridHitTest.None;
            return info;
        }

        public int CalcRealViewHeight(Rectangle viewRect) =>
            Grid == null ? viewRect.Height : Grid.ColumnHeadersHeight + Grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Sum(r => r.Height) + 2;

        public int CalcColumnBestWidth(GridColumn column)
        {
            var index = Grid?.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == column)?.Index ?? -1;
            return index < 0 ? column.Width : Grid.Columns[index].GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true);
        }

        public GridViewInfo GetViewInfo() => new GridViewInfo(this);

        /// <summary>Whether the row is on screen whole, in part (cut at the bottom edge) or not at all.</summary>
        public RowVisibleState IsRowVisible(int rowHandle)
        {
            if (Grid == null || rowHandle < 0 || rowHandle >= Grid.Rows.Count)
                return RowVisibleState.Hidden;
            Rectangle shown = Grid.GetRowDisplayRectangle(rowHandle, true);
            if (shown.Height == 0)
                return RowVisibleState.Hidden;
            return shown.Height < Grid.Rows[rowHandle].Height ? RowVisibleState.Partially : RowVisibleState.Visible;
        }

        /// <summary>The handles of the rows on screen, top to bottom.</summary>
        internal IEnumerable<int> DisplayedRowHandles()
        {
            if (Grid == null || Grid.Rows.Count == 0)
                yield break;
            int first = Math.Max(0, Grid.FirstDisplayedScrollingRowIndex);
            int count = Grid.DisplayedRowCount(true);
            for (int i = first; i < Grid.Rows.Count && i < first + count; i++)
                yield return i;
        }

        protected override bool OptionsBehaviorEditable() => base.OptionsBehaviorEditable();

        protected override void ApplyViewOptions(DataGridView grid)
        {
            grid.RowHeadersVisible = false;
            grid.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            grid.MultiSelect = OptionsSelection.MultiSelect;
            grid.ReadOnly = !OptionsBehaviorEditable();
            grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            grid.CellBorderStyle = OptionsView.ShowHorizontalLines == DefaultBoolean.False ? DataGridViewCellBorderStyle.None : DataGridViewCellBorderStyle.Single;
            if (RowHeight > 0)
                grid.RowTemplate.Height = RowHeight;
        }

        protected override void Attach(GridControl grid)
        {
            base.Attach(grid);
            AttachPreview(grid);
            grid.CellFormatting += (s, e) =>
            {
                if (RowCellStyle == null || e.RowIndex < 0 || e.ColumnIndex < 0 || !(grid.Columns[e.ColumnIndex].Tag is GridColumn column))
                    return;
                var appearance = new AppearanceObject();
                RowCellStyle(this, new RowCellStyleEventArgs(e.RowIndex, column, e.Value, appearance));
                if (!appearance.BackColor.IsEmpty)
                    e.CellStyle.BackColor = appearance.BackColor;
                if (!appearance.ForeColor.IsEmpty)
                    e.CellStyle.ForeColor = appearance.ForeColor;
            };
            grid.CellMouseClick += (s, e) =>
            {
                if (e.RowIndex >= 0)
                    RowClick?.Invoke(this, new RowClickEventArgs(e, e.RowIndex));
            };
            grid.Click += (s, e) => Click?.Invoke(this, e);
            grid.MouseUp += (s, e) =>
            {
                if (e.Button != MouseButtons.Right || PopupMenuShowing == null)
                    return;
                var hit = CalcHitInfo(e.Location);
                var menu = hit.InColumn ? new DevExpress.XtraGrid.Menu.GridViewColumnMenu(this) : new DevExpress.Utils.Menu.DXPopupMenu();
                var args = new PopupMenuShowingEventArgs(hit, menu, e.Location);
                PopupMenuShowing(this, args);
                if (args.Allow && args.Menu != null && args.Menu.Items.Count > 0)
                    args.Menu.Show(grid, e.Location);
            };
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Stand-in for a view's data controller: the handle of the row that shows a record.</summary>
    public class ViewDataController
    {
        private readonly ColumnView m_view;

        internal ViewDataController(ColumnView view) { m_view = view; }

        public int FindRowByRowValue(object value, int startRowHandle)
        {
            for (int i = System.Math.Max(0, startRowHandle); i < m_view.DataRowCount; i++)
                if (Equals(m_view.GetRow(i), value))
                    return i;
            return -1;
        }
    }
}

namespace DevExpress.Export
{
    public enum ClipboardMode { Default, Formatted, PlainText }
}
