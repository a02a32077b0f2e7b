/*
 * Shows autocomplete hints in a borderless form around a master-detail grid whose rows come from a
 * DataSet of six chained tables, one per nesting level. InitializeHintCollection rebuilds the
 * DataSet and sorts the incoming hints with DisplayHintComparer. It loads the first hundred at
 * once and queues the rest on a background processor. Later collection changes enter through
 * HintsUpdatedHandler, go through the same queue and are marshalled to the grid's thread before
 * the tables are rewritten under m_dataSetLock. Navigation methods move the focused row and record
 * whether the user or the system chose it, which decides whether that row counts as selected.
 * Mouse handlers drag the form, resize columns and resize the window, and a shared wait counter
 * drives the wait cursor while collections and child hints load.
 */
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.UI;
using SelsaRen.Complete.Helpers;

namespace SelsaRen.Complete
{
    #pragma warning disable 693

    /// <summary>
    /// Most members touch grid controls and run on the grid's thread; members reachable from other
    /// threads check InvokeRequired and re-enter through Invoke or BeginInvoke using the private
    /// delegate types at the end of the class.
    /// </summary>
    public class AutoCompleteGridExForm : RibbonForm
    {
        #region Fields
        /// <summary>
        /// Queue of hint-collection updates; each queued task reaches ProcessHintsUpdateHandler,
        /// which re-invokes itself on the grid's thread when it is called from another thread.
        /// </summary>
        private readonly BackgroundProcessorOnDelegate<HintCollectionUpdateEventArgs> m_hintCollectionUpdateProcessor = new BackgroundProcessorOnDelegate<HintCollectionUpdateEventArgs>();
        /// <summary>
        /// Guards m_waitCount, which is incremented by loading callbacks and decremented by
        /// ProcessHints and FinishHintCollectionLoading, possibly on different threads.
        /// </summary>
        private readonly object m_waitObject = new object();
        /// <summary>
        /// Column names shared by the DataTable columns and the grid columns, so the same string
        /// can index a DataRow and grid.Columns.
        /// </summary>
        private const string FIELD_IMAGE = "Image";
        private const string FIELD_CHECK_BOX = "CheckBox";
        private const string FIELD_HINT_TYPE_EX = "Type";
        /// <summary>
        /// Ordinal of the ShowCheckBox value in a data row: the third value in the Rows.Add calls
        /// of AddHintsToDataTable and SetLoadingMode.
        /// </summary>
        private const int FIELD_SHOW_CHECK_BOX_POSITION = 2;
        private const int FIELD_DISPLAY_NAME_INDEX = 2;
        private const int FIELD_DESCRIPTION_INDEX = 3;
        private const int FIELD_HINT_TYPE_INDEX = 4;
        /// <summary>
        /// Ordinal of the display name in a data row, the fourth value in both Rows.Add calls;
        /// SetLoadingMode reads it to recognise the placeholder row.
        /// </summary>
        private const int FIELD_DATA_DISPLAY_NAME_INDEX = 3;
        private const int FIELD_DATA_DESCRIPTION_INDEX = 4;
        private const int FIELD_DATA_HINT_TYPE_INDEX = 5;
        /// <summary>
        /// Text of the placeholder row shown while a collection loads; GridContainsOnlyLoadingRow
        /// and SetLoadingMode find that row by an ordinal comparison against this text.
        /// </summary>
        private const string LOADING_TEXT = "Loading...";
        private const string SSMS2005_VERSION = "2005";
        private const string SSMS2008_VERSION = "2007";
        private const string SSMS2008R2_VERSION = "2009";
        private const string SSMS2012_VERSION = "2011";
        private const string SSMS2014_VERSION = "2014";
        private const string SSMS2016_VERSION = "2015";
        private const string MSVS10_VERSION = "10";
        private const string MSVS08_VERSION = "9";
        /// <summary>
        /// Exclusive lower bound for a dragged column width in GridMouseMove, and part of the
        /// padding added in SetCorrectWidthForShowing.
        /// </summary>
        private const int LEFT_COLUMN_MARGIN = 10;
        /// <summary>
        /// Subtracted from the layout control's width when the description column of an expanded
        /// detail view is sized to fill the rest.
        /// </summary>
        private const int BOTTOM_HINTLIST_MARGIN = 40;
        private const int NAME_COLUMN_MAX_WIDTH = 360;
        /// <summary>
        /// Exclusive upper bound for a column width set by dragging its edge in GridMouseMove.
        /// </summary>
        private const int DESCRIPTION_COLUMN_MAX_WIDTH = 500;
        private const int TYPE_COLUMN_MAX_WIDTH = 130;
        /// <summary>
        /// Row height in pixels assumed by FixHeight and RefreshHintListSize when converting
        /// between row counts and pixel heights.
        /// </summary>
        private const int ROW_HEIGHT = 19;
        /// <summary>
        /// Space reserved for the vertical scroll bar when the remaining width is handed to column
        /// 4.
        /// </summary>
        private const int SCROLLBAR_WIDTH = 18;

        /// <summary>
        /// Source of the current HintCollection and the list options, and the target of check,
        /// uncheck, focus and definition-box requests.
        /// </summary>
        private readonly AutocompleteHelper m_autoCompleteHelper;
        /// <summary>
        /// Drag state: set by mouse down, read by mouse move, reset to None by mouse up.
        /// </summary>
        private MoveMode m_moveMode = MoveMode.None;
        /// <summary>
        /// Mouse position at mouse down; move and column-resize deltas are measured from it.
        /// </summary>
        private Point m_savedMouseLocation;
        /// <summary>
        /// Column whose right edge is being dragged; its new width is m_originalColumnWidth plus
        /// the horizontal mouse delta.
        /// </summary>
        private GridColumn m_resizedColumn;
        private int m_originalColumnWidth;
        /// <summary>
        /// Measured widths of the auto-size columns from the last AddHintsToDataTable, one entry
        /// per element of m_autoSizeColumnIndexes; SetCorrectWidthForShowing uses them to pick a
        /// column to shrink.
        /// </summary>
        private readonly int[] m_columnsMaxSize;
        /// <summary>
        /// Grid column indexes paired by position with the data column ordinals on the next line:
        /// text measured from data column 3 sets the width of grid column 2, and so on.
        /// </summary>
        private readonly int[] m_autoSizeColumnIndexes = new [] {2, 3, 4};
        private readonly int[] m_autoSizeColumnDataIndexes = new [] {3, 4, 5};
        /// <summary>
        /// Number of loads in progress; the wait cursor is shown while it is above zero.
        /// </summary>
        private int m_waitCount;
        /// <summary>
        /// Set while CheckBoxValueChanged writes the old check value back after a refused change,
        /// so grid_CellValueChanged ignores that write.
        /// </summary>
        private bool m_isCheckBoxReverted;
        /// <summary>
        /// Three-state selection origin (not selected, by user, by system) despite the
        /// boolean-sounding name; IsSelectedCurrentRow interprets it.
        /// </summary>
        private RowSelectionType m_isSelectedByUser;
        /// <summary>
        /// Set around programmatic focus and data changes so ProcessSelectionChanged does not treat
        /// the resulting selection event as the user's choice.
        /// </summary>
        private bool m_isSelectedBySystem;
        /// <summary>
        /// Result of the last CheckBoxValueChanged; CheckCheckBox clears it before toggling to
        /// learn whether that change was already handled.
        /// </summary>
        private bool m_isProcessedChangeCheckBoxValue;
        /// <summary>
        /// Lock around DataSet writes and the update queue; InitializeHintCollection replaces the
        /// object, so a thread still holding the previous lock does not exclude work under the new
        /// one.
        /// </summary>
        private object m_dataSetLock = new object();
        private int m_lastWidth;
        private DataSet m_dataSet;
        /// <summary>
        /// Created lazily from the grid control and kept, so AddHintsToDataTable can measure many
        /// strings without creating a Graphics per row.
        /// </summary>
        private Graphics m_graphics;
        /// <summary>
        /// Called when the mouse leaves the main view, to hand focus back to the editor text box.
        /// </summary>
        internal FocusParentTextBox FocusParentHandler{ get; set; }
        private IntPtr m_parentHandle;
        private ShowPopupInformation m_lastShowInformation;
        /// <summary>
        /// Reusable sort buffer; it is reallocated only when too small, so m_currentHintsArrSize,
        /// not its Length, gives the number of valid entries.
        /// </summary>
        private IHint[] m_currentHintsArr;
        private int m_currentHintsArrSize;
        /// <summary>
        /// Id of the collection on display; queued updates carrying another id are discarded in
        /// ProcessHintsUpdateHandler.
        /// </summary>
        private long m_currentHintCollectionId;
        /// <summary>
        /// Height cap taken from the options in Show; FixHeight does not grow the form beyond it.
        /// </summary>
        private int m_maxHeight;
        /// <summary>
        /// Blank editor placed in checkbox cells of rows that show no checkbox, so nothing is drawn
        /// there.
        /// </summary>
        private RepositoryItem emptyEditor;
        /// <summary>
        /// Static, so every instance shares one image collection, filled on the first call to
        /// GetImagesFromResource.
        /// </summary>
        private static ImageCollection m_imgList;
        /// <summary>
        /// Chooses in RefreshHintListSize between scrolling to the last rows and scrolling to the
        /// top.
        /// </summary>
        private bool m_scrollBarEnabled;
        /// <summary>
        /// Columns looked up by field name in the constructor.
        /// </summary>
        private GridColumn m_nameColumn;
        private GridColumn m_descriptionColumn;
        private GridColumn m_typeColumn;
        private GridColumn m_checkBox;
        private GridColumn m_image;
        private GridColumn m_id;
        private GridColumn m_type;
        private GridColumn m_hintObject;
        private GridColumn m_hintPriorityObject;
        /// <summary>
        /// Window-resize state: grid_MouseDown sets resizing and last, grid_MouseUp clears
        /// resizing, and grid_MouseMove resizes by the delta from last.
        /// </summary>
        private bool resizing;
        private Point last = new Point(0, 0);
        private Point ResizeLocation = Point.Empty;

        private IContainer components;
        private GridControl gridControl1;
        /// <summary>
        /// Main view of gridControl1; gridView1 to gridView5 are the level templates for nested
        /// hint rows.
        /// </summary>
        private GridView grid;
        /// <summary>
        /// Started by Show and stopped by Hide and Dispose; its interval is set to 150 ms in
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Timer m_resizeTimer;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem2;
        private GridView gridView1;
        private GridView gridView2;
        private GridView gridView3;
        private GridView gridView4;
        private GridView gridView5;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Builds the hidden, borderless form and wires its events; ownerHandle is the native
        /// window used as owner when the form has no WinForms parent.
        /// </summary>
        internal AutoCompleteGridExForm(AutocompleteHelper autoCompleteHelper, IntPtr ownerHandle)
        {
            TopLevel = false;
            m_parentHandle = ownerHandle;

            InitializeComponent();

            // Forcing handle creation lets InvokeRequired and Invoke work before the form is first
            // shown, because background updates may arrive earlier.
            this.CreateHandle();

            // Registering the blank editor with the grid's repository lets grid_CustomDrawCell
            // assign it to cells.
            emptyEditor = new RepositoryItem();
            gridControl1.RepositoryItems.Add(emptyEditor);

            // The handler must be set before Initialize so the first queued task has a target.
            m_hintCollectionUpdateProcessor.ProcessWorkHandler = ProcessHintsUpdateHandler;
            m_hintCollectionUpdateProcessor.Initialize("Hint list update.");

            this.Visible = false;

            // One measured width per auto-size column, three entries.
            m_columnsMaxSize = new int[m_autoSizeColumnIndexes.Length];
            FormBorderStyle = FormBorderStyle.None;

            // The same mouse handlers go on the form and on the main view so a drag works whether
            // the press lands on the form surface or on the grid; GridMouseDown tells them apart
            // by the sender type.
            this.MouseDown += new MouseEventHandler(GridMouseDown);
            this.MouseMove += new MouseEventHandler(GridMouseMove);
            this.MouseUp += new MouseEventHandler(GridMouseUp);

            grid.MouseDown += new MouseEventHandler(GridMouseDown);
            grid.MouseMove += new MouseEventHandler(GridMouseMove);
            grid.MouseUp += new MouseEventHandler(GridMouseUp);
            grid.MouseLeave += new EventHandler(GridMouseLeave);

            grid.KeyDown += new KeyEventHandler(GridKeyDown);

            grid.SelectionChanged += new SelectionChangedEventHandler(GridSelectionChanged);
            grid.RowCountChanged += new EventHandler(GridRowCountChanged);

            // Row images come from the shared static collection; each row's Image cell holds an
            // index into it.
            grid.Images = GetImagesFromResource();
            m_autoCompleteHelper = autoCompleteHelper;

            TopLevel = true;

            // Columns are found by field name, so these fields depend on the column names defined
            // for the data tables.
            m_nameColumn = grid.Columns["Text1"];
            m_descriptionColumn = grid.Columns["Text2"];
            m_typeColumn = grid.Columns["Text3"];
            m_checkBox = grid.Columns[FIELD_CHECK_BOX];
            m_image = grid.Columns[FIELD_IMAGE];
            m_id = grid.Columns["Id"];
            m_type = grid.Columns[FIELD_HINT_TYPE_EX];
            m_hintObject = grid.Columns["HintObject"];
            m_hintPriorityObject = grid.Columns["HintPriorityObject"];
        }

        /// <summary>
        /// Forwards to RefreshHintListSize, which moves itself to the form's thread if needed.
        /// </summary>
        private void ResizeTimerElapsed(object sender, EventArgs e)
        {
            RefreshHintListSize();
        }

        /// <summary>
        /// Stops the timer first so no tick runs during teardown; the update processor is disposed
        /// whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            m_resizeTimer.Stop();

            if(disposing && (components != null))
            {
                components.Dispose();
            }
            m_hintCollectionUpdateProcessor.Dispose();
            base.Dispose(disposing);
        }
        #endregion Constructors

        #region Events

        public event Action closeCodeForm;
        /// <summary>
        /// Raised by ProcessHintsUpdateHandler when an update changes the main view's data row
        /// count; the argument carries the new count.
        /// </summary>
        public event EventHandler<HintCountChangedEventArgs> HintCountChanged
        {
            add { hintCountChanged += value; }
            remove { hintCountChanged -= value; }
        }

        /// <summary>
        /// Raised by Hide(bool) after the form has been hidden.
        /// </summary>
        public event EventHandler Hided
        {
            add { hided += value; }
            remove { hided -= value; }
        }

        /// <summary>
        /// Event data holding the main view's data row count after an update.
        /// </summary>
        public class HintCountChangedEventArgs : EventArgs
        {
            #region Fields

            private readonly int m_newHintCount;

            #endregion Fields

            #region Constructors

            public HintCountChangedEventArgs(int newHintCount)
            {
                m_newHintCount = newHintCount;
            }

            #endregion Constructors

            #region Properties

            public int NewHintCount
            {
                get { return m_newHintCount; }
            }

            #endregion Properties
        }

        private event EventHandler<HintCountChangedEventArgs> hintCountChanged;
        private event EventHandler hided;
        #endregion Events

        #region Properties

        /// <summary>
        /// Native owner handle from the constructor, replaced by SetParentHandle when a non-zero
        /// handle is passed.
        /// </summary>
        public IntPtr ParentHandle
        {
            get { return m_parentHandle; }
        }

        /// <summary>
        /// Gets bounds of window in parent window.
        /// If parent is null returns bounds in screen.
        /// </summary>
        internal Rectangle InternalBounds
        {
            get
            {
                // When there is no WinForms Parent but a native parent exists, the screen position
                // is converted to parent client coordinates: a form at screen (500, 300) over a
                // parent whose client origin is at (100, 50) yields (400, 250) with the same size.
                IntPtr parent = NativeMethods.GetParent(Handle);
                if(Parent == null && parent != IntPtr.Zero)
                {
                    NativeMethods.POINT point;
                    point.X = Bounds.X;
                    point.Y = Bounds.Y;
                    NativeMethods.ScreenToClientWrapper(parent, ref point);
                    return new Rectangle(point.X, point.Y, Bounds.Width, Bounds.Height);
                }
                return Bounds;
            }
        }

        internal bool IsEmpty
        {
            get
            {
                // Counts visible rows, including the loading placeholder.
                return grid.RowCount == 0;
            }
        }

        internal bool IsSelected
        {
            // True only outside loading mode, with a focused data row that IsSelectedCurrentRow
            // accepts as chosen.
            get { return !IsLoadingMode() && IsSelectedCurrentRow && grid.GetFocusedDataRow() != null; }
        }

        /// <summary>
        /// Unlike IsSelected, ignores who chose the row; any focused data row outside loading mode
        /// counts.
        /// </summary>
        internal bool isFocused => !IsLoadingMode() && grid.GetFocusedDataRow() != null;

        internal bool IsShowCheckBoxes
        {
            // The checkbox column is made visible by ProcessHints when loaded hints have
            // checkboxes, and hidden by FixCheckBoxSize.
            get { return grid.Columns[FIELD_CHECK_BOX].Visible; }
        }

        internal bool IsSelectedByUser
        {
            get { return m_isSelectedByUser == RowSelectionType.SelectedByUser; }
            // Ignored in loading mode; true promotes the state to SelectedByUser, but false does
            // not reset it.
            set
            {
                if (IsLoadingMode())
                {
                    return;
                }
                if (value)
                {
                    m_isSelectedByUser = RowSelectionType.SelectedByUser;
                }
                // Turns the focused-row highlight back on for any selected state, including one
                // set earlier by the system.
                if (m_isSelectedByUser != RowSelectionType.NotSelected)
                {
                    grid.OptionsSelection.EnableAppearanceFocusedRow = true;
                }
            }
        }

        internal bool IsNotSelected
        {
            // True when nothing was chosen or when the focused-row highlight is switched off.
            get { return m_isSelectedByUser == RowSelectionType.NotSelected || !grid.OptionsSelection.EnableAppearanceFocusedRow; }
        }

        public int VisibleRowCount
        {
            get { return grid.RowCount; }
        }

        /// <summary>
        /// Returns whether the row is selected by system. If it is selected by user, the return will be false.
        /// </summary>
        internal bool SelectedBySystem
        {
            get { return m_isSelectedByUser == RowSelectionType.SelectedBySystem; }
            // Ignored in loading mode; false changes nothing.
            set
            {
                if (IsLoadingMode()) return;
                if (value)
                {
                    m_isSelectedByUser = RowSelectionType.SelectedBySystem;
                    grid.OptionsSelection.EnableAppearanceFocusedRow = true;
                }
            }
        }

        internal bool IsSelectedRowContainsCheckBox
        {
            // Requires a focused data row when the checkbox column is visible, because the row is
            // indexed without a null check.
            get
            {
                var dataRow = grid.GetFocusedDataRow();
                bool isRowContainsCheckBox = (IsShowCheckBoxes && (bool) dataRow[FIELD_SHOW_CHECK_BOX_POSITION]);
                return isRowContainsCheckBox;
            }
        }

        private bool IsSelectedCurrentRow
        {
            // A user selection always counts; a system selection counts only for a non-empty, not
            // all-digit partial name with a single row or a focused name containing it, ignoring
            // case: partial "ord" with focused "Orders" counts, partial "42" does not.
            get
            {
                int rowCount = grid.GetFocusedDataRow() == null || grid.GetFocusedDataRow() == null ? grid.RowCount : grid.DataRowCount;
                var partialName = m_autoCompleteHelper != null && m_autoCompleteHelper.HintCollection != null ? m_autoCompleteHelper.HintCollection.PartialName : null;
                var containPartialName = partialName != null && rowCount > 0 && GetHintByRow(grid.GetFocusedDataRow()).DisplayName.IndexOf(partialName, StringComparison.OrdinalIgnoreCase) > -1;
                var selectedBySystem = !string.IsNullOrEmpty(partialName) && !PartialNameContainsOnlyDigits && (rowCount == 1 || containPartialName);

                return m_isSelectedByUser == RowSelectionType.SelectedByUser ||
                       (m_isSelectedByUser == RowSelectionType.SelectedBySystem && selectedBySystem);
            }
        }

        internal IHint CurrentHint
        {
            get
            {
                // Reads the focused view, so inside an expanded detail it returns the hint of the
                // focused child row.
                DataRow row = ((GridView)gridControl1.FocusedView).GetFocusedDataRow();
                if (row == null) return null;
                return GetHintByRow(row);
            }
        }

        private bool PartialNameContainsOnlyDigits
        {
            // True only for a non-empty partial name made of ASCII digits: "42" gives true, "4a"
            // and "" give false.
            get
            {
                string partialName = m_autoCompleteHelper != null ? m_autoCompleteHelper.HintCollection.PartialName : null;
                if (string.IsNullOrEmpty(partialName)) return false;

                foreach (var c in partialName)
                {
                    if (c < '0' || c > '9') return false;
                }

                return true;
            }
        }

        private DataRow CurrentRow
        {
            // Main view only; returns null when the focused handle is negative or past the last
            // row.
            get
            {
                int focusedRowHandle = grid.FocusedRowHandle;
                if (focusedRowHandle < 0 || focusedRowHandle >= grid.RowCount) return null;
                return grid.GetDataRow(focusedRowHandle);
            }
        }

        private Graphics Graphics
        {
            // Cached after the first call and reused for all text measurements.
            get
            {
                if (m_graphics == null)
                {
                    m_graphics = grid.GridControl.CreateGraphics();
                }
                return m_graphics;
            }
        }

        internal bool IsCurrentRowExpanded
        {
            // Expansion state of the focused row in the focused view, which may be a detail view.
            get
            {
                var grid = gridControl1.FocusedView as GridView;
                int row = grid.FocusedRowHandle;
                return grid.GetMasterRowExpanded(row);
            }
        }

        private bool GridContainsOnlyLoadingRow
        {
            get
            {
                // True only when exactly one row exists and its DisplayName is the placeholder
                // text.
                if (grid.RowCount != 1) return false;

                return String.Equals(grid.GetDataRow(0)["DisplayName"].ToString(), LOADING_TEXT, StringComparison.Ordinal);
            }
        }

        private Point LocationByParentWindow
        {
            // Native window position in parent client coordinates, or Location when there is no
            // native parent; GridMouseMove adds the mouse delta to it when dragging the form.
            get
            {
                IntPtr parent = NativeMethods.GetParent(Handle);
                if(Parent == null && parent != IntPtr.Zero)
                {
                    NativeMethods.RECT rect;
                    NativeMethods.GetWindowRectWrapper(new HandleRef(this, Handle), out rect);
                    NativeMethods.POINT point = new NativeMethods.POINT {X = rect.Left, Y = rect.Top};
                    NativeMethods.ScreenToClientWrapper(parent, ref point);
                    return new Point(point.X, point.Y);
                }
                return Location;
            }
        }
        #endregion Properties

        #region Methods

        internal void
        DisposedHintCollection(HintCollection hintCollection)
        {
        }

        /// <summary>
        /// Replaces the shown data with a new collection: reset view tags, rebuild the DataSet,
        /// bind it, load the first chunk, queue the rest, then sync loading state, focus and
        /// selection.
        /// </summary>
        internal void
        InitializeHintCollection(IList<IHint> inHints, HintCollection hintCollection)
        {
            // Clears Tag on the main view and on every level template.
            var gridTables = new Stack<GridView>();
            gridTables.Push(grid);

            foreach (GridLevelNode node in gridControl1.LevelTree.Nodes)
            {
                gridTables.Push(node.LevelTemplate as GridView);
            }

            while (gridTables.Count > 0)
            {
                var grid = gridTables.Pop();
                if (grid != null)
                {
                    grid.Tag = null;
                }
            }

            // A new lock object lets this rebuild proceed without waiting on any thread still
            // holding the previous one; the processor is stopped before the DataSet is replaced,
            // because queued tasks write into m_dataSet.
            m_dataSetLock = new object();
            lock (m_dataSetLock)
            {
                m_hintCollectionUpdateProcessor.Stop(0);

                m_dataSet = InitializeDataSet();
                // With constraints off, child-level rows can be merged even when their parent rows
                // are missing from the parent table.
                m_dataSet.EnforceConstraints = false;
            }

            // Later updates are matched against this id, so tasks queued for an earlier collection
            // are dropped.
            m_currentHintCollectionId = hintCollection.Id;

            // Rebinding moves the focus; the flag keeps that move from counting as a user
            // selection.
            m_isSelectedBySystem = true;
            gridControl1.DataSource = m_dataSet.Tables["Level1"];
            m_isSelectedBySystem = false;

            // Sorted chunks: at most 100 hints in the first, the remainder in a second.
            var splittedResult = SplitByCount(hintCollection, inHints);

            lock (m_dataSetLock)
            {
                if (splittedResult.Count > 0)
                {
                    ProcessHints(splittedResult[0], hintCollection, grid);
                }
                // The processor is initialized again after the Stop above, so the remaining chunk
                // is handled later through ProcessHintsUpdateHandler.
                m_hintCollectionUpdateProcessor.Initialize("Hint list update.");
                for (int i = 1; i < splittedResult.Count; i++)
                {
                    m_hintCollectionUpdateProcessor.AddTask(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Added,
                        splittedResult[i], hintCollection));
                }
            }

            // An unfinished collection shows the loading placeholder; a finished one just enables
            // the grid.
            if (!hintCollection.HintsFullyLoaded)
            {
                SetLoadingMode(true);
            }
            else
            {
                gridControl1.Enabled = true;
            }

            // After subscribing, one handler is called by hand so the wait counter matches the
            // current state; because the grid was enabled above, the finish call here does not
            // hide the form.
            hintCollection.StartLoadingEvent += StartHintCollectionLoading;
            hintCollection.FinishLoadingEvent += FinishHintCollectionLoading;

            if (!hintCollection.HintsFullyLoaded)
            {
                StartHintCollectionLoading(hintCollection, null);
            }
            else
            {
                FinishHintCollectionLoading(hintCollection, null);
            }

            // Focus is reset only when the form is visible.
            if (Visible)
            {
                MoveFirst();
            }

            // A typed partial name makes the first row a system selection.
            if (!string.IsNullOrEmpty(hintCollection.PartialName))
            {
                SelectedBySystem = true;
            }
        }

        /// <summary>
        /// Copies the hints into the reusable buffer, sorts them with DisplayHintComparer and cuts
        /// them into ArraySegments: 250 hints give segments of 100 and 150; 40 give one segment of
        /// 40; none give one empty segment.
        /// </summary>
        private List<IList<IHint>> SplitByCount(HintCollection hintCollection, IList<IHint> inHints)
        {
            if (m_currentHintsArr == null || m_currentHintsArr.Length < inHints.Count)
            {
                m_currentHintsArr = new IHint[inHints.Count];
            }

            m_currentHintsArrSize = inHints.Count;
            // The segments are views into m_currentHintsArr, so a later call overwrites hints that
            // queued segments still refer to.
            inHints.CopyTo(m_currentHintsArr, 0);

            var comparer = new DisplayHintComparer(hintCollection);
            Array.Sort(m_currentHintsArr, 0, m_currentHintsArrSize, comparer);

            var result = new List<IList<IHint>>();
            if (m_currentHintsArrSize > 100)
            {
                result.Add(new ArraySegment<IHint>(m_currentHintsArr, 0, 100));
                result.Add(new ArraySegment<IHint>(m_currentHintsArr, 100, m_currentHintsArrSize - 100));
            }
            else
            {
                result.Add(new ArraySegment<IHint>(m_currentHintsArr, 0, m_currentHintsArrSize));
            }

            return result;
        }

        /// <summary>
        /// A zero handle is ignored and the previous owner handle stays in place.
        /// </summary>
        internal void SetParentHandle(IntPtr handle)
        {
            if(handle != IntPtr.Zero)
            {
                NativeMethods.GetWindowLong(Handle, NativeMethods.GWL_STYLE);
                m_parentHandle = handle;
            }
        }

        /// <summary>
        /// Positions and sizes the form from the popup info and options, arranges the columns,
        /// shows the form over its owner, then fixes height and starts the timer.
        /// </summary>
        internal void Show(ShowPopupInformation showInformation)
        {
            Location = showInformation.Location;

            m_lastShowInformation = showInformation;

            m_isSelectedBySystem = false;
            // Width and height limit come from the stored options, which ResizeEndEx updates after
            // the user resizes.
            Width = m_autoCompleteHelper.AutoCompleteCore.Options.HintListWidth;
            m_lastWidth = Width;
            m_maxHeight = m_autoCompleteHelper.AutoCompleteCore.Options.HintListHeight;

            // Hides every column except the five named ones.
            foreach (GridColumn column in grid.Columns)
            {
                if (column.Name != "colImage" && column.Name != "colDisplayName"
                    && column.Name != "colCheckBox" && column.Name != "colType"
                    && column.Name != "colDescription")
                {
                    column.Visible = false;
                }
            }

            // Visible order by index: 1, 0, 3, 6, 4.
            grid.Columns[1].Visible = true;
            grid.Columns[1].VisibleIndex = 0;
            grid.Columns[0].VisibleIndex = 1;
            grid.Columns[3].VisibleIndex = 2;
            grid.Columns[6].VisibleIndex = 3;
            grid.Columns[4].VisibleIndex = 4;

            // The name column's limit grows by half of the width above 350: width 450 gives 148 +
            // 50 = 198, width 300 gives 148 - 25 = 123, always at least the 122 minimum.
            grid.Columns[3].MaxWidth = 148 + (Width - 350)/2;
            grid.Columns[3].MinWidth = 122;
            grid.BestFitColumns();

            FixWidth();
            grid.OptionsDetail.DetailMode = DetailMode.Embedded;
            grid.OptionsDetail.ShowEmbeddedDetailIndent = DefaultBoolean.False;
            grid.VertScrollVisibility = ScrollVisibility.Auto;
            grid.HorzScrollVisibility = ScrollVisibility.Never;

            MoveFirst();

            // With a WinForms parent the form is shown normally; otherwise the native owner is
            // wrapped in a NativeWindow to serve as owner and released right after, so the wrapper
            // stops tracking that handle.
            if (ParentForm != null)
            {
                Show();
            }
            else
            {
                var window = new NativeWindow();
                window.AssignHandle(m_parentHandle);
                TopLevel = true;
                this.Show(window);
                window.ReleaseHandle();
            }

            this.Refresh();

            m_autoCompleteHelper.DisplayDefinitionsBoxAfterDelay();
            // Height is fixed after showing, when the row count of the bound data is known.
            FixHeight();

            m_resizeTimer.Start();
        }

        /// <summary>
        /// Sizes the checkbox column, best-fits column 3, lowers its MaxWidth to the fitted width
        /// if the fit is narrower, then gives column 4 the rest.
        /// </summary>
        private void FixWidth()
        {
            FixCheckBoxSize(grid);
            grid.Columns[3].BestFit();

            if (grid.Columns[3].MaxWidth>grid.Columns[3].Width)
            {
                grid.Columns[3].MaxWidth = grid.Columns[3].Width;
            }

            FixColumnFourWidth();
        }

        /// <summary>
        /// Column 4 takes what is left: width 500 with columns 0, 1, 3 and 6 at 20, 20, 150 and 100
        /// gives 500 - 290 - 18 - 2 = 190; with the checkbox column hidden, column 1 is left out of
        /// the sum.
        /// </summary>
        private void FixColumnFourWidth()
        {
            if (grid.Columns[FIELD_CHECK_BOX].Visible)
            {
                grid.Columns[4].Width = Width - grid.Columns[0].Width - grid.Columns[1].Width - grid.Columns[3].Width -
                    grid.Columns[6].Width - SCROLLBAR_WIDTH - 2;
            }
            else
            {
                grid.Columns[4].Width = Width - grid.Columns[0].Width - grid.Columns[3].Width - grid.Columns[6].Width - SCROLLBAR_WIDTH - 2 ;
            }
        }

        /// <summary>
        /// Fits the form to the visible columns plus 60 px, and to about one font-size-plus-14 row
        /// per row plus 50, capped at 300: 5 rows in 8.25 pt give 5 × 22 + 50 = 160.
        /// </summary>
        internal void SetCorrectSize()
        {
            int width = 0;
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                var column = grid.Columns[i];
                if (column.Visible)
                {
                    width += column.Width;
                }
            }
            int height = grid.RowCount * ((int)grid.GridControl.Font.Size + 14) + 50;

            if (height > 300)
            {
                height = 300;
            }
            Size = new Size(width + 60, height);
        }

        /// <summary>
        /// Fits the form into maxWidth, shrinking the auto-size columns when their natural width
        /// does not fit.
        /// </summary>
        internal void SetCorrectWidthForShowing(int maxWidth)
        {
            int width = 0;
            int maxAutoSizeWidth = 0;
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                var column = grid.Columns[i];
                if (column.Visible)
                {
                    width += column.Width;
                    if (Array.IndexOf(m_autoSizeColumnIndexes, i) >= 0)
                    {
                        maxAutoSizeWidth += column.Width;
                    }
                }
            }
            // Natural width is the visible columns plus 18 + 10 + 32 = 60 px of padding.
            width += SCROLLBAR_WIDTH + LEFT_COLUMN_MARGIN + 32;

            if (maxWidth >= width)
            {
                Size = new Size(width, Height);
                return;
            }

            Size = new Size(maxWidth, Height);

            // Example: auto-size columns at 100, 300 and 80 plus 40 px of other columns give 580;
            // with maxWidth 500 the cut is 80.
            int cutWidth = width - maxWidth;
            int indexForResize = -1;
            int minWidth = int.MaxValue;
            int maxAutoSizeColumnWidth = 0;
            // Tracks the smallest measured width and the last column measured at no less than half
            // of the visible auto-size total; with 100, 300 and 80 the minimum is 80 and column 1
            // (300 ≥ 240) is chosen.
            for (int i = 0; i < m_columnsMaxSize.Length; i++)
            {
                if (minWidth >= m_columnsMaxSize[i])
                {
                    minWidth = m_columnsMaxSize[i];
                }
                if (m_columnsMaxSize[i] >= maxAutoSizeWidth/2)
                {
                    indexForResize = i;
                    maxAutoSizeColumnWidth = m_columnsMaxSize[i];
                }
            }
            // If that column can lose the whole cut and stay at or above the smallest measured
            // width (300 - 80 = 220 ≥ 80), only it shrinks; otherwise all visible auto-size
            // columns scale by (total - cut) / total.
            if (indexForResize >= 0 && maxAutoSizeColumnWidth - cutWidth >= minWidth)
            {
                var column = grid.Columns[m_autoSizeColumnIndexes[indexForResize]];
                if(column.Visible)
                {
                    column.Width -= cutWidth;
                }
            }
            else
            {
                double coeff = (1.0*(maxAutoSizeWidth - cutWidth))/maxAutoSizeWidth;
                for (int i = 0; i < m_autoSizeColumnIndexes.Length; i++)
                {
                    var column = grid.Columns[m_autoSizeColumnIndexes[i]];
                    if (column.Visible)
                    {
                        column.Width = (int) (column.Width*coeff);
                    }
                }
            }
        }

        /// <summary>
        /// Moves focus up in the focused view; if the current row does not yet count as selected,
        /// the first press only marks it as chosen by the user.
        /// </summary>
        internal void SelectPreviousRecord()
        {
            var grid = gridControl1.FocusedView as GridView;
            if (IsLoadingMode() || grid.RowCount <= 0)
            {
                return;
            }

            if (IsSelectedCurrentRow)
            {
                if (grid.FocusedRowHandle > 0)
                {
                    // Landing on an expanded row moves focus into its detail view at the last
                    // child, so moving up walks through children in reverse.
                    grid.FocusedRowHandle--;
                    if (grid.GetMasterRowExpanded(grid.FocusedRowHandle))
                    {
                        var dv = grid.GetDetailView(grid.FocusedRowHandle, 0) as GridView;
                        dv.Focus();
                        dv.MoveLast();
                    }
                }
                else
                {
                    // At the top of a detail view focus returns to the parent view; at the top of
                    // the main view it wraps to the last row.
                    if (grid.IsDetailView)
                    {
                        ((GridView) grid.ParentView).Focus();
                    }
                    else
                    {
                        grid.FocusedRowHandle = grid.RowCount-1;
                    }
                }
            }
            else
            {
                IsSelectedByUser = true;
            }
            m_autoCompleteHelper.DisplayDefinitionsBoxAfterDelay();
        }

        /// <summary>
        /// Mirror of SelectPreviousRecord: at the end of a detail view focus returns to the parent,
        /// at the end of the main view it wraps to row 0, and an expanded row first sends focus
        /// into its detail view.
        /// </summary>
        internal void SelectNextRecord()
        {
            var grid = gridControl1.FocusedView as GridView;
            if (IsLoadingMode() || grid.RowCount <= 0)
            {
                return;
            }
            if (IsSelectedCurrentRow)
            {
                if (grid.FocusedRowHandle == grid.RowCount - 1)
                {
                    if (grid.IsDetailView)
                    {
                        ((GridView)grid.ParentView).Focus();
                    }
                    else
                    {
                        grid.FocusedRowHandle = 0;
                    }
                }
                else
                {
                    if (grid.GetMasterRowExpanded(grid.FocusedRowHandle))
                    {
                        var dv = grid.GetDetailView(grid.FocusedRowHandle, 0) as GridView;
                        dv.Focus();
                        dv.MoveFirst();
                    }
                    grid.FocusedRowHandle++;
                }
            }
            else
            {
                grid.FocusedRowHandle = grid.FocusedRowHandle;
                // The first press on a row that does not yet count as selected only marks it as
                // chosen by the user.
                IsSelectedByUser = true;
                m_isSelectedBySystem = false;
            }
            m_autoCompleteHelper.DisplayDefinitionsBoxAfterDelay();
        }

        internal void SelectPreviousPage()
        {
            SelectPage(-1);
        }

        internal void SelectNextPage()
        {
            SelectPage(1);
        }

        // Moves the focus by the number of rows that fit the list, stopping at the first or last row.
        private void SelectPage(int direction)
        {
            var grid = gridControl1.FocusedView as GridView;
            if (IsLoadingMode() || grid.RowCount <= 0)
            {
                return;
            }

            // A page is the number of whole rows in the client area: height 190 with 19 px rows
            // gives 10, so from row 5 a page down focuses row 15, clamped to the last row; unlike
            // single steps there is no wrap.
            int rowHeight = grid.RowHeight > 0 ? grid.RowHeight : gridControl1.Font.Height + 4;
            int pageSize = Math.Max(1, gridControl1.ClientSize.Height / rowHeight);
            grid.FocusedRowHandle = Math.Max(0, Math.Min(grid.RowCount - 1, grid.FocusedRowHandle + direction * pageSize));
            IsSelectedByUser = true;
            m_autoCompleteHelper.DisplayDefinitionsBoxAfterDelay();
        }

        /// <summary>
        /// Moves to the next row only when the current and next rows both show checkboxes and
        /// GetParentRow("") returns the same parent for both, keeping the step within one checkbox
        /// group.
        /// </summary>
        internal void SelectNextColumn()
        {
            var grid = this.grid;
            if (IsLoadingMode() || this.grid.RowCount <= 0)
            {
                return;
            }

            if(IsSelectedCurrentRow)
            {
                DataRow dataRow = grid.GetFocusedDataRow();
                DataRow dataRowNext = null;
                if (grid.FocusedRowHandle != this.grid.RowCount - 1)
                {
                    dataRowNext = grid.GetDataRow(grid.FocusedRowHandle + 1);
                }
                
                if (dataRow != null && dataRowNext != null)
                {
                    if ((bool) dataRow[FIELD_SHOW_CHECK_BOX_POSITION] && (bool) dataRowNext[FIELD_SHOW_CHECK_BOX_POSITION])
                    {
                        var parentRow1 = dataRow.GetParentRow("");
                        var parentRow2 = dataRowNext.GetParentRow("");

                        if (parentRow1 == parentRow2)
                        {
                            grid.FocusedRowHandle++;
                        }
                    }
                }
            }

            m_autoCompleteHelper.DisplayDefinitionsBoxAfterDelay();
        }

        internal void ScrollHintList(int scrollDelta)
        {
        }

        /// <summary>
        /// Focuses the first main-view row whose Type cell holds a DisplayHintType with one of the
        /// given hint types; returns false while loading, on an empty list or when nothing matches.
        /// </summary>
        internal bool SelectSomeGroup(HintType[] selectedHintTypes)
        {
            var grid = this.grid;
            if(IsLoadingMode() || this.grid.RowCount <= 0)
            {
                return false;
            }

            for (int i = 0; i < grid.DataRowCount; i++)
            {
                DataRow dataRow = grid.GetDataRow(i);
                if(dataRow != null)
                {
                    var displayHintType = dataRow[FIELD_HINT_TYPE_EX] as DisplayHintType;
                    if(displayHintType != null
                       && Array.IndexOf(selectedHintTypes, displayHintType.HintType) >= 0)
                    {
                        grid.FocusedRowHandle = i;
                        m_autoCompleteHelper.DisplayDefinitionsBoxAfterDelay();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Toggles the focused row's checkbox and returns whether the change was accepted; false
        /// when checkboxes are hidden, no row is focused or the row shows none.
        /// </summary>
        internal bool CheckCheckBox(bool onlyCheck)
        {
            if (IsShowCheckBoxes)
            {
                DataRow currentRow = grid.GetFocusedDataRow();
                if (currentRow == null || !(bool)currentRow[FIELD_SHOW_CHECK_BOX_POSITION])
                {
                    return false;
                }
                bool value = (bool) currentRow[FIELD_CHECK_BOX];
                m_isProcessedChangeCheckBoxValue = false;
                // With onlyCheck, an already checked box counts as success and is left alone.
                if(onlyCheck && value)
                {
                    return true;
                }
                currentRow[FIELD_CHECK_BOX] = !value;
                // If CheckBoxValueChanged already ran and succeeded during the write, the flag is
                // set; otherwise it runs here and its result is returned.
                if (m_isProcessedChangeCheckBoxValue)
                {
                    return true;
                }
                return CheckBoxValueChanged();
            }
            return false;
        }

        /// <summary>
        /// Expands or collapses the focused row of the focused view only when its hint has
        /// children; requires a focused row that carries a hint.
        /// </summary>
        internal bool SetCurrentRowExpanded(bool value)
        {
            var grid = ((GridView)gridControl1.FocusedView);
            if(GetHintByRow(grid.GetFocusedDataRow()).HasChilds)
            {
                grid.SetMasterRowExpanded(grid.FocusedRowHandle, value);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Any thread may call this; the update is only queued under the lock, and the table work
        /// happens later in ProcessHintsUpdateHandler.
        /// </summary>
        internal void HintsUpdatedHandler(object sender, HintCollectionUpdateEventArgs e)
        {
            lock (m_dataSetLock)
            {
                m_hintCollectionUpdateProcessor.AddTask(e);
            }
        }

        /// <summary>
        /// Applies one queued update on the grid's thread, keeping the focused hint's expansion and
        /// reporting row-count changes.
        /// </summary>
        private void ProcessHintsUpdateHandler(HintCollectionUpdateEventArgs e)
        {
            if (grid.GridControl.InvokeRequired)
            {
                try
                {
                    // Invoke blocks the processor thread until the grid's thread finishes the
                    // update; exceptions from it are logged rather than passed on.
                    grid.GridControl.Invoke(new ProcessHintsUpdate(ProcessHintsUpdateHandler), e);
                }
                catch (Exception exception)
                {
                    CompleteLogger.Instance.Exception(exception);
                }
                return;
            }

            // Updates for a collection other than the one displayed are dropped, but their hint
            // list is still returned to the provider when requested.
            if (e.HintCollectionId != m_currentHintCollectionId)
            {
                if (e.FreeListAfterProcess)
                {
                    m_autoCompleteHelper.AutoCompleteCore.HintListProvider.FreeList(e.Hints as List<IHint>);
                }
                return;
            }

            try
            {
                // Count, expansion and focused hint are captured first so they can be compared and
                // restored after the tables are rewritten.
                int initialCount = grid.DataRowCount;

                bool isExpanded = IsCurrentRowExpanded;
                IHint currentHint = GetHintByRow(CurrentRow);

                IHint newHint;

                lock(m_dataSetLock)
                {
                    switch (e.UpdateType)
                    {
                        // Added and Deleted both rebuild the top-level table from the whole
                        // current collection, not from e.Hints, then reset focus unless the user
                        // picked a row.
                        case HintCollectionUpdateType.Added:
                        {
                            SetLoadingMode(false);

                            AddHints(grid);

                            MoveFirstIfNeed();
                            break;
                        }

                        case HintCollectionUpdateType.Deleted:
                        {
                            DeleteHints();

                            MoveFirstIfNeed();
                            break;
                        }

                        // Filtered-child updates replace the children of the parent of e.Hints[0],
                        // so the list must not be empty, and expand that parent for FilteredChilds
                        // or collapse it for ResetFilteredChilds.
                        case HintCollectionUpdateType.FilteredChilds:
                        case HintCollectionUpdateType.ResetFilteredChilds:
                        {
                            ProcessFilteredChildHints(e.Hints);

                            var expandAction = e.UpdateType == HintCollectionUpdateType.FilteredChilds;
                            var parentHintId = e.Hints[0].Parent.Id;

                            SetRowExpanded(parentHintId, expandAction);

                            // If the changed parent is the focused hint, the requested state
                            // replaces the one captured before the update.
                            if ((currentHint != null) && (parentHintId == currentHint.Id))
                            {
                                isExpanded = expandAction;
                            }

                            MoveFirstIfNeed();
                            break;
                        }
                    }
                }

                newHint = GetHintByRow(CurrentRow);
                // Expansion is restored only when the same hint is still focused after the
                // rewrite.
                if ((currentHint != null) && (newHint != null) && (newHint.Id == currentHint.Id))
                {
                    SetCurrentRowExpanded(isExpanded);
                }

                int newCount = grid.DataRowCount;
                if (initialCount != newCount && hintCountChanged != null)
                {
                    hintCountChanged(this, new HintCountChangedEventArgs(newCount));
                }

                if (e.FreeListAfterProcess)
                {
                    m_autoCompleteHelper.AutoCompleteCore.HintListProvider.FreeList(e.Hints as List<IHint>);
                }
            }
            catch
            {
                throw ;
            }
        }

        /// <summary>
        /// Looks up the hint's row in the main view; returns without change when the hint is not
        /// there.
        /// </summary>
        private void SetRowExpanded(int hintId, bool needExpand)
        {
            int row = GetRowHandleByHintId(hintId);
            if(row == Int32.MinValue)
            {
                return;
            }
            var grid = gridControl1.FocusedView as GridView;
            int currentRow = grid.FocusedRowHandle;
            grid.SetMasterRowExpanded(currentRow, !grid.GetMasterRowExpanded(currentRow));
            // The target row is only touched when its state differs from the requested one.
            if(grid.GetMasterRowExpanded(row) != needExpand)
            {
                grid.SetMasterRowExpanded(row, needExpand);
            }
        }

        /// <summary>
        /// Linear scan of the main view's data rows; Int32.MinValue signals no match, and callers
        /// test for it.
        /// </summary>
        private int GetRowHandleByHintId(int hintId)
        {
            for (int i = 0; i < grid.DataRowCount; i++)
            {
                var hint = GetHintByRow(grid.GetDataRow(i));
                if((hint != null) && (hint.Id == hintId))
                {
                    return i;
                }
            }
            return Int32.MinValue;
        }

        /// <summary>
        /// Rebuilds Level1 from every hint in the current collection, sorted for display, so each
        /// Added task reloads the full top level.
        /// </summary>
        private void AddHints(GridView gridExTable)
        {
            if (m_autoCompleteHelper.HintCollection != null)
            {
                var hints = m_autoCompleteHelper.HintCollection.GetHints().ToArray();
                var comparer = new DisplayHintComparer(m_autoCompleteHelper.HintCollection);
                Array.Sort(hints, 0, hints.Length, comparer);
                m_dataSet.Tables["Level1"].Clear();
                AddHintsToDataTable(grid, hints, m_autoCompleteHelper.HintCollection, true);
            }
        }

        private void DeleteHints()
        {
            DataTable dataTable = m_dataSet.Tables["Level1"];
            DeleteHintFromDataTable(dataTable);
        }

        /// <summary>
        /// All given hints are treated as children of the parent of the first hint.
        /// </summary>
        private void ProcessFilteredChildHints(IList<IHint> hints)
        {
            //Filter child hints
            DeleteChildHints(hints[0].Parent.Id);
            AddChildHints(hints);
        }

        /// <summary>
        /// When the parent is not in the main view, null makes ProcessHints fall back to the main
        /// view, which adds rows only while that view is empty.
        /// </summary>
        private void AddChildHints(IEnumerable<IHint> hints)
        {
            if (grid != null)
            {
                int parentRow = GetRowHandleByHintId(hints.First().Parent.Id);
                ProcessHints(hints, m_autoCompleteHelper.HintCollection, parentRow == Int32.MinValue ? null : grid.GetDetailView(parentRow, 0) as GridView);
            }
        }

        /// <summary>
        /// Removes the Level2 rows of one parent by editing a copy and loading the copy back.
        /// </summary>
        private void DeleteChildHints(int parentId)
        {

            DataTable dataTable = m_dataSet.Tables["Level2"];
            DataTable clone = dataTable.Copy();

            int i = 0;
            // The index advances only past kept rows: Delete on a row in the Added state removes
            // it from Rows at once, so the next row slides into position i.
            while (i < clone.Rows.Count)
            {
                DataRow row = clone.Rows[i];
                if ((int) row["ParentId"] == parentId)
                {
                    row.Delete();
                }
                else
                {
                    i++;
                }
            }

            // BeginLoadData suspends notifications and constraint checks while the table is
            // cleared and refilled from the copy.
            dataTable.BeginLoadData();
            m_isSelectedBySystem = true;
            dataTable.Clear();
            m_isSelectedBySystem = true;
            dataTable.Merge(clone);
            m_isSelectedBySystem = false;
            dataTable.EndLoadData();
        }

        /// <summary>
        /// Ignores the old rows and refills the table from the whole current collection in display
        /// order.
        /// </summary>
        private void DeleteHintFromDataTable(DataTable dataTable)
        {
            var hints = m_autoCompleteHelper.HintCollection.GetHints().ToArray();
            var comparer = new DisplayHintComparer(m_autoCompleteHelper.HintCollection);
            Array.Sort(hints, 0, hints.Length, comparer);
            dataTable.Clear();
            AddHintsToDataTable(grid, hints, m_autoCompleteHelper.HintCollection, true);
        }

        /// <summary>
        /// Cascading delete: removes rows whose ParentId is in deletedParentId, which must be
        /// sorted for BinarySearch, then repeats for their ids in the first child table; parents 3
        /// and 7 remove their children, whose sorted ids are passed on down.
        /// </summary>
        private void DeleteChildRows(DataTable dataTable, List<int> deletedParentId)
        {
            var deletedParent = new List<int>();
            DataTable clone = dataTable.Copy();

            int i = 0;
            while (i < clone.Rows.Count)
            {
                DataRow row = clone.Rows[i];
                if(deletedParentId.BinarySearch((int)row["ParentId"]) >= 0)
                {
                    deletedParent.Add((int) row["Id"]);
                    row.Delete();
                }
                else
                {
                    i++;
                }
            }

            if (deletedParent.Count > 0)
            {
                deletedParent.Sort();
                if (dataTable.ChildRelations.Count > 0)
                {
                    DeleteChildRows(dataTable.ChildRelations[0].ChildTable, deletedParent);
                }
            }

            dataTable.BeginLoadData();
            dataTable.Clear();
            m_isSelectedBySystem = true;
                dataTable.Merge(clone);
            m_isSelectedBySystem = false;
            dataTable.EndLoadData();
            clone.Dispose();
        }

        /// <summary>
        /// Any key in the list hands focus back to the editor text box.
        /// </summary>
        private void GridKeyDown(object sender, KeyEventArgs e)
        {
            m_autoCompleteHelper.OnFocusParentTextBox();
        }

        private void GridSelectionChanged(object sender, EventArgs e)
        {
            ProcessSelectionChanged();
        }

        /// <summary>
        /// Outside loading mode, returns focus to the editor and records who made the selection:
        /// with no partial name it counts as the user's unless a programmatic move set
        /// m_isSelectedBySystem, and with a partial name it counts as the system's.
        /// </summary>
        private void ProcessSelectionChanged()
        {
            if (IsLoadingMode())
            {
                return;
            }

            m_autoCompleteHelper.OnFocusParentTextBox();
            m_autoCompleteHelper.DisplayDefinitionsBoxAfterDelay();
            if (m_autoCompleteHelper.HintCollection == null || String.IsNullOrEmpty(m_autoCompleteHelper.HintCollection.PartialName))
            {
                IsSelectedByUser = !m_isSelectedBySystem;
            }
            else
            {
                SelectedBySystem = true;
            }
            // The flag applies to a single selection event and is cleared here.
            m_isSelectedBySystem = false;
        }

        /// <summary>
        /// A press on a view near a column edge starts a column resize; any other press starts
        /// moving the form.
        /// </summary>
        private void GridMouseDown(object sender, MouseEventArgs e)
        {
            if (sender is GridView)
            {
                var currentGrid = (GridView) sender;
                m_resizedColumn = GetColumnForResize(e);
                if (m_resizedColumn != null)
                {
                    m_moveMode = MoveMode.ResizeColumn;
                    m_originalColumnWidth = m_resizedColumn.Width;
                }
                // A click on the first row may not move the focus, so no selection event would
                // follow; ProcessFirstRowSelection covers that case.
                ProcessFirstRowSelection(currentGrid, e);
            }

            if(m_moveMode == MoveMode.None)
            {
                m_moveMode = MoveMode.MoveForm;
            }
            m_savedMouseLocation = e.Location;
        }

        private void GridMouseLeave(object sender, EventArgs e)
        {
            if(FocusParentHandler != null)
                FocusParentHandler();
        }

        /// <summary>
        /// Row 0 focused with no focus rectangle is the state MoveFirst leaves, where a click does
        /// not change the focus; ProcessSelectionChanged is called directly instead.
        /// </summary>
        private void ProcessFirstRowSelection(GridView gridEx, MouseEventArgs e)
        {
            if(gridEx.FocusedRowHandle == 0 && gridEx.FocusRectStyle == DrawFocusRectStyle.None)
            {
                int i = 0;
                while(i <= gridEx.FocusedRowHandle)
                {
                    gridEx.GetDataRow(gridEx.FocusedRowHandle);
                    i++;
                }
                ProcessSelectionChanged();
            }
        }

        /// <summary>
        /// Applies the active drag and sets the resize cursor near column edges.
        /// </summary>
        private void GridMouseMove(object sender, MouseEventArgs e)
        {
             switch(m_moveMode)
            {
                case MoveMode.MoveForm :
                    Point formLocation = LocationByParentWindow;
                    // The form moves by the mouse offset from the press point: pressed at (10, 5),
                    // now at (25, 8) moves it by (15, 3).
                    Location = new Point(formLocation.X + e.Location.X - m_savedMouseLocation.X, formLocation.Y + e.Location.Y - m_savedMouseLocation.Y);
                break;
                case MoveMode.ResizeColumn :
                    if (sender is GridView && m_resizedColumn != null)
                    {
                        // Widths are accepted only strictly between 10 and 500 px.
                        int width = m_originalColumnWidth + e.Location.X - m_savedMouseLocation.X;
                        if (width > LEFT_COLUMN_MARGIN && width < DESCRIPTION_COLUMN_MAX_WIDTH)
                        {
                            m_resizedColumn.Width = width;
                        }
                    }
                break;
            }

            GridColumn column = GetColumnForResize(e);
            if(column != null)
            {
                Cursor.Current = Cursors.SizeWE;
            }
        }

        private void GridMouseUp(object sender, MouseEventArgs e)
        {
            m_moveMode = MoveMode.None;
        }

        /// <summary>
        /// Only the first outstanding load switches to the wait cursor.
        /// </summary>
        private void IncrementWaitObject()
        {
            lock(m_waitObject)
            {
                m_waitCount++;
                if (m_waitCount == 1)
                {
                    SetWaitCursor();
                }
            }
        }

        /// <summary>
        /// Off the grid's thread the change is posted with BeginInvoke, so the caller does not wait
        /// for the grid's thread while holding m_waitObject.
        /// </summary>
        private void SetWaitCursor()
        {
            if (grid != null)
            {
                if (grid.GridControl.InvokeRequired)
                {
                   grid.GridControl.BeginInvoke((ParameterlessMethod)SetWaitCursor);
                }
                else
                {
                    if (grid != null)
                    {
                        grid.GridControl.Cursor = Cursors.WaitCursor;
                    }
                }
            }
        }

#pragma warning disable 693
        /// <summary>
        /// Applies the focused row's new check value through the helper; if the helper refuses, the
        /// cell is set back to its old value with m_isCheckBoxReverted set so the resulting change
        /// event is ignored.
        /// </summary>
        private bool CheckBoxValueChanged()
        {
            const bool selected = true;
            var grid = gridControl1.FocusedView as GridView;
            var currentRow = grid.GetFocusedDataRow();
            bool result = false;
            bool currentRowSelected = (bool) currentRow[FIELD_CHECK_BOX];
            if (currentRowSelected)
            {
                if(currentRowSelected == selected)
                {
                    result = m_autoCompleteHelper.CheckHint(GetHintByRow(currentRow));
                    if (!result)
                    {
                        m_isCheckBoxReverted = true;
                        currentRow[FIELD_CHECK_BOX] = false;
                    }
                }
            }
            else
            {
                result = m_autoCompleteHelper.UncheckHint(GetHintByRow(currentRow));
                if(!result)
                {
                    m_isCheckBoxReverted = true;
                    currentRow[FIELD_CHECK_BOX] = true;
                }
            }
            // The revert flag is cleared and the result kept for CheckCheckBox.
            m_isCheckBoxReverted = false;
            m_isProcessedChangeCheckBoxValue = result;
            return result;
        }


        private void AutoCompleteGridExForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_autoCompleteHelper.FormClosed();
        }
#pragma warning restore 693
#region Static Methods
        /// <summary>
        /// Creates tables Level1 to Level6 and links each one's Id to the next one's ParentId,
        /// giving five relations from Level1toLevel2 to Level5toLevel6.
        /// </summary>
        private static DataSet InitializeDataSet()
        {
            var dataSet = new DataSet();

            for (int i = 1; i <= 6; i++)
            {
                dataSet.Tables.Add(GridExFormHelper.CreateDataTable(String.Format(CultureInfo.InvariantCulture, "Level{0}", i)));
            }

            for (int i = 1; i < 6; i++)
            {
                DataColumn parentColumn = dataSet.Tables[String.Format(CultureInfo.InvariantCulture, "Level{0}", i)].Columns["Id"];
                DataColumn childColumn = dataSet.Tables[String.Format(CultureInfo.InvariantCulture, "Level{0}", i + 1)].Columns["ParentId"];
                var dataRelation = new DataRelation(String.Format(CultureInfo.InvariantCulture, "Level{0}toLevel{1}", i, i + 1),
                         parentColumn, childColumn);

                dataSet.Tables[String.Format(CultureInfo.InvariantCulture, "Level{0}", i + 1)].ParentRelations.Add(dataRelation);
            }

            return dataSet;
        }

        /// <summary>
        /// Returns null for a null row and for a row whose HintObject cell holds no
        /// HintComparableItem, such as the loading placeholder.
        /// </summary>
        private static IHint GetHintByRow(DataRow gridExRow)
        {
            if(gridExRow == null)
            {
                return null;
            }
            var dataRow = gridExRow;
            return dataRow == null ? null : GetHintFromRow(dataRow);
        }

        private static IHint GetHintFromRow(DataRow dataRow)
        {
            var hintHelper = dataRow["HintObject"] as HintComparableItem;
            return hintHelper == null ? null : hintHelper.Hint;
        }

        /// <summary>
        /// Returns -1 when the helper has no image for the type; otherwise the first position of
        /// the type's name among the collection keys, so a name added twice maps to its first
        /// image.
        /// </summary>
        private int GetImageIndexByType(HintType type)
        {
            Image image;
            if(!GridExFormHelper.ImageIndexByType.TryGetValue(type, out image))
            {
                return -1;
            }
            return GetImagesFromResource().Images.Keys.IndexOf(type.ToString());
        }

        /// <summary>
        /// Gets child table everywhere where control is.
        /// If control is not child table, throw exception.
        ///</summary>
        private static GridView GetChildTableByRow(int rowHandle, int relationIndex, GridView grd)
        {
            // The detail view must already exist for this row and relation index, otherwise the
            // exception is thrown.
            var grid = (GridView)grd.GetDetailView(rowHandle, relationIndex);
            if(grid == null)
            {
                throw new InvalidOperationException("Grid table has no child table");
            }
            return grid;
        }

#endregion Static Methods
        /// <summary>
        /// Probes 3 px on each side of the pointer; differing columns on the two sides mean the
        /// pointer is on the left column's right edge, which is returned unless that column is
        /// named Image or CheckBox.
        /// </summary>
        private GridColumn GetColumnForResize(MouseEventArgs e)
        {
            var leftPoint = new Point(e.X-3, e.Y);
            var rightPoint = new Point(e.X+3, e.Y);
            var leftHitInfo = grid.CalcHitInfo(leftPoint);
            var rightHitInfo = grid.CalcHitInfo(rightPoint);
            GridColumn leftColumn = leftHitInfo.Column;
            GridColumn rightColumn = rightHitInfo.Column;
            if ((leftColumn != null || rightColumn != null) && leftColumn != rightColumn && leftColumn != null
                && leftColumn.Name != FIELD_IMAGE && leftColumn.Name != FIELD_CHECK_BOX)
            {
                return leftColumn;
            }
            return null;
        }

        /// <summary>
        /// Puts focus on the first row as a system move outside loading mode and hides the focus
        /// rectangle when that row does not count as selected.
        /// </summary>
        private void MoveFirst()
        {
            if (IsLoadingMode())
            {
                return;
            }
            // An expanded first row with filtered children is handled by MoveToFirstChildRow;
            // otherwise the main view moves to row 0.
            if (!MoveToFirstChildRow())
            {
                m_isSelectedBySystem = true;
                grid.MoveFirst();
                m_isSelectedBySystem = false;
            }
            if(IsSelectedCurrentRow)
            {
                return;
            }
            // Without a focus rectangle the first row does not look chosen; grid_FocusedRowChanged
            // turns the rectangle back on after the next focus move.
            grid.FocusRectStyle = DrawFocusRectStyle.None;
            if (IsSelectedByUser)
            {
                IsSelectedByUser = false;
            }
        }

        /// <summary>
        /// True only when row 0 exists, is expanded, its hint has filtered children and its data
        /// row has child rows through the first relation.
        /// </summary>
        private bool MoveToFirstChildRow()
        {
            if(grid.RowCount <= 0)
            {
                return false;
            }
            var gridExRow = grid.GetDataRow(0);
            if(!grid.GetMasterRowExpanded(0))
            {
                return false;
            }
            var hint = GetHintByRow(gridExRow);

            if (hint != null && hint.HasChildsFiltered && gridExRow.GetChildRows(grid.GetRelationName(0, 0)).Length != 0)
            {
                m_isSelectedBySystem = true;
                grid.MoveFirst();
                m_isSelectedBySystem = false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps a row the user picked in place while the data changes under it.
        /// </summary>
        private void MoveFirstIfNeed()
        {
            if(!IsSelectedByUser)
            {
                MoveFirst();
            }
        }

        /// <summary>
        /// Called from the UI or from ChildsLoader on a loading thread; fetches the hint's children
        /// and loads them into the given detail view under the DataSet lock.
        /// </summary>
        private void ProcessChildHints(IHint hint, GridView gridExTable)
        {
            if (grid.GridControl.InvokeRequired)
            {
                grid.GridControl.Invoke(new ProcessChildHintsMethod(ProcessChildHints), hint, gridExTable);
                return;
            }
            IEnumerable<IHint> childHints;
            m_autoCompleteHelper.GetChildHints(hint, out childHints);
            lock(m_dataSetLock)
            {
                ProcessHints(childHints, m_autoCompleteHelper.HintCollection, gridExTable);
            }
        }

        /// <summary>
        /// Adds rows for the hints to the table of the view's level, widens the auto-size columns
        /// to fit the text, and returns whether any hint shows a checkbox.
        /// </summary>
        private bool AddHintsToDataTable(GridView currentTable, IEnumerable<IHint> hints, HintCollection hintCollection, bool topLevel)
        {
            if(hintCollection == null)
            {
                return false;
            }
            DataTable dataTable = GetDataTableForTable(currentTable);
            // For nested levels, a hint whose parent id is not yet in the parent table causes the
            // whole batch to be refused with false.
            if (!topLevel)
            {
                DataTable parentDataTable = dataTable.ParentRelations[0].ParentTable;
                var parentDataIds = new List<int>();
                foreach (DataRow parentDataRow in parentDataTable.Rows)
                {
                    if(!parentDataIds.Contains((int)parentDataRow["Id"]))
                    {
                        parentDataIds.Add((int)parentDataRow["Id"]);
                    }
                }

                bool containsInParent = true;
                foreach (var gridRow in hints)
                {
                    if((gridRow.Parent != null) && !parentDataIds.Contains(gridRow.Parent.Id))
                    {
                        containsInParent = false;
                        break;
                    }
                }
                if(!containsInParent)
                {
                    return false;
                }
            }


            bool hasCheckBoxes = false;

            //Clone structure of table
            DataTable newDataTable = dataTable.Clone();
            // Rows are built in an empty copy of the table's schema and merged in one step, so the
            // view sees one change instead of one per row.
            newDataTable.Clear();

            //Initializing precalculation of column sizes
            var fonts = new Font[m_autoSizeColumnIndexes.Length];
            var widths = new int[m_autoSizeColumnIndexes.Length];
            for (int i = 0; i < m_autoSizeColumnIndexes.Length; i++)
            {
                // Text is measured in the font the cell would use: the column's cell font, else
                // the view's row font, else the control font.
                fonts[i] = ((AppearanceObject)currentTable.Columns[m_autoSizeColumnIndexes[i]].AppearanceCell).Font
                           ?? currentTable.Appearance.Row.Font ?? gridControl1.Font;
                widths[i] = currentTable.Columns[m_autoSizeColumnIndexes[i]].Width;
            }

            foreach (var gridRow in hints)
            {
                // A top-level hint whose parent is a Class gets a type label that includes that
                // parent.
                var hintType = topLevel && gridRow.Parent != null && gridRow.Parent.HintType == HintType.Class ? new DisplayHintType(gridRow, gridRow.Parent) : new DisplayHintType(gridRow);
                bool hasCheckBox = gridRow.GetHasCheckBox(hintCollection);
                hasCheckBoxes |= hasCheckBox;
                // Value order must match the table's columns: image index, checked, show checkbox,
                // name, description, type text, type object, id, parent id, hint wrapper,
                // sort-priority wrapper.
                DataRow newRow = newDataTable.Rows.Add(GetImageIndexByType(gridRow.HintType), false, hasCheckBox,
                                                                gridRow.DisplayName, gridRow.Description,
                                                                hintType.ToString(), hintType, gridRow.Id,
                                                                gridRow.Parent != null ? gridRow.Parent.Id : 0,
                                                                new HintComparableItem(gridRow),
                                                                new HintSortPriorityItem(gridRow, hintCollection));

                for (int i = 0; i < m_autoSizeColumnIndexes.Length; i++)
                {
                    string displayValue = newRow[m_autoSizeColumnDataIndexes[i]] as string;
                    if (displayValue != null)
                    {
                        var displaySize = Graphics.MeasureString(displayValue, fonts[i]);
                        // A column grows to its widest text: current width 120 and text measuring
                        // 135.6 px give 135.
                        if (widths[i] < displaySize.Width)
                        {
                            try
                            {
                                widths[i] = (int)displaySize.Width;
                            }catch (OverflowException) { }
                        }
                    }
                }
            }
            // Measured widths become both the column widths and m_columnsMaxSize, for nested
            // levels too.
            for (int i = 0; i < m_autoSizeColumnIndexes.Length; i++)
            {
                currentTable.Columns[m_autoSizeColumnIndexes[i]].Width = widths[i];
                m_columnsMaxSize[i] = widths[i];
            }

            // The merge changes bound data; the flag marks the resulting focus change as a system
            // one.
            m_isSelectedBySystem = true;
                dataTable.Merge(newDataTable);
            m_isSelectedBySystem = false;
            newDataTable.Dispose();
            return hasCheckBoxes;
        }

        /// <summary>
        /// Loads hints into the given view, or into the main view when none is given, and releases
        /// one wait-counter unit whether or not rows were added.
        /// </summary>
        private void ProcessHints(IEnumerable<IHint> inHints, HintCollection hintCollection, GridView gridExTable)
        {
            if (grid.GridControl.InvokeRequired)
            {
                // Invoke runs the whole method on the grid's thread, where the finally block does
                // the decrement, so the calling thread does not decrement again.
                grid.GridControl.Invoke(new ProcessHintsMethod(ProcessHints), inHints, hintCollection, gridExTable);
            }
            else
            {
                try
                {
                    GridView grid = gridExTable ?? this.grid;
                    if (inHints != null)
                    {
                        // Rows are added only while the target view is empty, so a view that
                        // already shows rows is left unchanged.
                        if (grid.RowCount == 0)
                        {
                            if (grid.Columns.Count != 0)
                            {
                                // The checkbox column can be turned on here but not off.
                                grid.Columns[FIELD_CHECK_BOX].Visible |= AddHintsToDataTable(grid, inHints, hintCollection, grid == this.grid);
                            }
                        }
                    }
                }
                finally
                {
                    DecrementWaitObject();
                }
            }
        }

        /// <summary>
        /// The counter does not go below zero, so extra decrements are harmless; reaching zero
        /// restores the normal cursor.
        /// </summary>
        private void DecrementWaitObject()
        {
            lock(m_waitObject)
            {
                if(m_waitCount > 0)
                {
                    m_waitCount--;
                }
                if(m_waitCount == 0)
                {
                    SetDefaultCursor();
                }
            }
        }

        /// <summary>
        /// Same thread handling as SetWaitCursor.
        /// </summary>
        private void SetDefaultCursor()
        {
            if (grid != null)
            {
                if (grid.GridControl.InvokeRequired)
                {
                    grid.GridControl.BeginInvoke((ParameterlessMethod)SetDefaultCursor);
                }
                else
                {
                    if (grid != null)
                    {
                        grid.GridControl.Cursor = Cursors.Default;
                    }
                }
            }
        }
        /// <summary>
        /// Maps a view to its table by nesting depth: the main view (DetailLevel 0) uses Level1,
        /// its details use Level2, and so on.
        /// </summary>
        private DataTable GetDataTableForTable(GridView currentTable)
        {
            return m_dataSet.Tables[String.Format(CultureInfo.InvariantCulture, "Level{0}", currentTable.DetailLevel + 1)];
        }

        /// <summary>
        /// Leaves loading mode and releases the wait unit; if the list was still in loading mode
        /// when loading finished, the form is hidden.
        /// </summary>
        private void FinishHintCollectionLoading(object sender, EventArgs eventArgs)
        {
            bool needClose = IsLoadingMode();
            SetLoadingMode(false);
            DecrementWaitObject();
            if(needClose)
            {
                Hide(false);
            }
        }

        private void StartHintCollectionLoading(object sender, EventArgs eventArgs)
        {
            IncrementWaitObject();
        }

        /// <summary>
        /// Loading mode is represented by a disabled grid control; the check runs on the form's
        /// thread, and any exception counts as not loading.
        /// </summary>
        private bool IsLoadingMode()
        {
            try
            {
                return InvokeRequired
                           ? (bool) Invoke((IsLoadingModeMethod)IsLoadingMode)
                           : !gridControl1.Enabled;
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Has an effect only when Autocomplete.SharedScriptingMode is set; otherwise neither the
        /// placeholder nor the grid's enabled state changes.
        /// </summary>
        private void SetLoadingMode(bool value)
        {
            if(!Autocomplete.SharedScriptingMode)
            {
                return ;
            }
            if(InvokeRequired)
            {
                Invoke((SetLoadingModeMethod)SetLoadingMode, value);
            }
            else
            {
                // The grid is enabled before the rest runs, so IsLoadingMode reports false in
                // between, and a table holding real rows leaves the grid enabled.
                gridControl1.Enabled = true;
                DataRowCollection collection = GetDataTableForTable(grid).Rows;
                int count = collection.Count;
                // The placeholder is added only to an empty top-level table: image -1, no
                // checkbox, no hint object, then the grid is disabled.
                if(value)
                {
                    if (count > 0)
                    {
                        return;
                    }
                    collection.Add(-1, false, false, LOADING_TEXT, String.Empty, String.Empty, null, 0, 0, null, null);
                    if (GridContainsOnlyLoadingRow)
                    {
                        grid.ExpandMasterRow(0);
                    }
                    gridControl1.Enabled = false;
                    grid.FocusRectStyle = DrawFocusRectStyle.None;
                }
                else
                {
                    // The placeholder is removed only when it is the single row left.
                    if(count==1 && String.Equals(collection[0][FIELD_DATA_DISPLAY_NAME_INDEX].ToString(),
                                                             LOADING_TEXT,
                                                             StringComparison.Ordinal))
                    {
                        collection.Clear();
                        gridControl1.Enabled = true;
                    }
                }
            }
        }
#pragma warning restore 693

        internal void TemporaryHideForm(bool hide)
        {
            // Dims the form to 20% opacity instead of hiding it, so it stays in place.
            Opacity = hide ? 0.2 : 1;
        }

        /// <summary>
        /// Hides the form on its own thread and raises Hided; a hide by the user leaves the
        /// selection marked as chosen by the system.
        /// </summary>
        internal void Hide(bool hideByUser)
        {
            if(InvokeRequired)
            {
                Invoke((HideMethod) Hide, hideByUser);
            }
            else
            {
                if(hideByUser)
                {
                    SelectedBySystem = true;
                }
                TemporaryHideForm(false);
                Hide();
                if (hided != null)
                {
                    hided(this, EventArgs.Empty);
                }
            }

            // Also runs on the calling thread after an Invoke.
            m_resizeTimer.Stop();
        }

        /// <summary>
        /// Keeps the placeholder row expanded while loading and refits the height to the new row
        /// count.
        /// </summary>
        private void GridRowCountChanged(object sender, EventArgs e)
        {
            if(IsLoadingMode() && GridContainsOnlyLoadingRow)
            {
                grid.ExpandMasterRow(0);
            }
            FixHeight();
        }

        /// <summary>
        /// Built once and then served from the static field; images are keyed by HintType name, and
        /// their position is the index stored in each row's Image cell.
        /// </summary>
        private ImageCollection GetImagesFromResource()
        {
            if(m_imgList == null)
            {
                m_imgList = new ImageCollection();
            }
            else
            {
                return m_imgList;
            }

            var imageLight = Icons.SET_DEFAULT.Small(BackColorType.Light);
            m_imgList.ImageSize = new Size(imageLight.Width, imageLight.Height);

            m_imgList.Images.Add(Icons.CLASS.Small(BackColorType.Light), HintType.ClrType.ToString());
            m_imgList.Images.Add(Icons.CLASS.Small(BackColorType.Light), HintType.Class.ToString());
            m_imgList.Images.Add(Icons.COLUMN.Small(BackColorType.Light), HintType.Column.ToString());
            m_imgList.Images.Add(Icons.CONSTRAINT.Small(BackColorType.Light), HintType.Constraint.ToString());
            m_imgList.Images.Add(Icons.CONSTRAINT_CHECK.Small(BackColorType.Light), HintType.CheckConstraint.ToString());
            m_imgList.Images.Add(Icons.DATA_TYPE.Small(BackColorType.Light), HintType.DataType.ToString());
            m_imgList.Images.Add(Icons.DATABASE.Small(BackColorType.Light), HintType.Database.ToString());
            m_imgList.Images.Add(Icons.DATABASE.Small(BackColorType.Light), HintType.DatabaseAlias.ToString());
            m_imgList.Images.Add(Icons.DEFAULT.Small(BackColorType.Light), HintType.Default.ToString());
            m_imgList.Images.Add(Icons.DEFINITION.Small(BackColorType.Light), HintType.Definition.ToString());
            m_imgList.Images.Add(Icons.SNIPPET.Small(Overlays.SYSTEM, OverlayDock.BottomRight, OverlaySize.Default, BackColorType.Light), HintType.SystemSnippet.ToString());
            m_imgList.Images.Add(Icons.SNIPPET.Small(Overlays.SYSTEM, OverlayDock.BottomRight, OverlaySize.Default, BackColorType.Light), HintType.SystemSnippetGroup.ToString());
            m_imgList.Images.Add(Icons.TRIGGER.Small(BackColorType.Light), HintType.Trigger.ToString());
            m_imgList.Images.Add(Icons.DIAGRAM.Small(BackColorType.Light), HintType.Diagram.ToString());
            m_imgList.Images.Add(Icons.EVENT.Small(BackColorType.Light), HintType.Event.ToString());
            m_imgList.Images.Add(Icons.TABLE.Small(Overlays.TEMPORARY, OverlayDock.BottomLeft, OverlaySize.Default, BackColorType.Light), HintType.TemporaryTable.ToString());
            m_imgList.Images.Add(Icons.FILE.Small(BackColorType.Light), HintType.File.ToString());
            m_imgList.Images.Add(Icons.SCHEMA.Small(BackColorType.Light), HintType.Schema.ToString());
            m_imgList.Images.Add(Icons.FULLTEXT_CATALOG.Small(BackColorType.Light), HintType.FulltextCatalog.ToString());
            m_imgList.Images.Add(Icons.KEYWORD.Small(BackColorType.Light), HintType.Keyword.ToString());
            m_imgList.Images.Add(Icons.FUNCTION.Small(BackColorType.Light), HintType.ScalarFunction.ToString());
            m_imgList.Images.Add(Icons.SYNONYM.Small(BackColorType.Light), HintType.Synonym.ToString());
            m_imgList.Images.Add(Icons.AGGREGATE.Small(BackColorType.Light), HintType.Aggregate.ToString());
            m_imgList.Images.Add(Icons.PROCEDURE.Small(BackColorType.Light), HintType.Procedure.ToString());
            m_imgList.Images.Add(Icons.PROCEDURE.Small(BackColorType.Light), HintType.SystemProcedure.ToString());
            m_imgList.Images.Add(Icons.PROCEDURE.Small(BackColorType.Light), HintType.RemoteProcedure.ToString());
            m_imgList.Images.Add(Icons.INDEX.Small(BackColorType.Light), HintType.Index.ToString());
            m_imgList.Images.Add(Icons.INDEX_UNIQUE.Small(BackColorType.Light), HintType.UniqueIndex.ToString());
            m_imgList.Images.Add(Icons.USER.Small(Overlays.LOCK, OverlayDock.BottomLeft, OverlaySize.Default, BackColorType.Light), HintType.SystemUser.ToString());
            m_imgList.Images.Add(Icons.KEY.Small(BackColorType.Light), HintType.Key.ToString());
            m_imgList.Images.Add(Icons.LINKED_SERVER.Small(BackColorType.Light), HintType.LinkedServer.ToString());
            m_imgList.Images.Add(Icons.DATABASE_ROLE.Small(BackColorType.Light), HintType.Role.ToString());
            m_imgList.Images.Add(Icons.INDEX_UNIQUE.Small(BackColorType.Light), HintType.UniqueKey.ToString());
            m_imgList.Images.Add(Icons.MESSAGE_TYPE.Small(BackColorType.Light), HintType.MessageType.ToString());
            m_imgList.Images.Add(Icons.METHOD.Small(BackColorType.Light), HintType.Method.ToString());
            m_imgList.Images.Add(Icons.OPERATOR.Small(BackColorType.Light), HintType.Operator.ToString());
            m_imgList.Images.Add(Icons.CREDENTIAL.Small(BackColorType.Light), HintType.Credential.ToString());
            m_imgList.Images.Add(Icons.PARTITION_FUNCTION.Small(BackColorType.Light), HintType.PartitionFunction.ToString());
            m_imgList.Images.Add(Icons.USER_DEFINED_TYPE.Small(BackColorType.Light), HintType.UserDefinedType.ToString());
            m_imgList.Images.Add(Icons.PARTITION_SCHEME.Small(BackColorType.Light), HintType.PartitionScheme.ToString());
            m_imgList.Images.Add(Icons.PRIMARY_KEY.Small(BackColorType.Light), HintType.PrimaryKey.ToString());
            m_imgList.Images.Add(Icons.PROCEDURE_EXTENDED.Small(BackColorType.Light), HintType.ExtendedProcedure.ToString());
            m_imgList.Images.Add(Icons.LOGIN.Small(BackColorType.Light), HintType.Login.ToString());
            m_imgList.Images.Add(Icons.QUEUE.Small(BackColorType.Light), HintType.Queue.ToString());
            m_imgList.Images.Add(Icons.SCHEMA.Small(BackColorType.Light), HintType.Schema.ToString());
            m_imgList.Images.Add(Icons.RULE.Small(BackColorType.Light), HintType.Rule.ToString());
            m_imgList.Images.Add(Icons.SEQUENCE.Small(BackColorType.Light), HintType.Sequence.ToString());
            m_imgList.Images.Add(Icons.SERVER.Small(BackColorType.Light), HintType.LinkedServer.ToString());
            m_imgList.Images.Add(Icons.SERVICE.Small(BackColorType.Light), HintType.Service.ToString());
            m_imgList.Images.Add(Icons.TRIGGER.Small(BackColorType.Light), HintType.Trigger.ToString());
            m_imgList.Images.Add(Icons.STATISTICS.Small(BackColorType.Light), HintType.Statistics.ToString());
            m_imgList.Images.Add(Icons.SNIPPET.Small(BackColorType.Light), HintType.Snippet.ToString());
            m_imgList.Images.Add(Icons.SNIPPET.Small(BackColorType.Light), HintType.SnippetGroup.ToString());
            m_imgList.Images.Add(Icons.USER.Small(BackColorType.Light), HintType.User.ToString());
            m_imgList.Images.Add(Icons.PARAMETER.Small(BackColorType.Light), HintType.Parameter.ToString());
            m_imgList.Images.Add(Icons.FOREIGN_KEY.Small(BackColorType.Light), HintType.ForeignKey.ToString());
            m_imgList.Images.Add(Icons.VIEW.Small(BackColorType.Light), HintType.View.ToString());
            return m_imgList;
        }

        /// <summary>
        /// Skipped while the left button is held, so a drag is not disturbed by scrolling.
        /// </summary>
        private void RefreshHintListSize()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(RefreshHintListSize));
                return;
            }

            if ((MouseButtons & MouseButtons.Left) == MouseButtons.Left)
            {
                return;
            }

            // When RowCount is one below DataRowCount, the view scrolls to show the last rows or
            // to the top: 30 rows in a 190 px control give 30 - 10 + 1 = 21.
            if (grid.RowCount == grid.DataRowCount - 1)
            {
                if (m_scrollBarEnabled)
                {
                    grid.SmoothScroll(grid.RowCount - (grid.GridControl.Height / ROW_HEIGHT) + 1);
                }
                else
                {
                    grid.SmoothScroll(0);
                }
            }
        }

        /// <summary>
        /// 19 px per row plus 8, capped at m_maxHeight: 6 rows give 122, 20 rows under a 300 cap
        /// give 300; the form's 150 px minimum size raises smaller results.
        /// </summary>
        private void FixHeight()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(FixHeight));
                return;
            }
            int x = grid.RowCount * ROW_HEIGHT;
            if (x < m_maxHeight)
            {
                Height = x + 8;

            }
            else
            {
                Height = m_maxHeight;
            }
        }

        /// <summary>
        /// The first row of the given view decides: no checkbox there hides the main view's
        /// checkbox column, otherwise the given view's checkbox column gets 20 px.
        /// </summary>
        private void FixCheckBoxSize(GridView gv)
        {
            if ((gv.DataRowCount > 0) && (!(bool)gv.GetRowCellValue(0, gv.Columns["ShowCheckBox"])))
            {
                grid.Columns[FIELD_CHECK_BOX].Visible = false;
            }
            else
            {
                gv.Columns[FIELD_CHECK_BOX].Width = 20;
            }
        }

        /// <summary>
        /// Per-cell drawing for every view: hides expand buttons of rows without children, draws
        /// the type image and blanks checkboxes that should not show; exceptions are logged so one
        /// bad cell does not stop painting.
        /// </summary>
        private void grid_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            try
            {
                GridView view = (GridView)sender;
                if (e.Column.VisibleIndex == 0)
                {
                    bool hideExpandButton;
                    if (view.OptionsDetail.SmartDetailExpandButtonMode ==
                        DetailExpandButtonMode.CheckAllDetails)
                    {
                        hideExpandButton = true;
                        if (!GetHintByRow(view.GetDataRow(e.RowHandle)).HasChilds)
                        {
                            hideExpandButton = false;
                        }
                    }
                    else
                    {
                        // With the AlwaysEnabled mode set on the main view, a row whose hint has
                        // no children gets a zero-size button rectangle, so no expand button is
                        // drawn.
                        hideExpandButton = !GetHintByRow(view.GetDataRow(e.RowHandle)).HasChilds;
                    }
                    if (hideExpandButton)
                    {
                        ((GridCellInfo)e.Cell).CellButtonRect =  new Rectangle(0, 0, 0, 0);
                    }
                }
                if (e.Column.Name == "colImage")
                {
                    var imageindex = (int)view.GetRowCellValue(e.RowHandle, e.Column);
                    var cell = e.Cell as GridCellInfo;
                    if (cell != null)
                    {
                        var viewInfo = cell.ViewInfo as TextEditViewInfo;
                        // An index of -1, used when no image exists for the type, leaves the cell
                        // without an image.
                        if (imageindex != -1)
			            {
			                viewInfo.ContextImage =m_imgList.Images[imageindex];
                            viewInfo.CalcViewInfo(e.Graphics);
			            }
                    }
                }
                if (((e.Column.Name == "colCheckBox") && (!(bool)((GridView)sender).GetRowCellValue(e.RowHandle, "ShowCheckBox"))))
                {
                    GridCellInfo cellInfo = e.Cell as GridCellInfo;
                    if (cellInfo != null)
                    {
                        cellInfo.Editor = this.emptyEditor;
                        e.Column.MinWidth = 20;
                    }
                }
            }
            catch (Exception ex)
            {
                CompleteLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// The image column holds a numeric index; blanking its text leaves only the drawn image.
        /// </summary>
        private void grid_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            if ((e.Column.Name == "colImage"))
            {
                e.DisplayText = string.Empty;
            }
        }

        /// <summary>
        /// Sets up each newly created detail view: attaches the same handlers as the main view,
        /// including this one for deeper levels, loads the parent hint's children, then arranges
        /// and sizes its columns.
        /// </summary>
        private void grid_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
            GridView grid = (GridView)sender;
            GridView detailView = (GridView)grid.GetDetailView(e.RowHandle, e.RelationIndex);
            if (detailView != null)
            {
                detailView.Click += new EventHandler(this.grid_Click);
                detailView.DoubleClick += new EventHandler(this.grid_DoubleClick);
                detailView.CustomDrawCell += new RowCellCustomDrawEventHandler(this.grid_CustomDrawCell);
                detailView.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.grid_CustomColumnDisplayText);
                detailView.MasterRowExpanded += new CustomMasterRowEventHandler(this.grid_MasterRowExpanded);
                detailView.MouseUp += new MouseEventHandler(this.grid_MouseUp);
                detailView.CellValueChanged += new CellValueChangedEventHandler(this.grid_CellValueChanged);
                detailView.RowLoaded += new RowEventHandler(this.grid_RowLoaded);
                detailView.GotFocus += new EventHandler(this.grid_GotFocus);
                detailView.LostFocus += new EventHandler(this.grid_LostFocus);
                detailView.MouseMove += new MouseEventHandler(this.grid_MouseMove);
                detailView.MouseWheel += new MouseEventHandler(this.grid_MouseWheel);
                var hintobj = GetHintByRow(grid.GetDataRow(e.RowHandle));
                if (hintobj != null && hintobj.HasChilds)
                {
                    GridView gridExTable = GetChildTableByRow(e.RowHandle, e.RelationIndex, sender as GridView);
                    // Children already loaded are added at once; otherwise ChildsLoader loads them
                    // in the background, holding a wait-counter unit that ProcessHints releases.
                    if (hintobj.ChildsAreLoaded)
                    {
                        ProcessChildHints(hintobj, gridExTable);
                    }
                    else
                    {
                        IncrementWaitObject();
                        new ChildsLoader(hintobj, gridExTable, ProcessChildHints).BeginChildsLoading();
                    }
                }
                foreach (GridColumn column in detailView.Columns)
                {
                    if (column.Name != "colImage" && column.Name != "colDisplayName"
                        && column.Name != "colDescription" && column.Name != "colCheckBox")
                    {
                        column.Visible = false;
                    }
                }
                detailView.Columns[1].VisibleIndex = 0;
                detailView.Columns[0].VisibleIndex = 1;
                detailView.Columns[3].VisibleIndex = 2;
                detailView.Columns[4].VisibleIndex = 4;
                detailView.VertScrollVisibility = ScrollVisibility.Never;
                detailView.HorzScrollVisibility = ScrollVisibility.Never;
                detailView.BorderStyle = BorderStyles.NoBorder;

                FixCheckBoxSize(detailView);
                detailView.Columns[0].Width = 30;
                // The description column fills the layout width left by the other columns, less a
                // 40 px margin.
                detailView.Columns[4].Width = layoutControl1.Width - detailView.Columns[0].Width - detailView.Columns[1].Width - detailView.Columns[3].Width - BOTTOM_HINTLIST_MARGIN;
                Height = m_autoCompleteHelper.AutoCompleteCore.Options.HintListHeight;
            }
        }

        /// <summary>
        /// Double-clicking a row runs the double-click action, except on empty space or in the
        /// checkbox column; a checked row first deactivates the helper.
        /// </summary>
        private void grid_DoubleClick(object sender, EventArgs e)
        {
            GridView currentGrid = (GridView)sender;
            MouseEventArgs args = (MouseEventArgs)e;

            var info = currentGrid.CalcHitInfo(args.Location);

            if (info.HitTest == GridHitTest.EmptyRow )
                return;
            if ((currentGrid.FocusedColumn != null) && (currentGrid.FocusedColumn.FieldName == FIELD_CHECK_BOX))
            {
                return;
            }
            if ((bool)currentGrid.GetFocusedRowCellValue(currentGrid.Columns[FIELD_CHECK_BOX]))
            {
                m_autoCompleteHelper.Deactivate();
            }

            m_autoCompleteHelper.ProcessAction(AutocompleteAction.DoubleClick);
        }

        /// <summary>
        /// Ends any drag and writes the final size into the options through ResizeEndEx.
        /// </summary>
        private void grid_MouseUp(object sender, MouseEventArgs e)
        {
            m_moveMode = MoveMode.None;
            resizing = false;
            ResizeEndEx();
        }

        /// <summary>
        /// Loads the children of the focused row's hint into the sending view, at once when loaded
        /// or through ChildsLoader with a wait-counter unit; exceptions are logged.
        /// </summary>
        private void grid_RowLoaded(object sender, RowEventArgs e)
        {
            try
            {
                if (grid.GetDataRow(e.RowHandle) != null)
                {
                    var row = grid.GetDataRow(e.RowHandle);
                    if (row != null)
                    {
                        var hint = GetHintFromRow(row);
                        if (hint!=null && !hint.HasChilds)
                        {
                            SetRowExpanded(hint.Id, true);
                        }
                    }
                 }
                GridView currentGrid = (GridView)sender;
                IHint hintobj = GetHintByRow(grid.GetDataRow(currentGrid.FocusedRowHandle));
                if (hintobj != null && hintobj.HasChilds)
                {
                    if (hintobj.ChildsAreLoaded)
                    {
                        ProcessChildHints(hintobj, currentGrid);
                    }
                    else
                    {
                        IncrementWaitObject();
                        new ChildsLoader(hintobj, currentGrid, ProcessChildHints).BeginChildsLoading();
                    }
                }
            }
            catch(Exception exception)
            {
                CompleteLogger.Instance.Exception(exception);
            }
        }

        /// <summary>
        /// A click in the checkbox column of a row that shows a checkbox toggles it through the
        /// grid, which leads to grid_CellValueChanged.
        /// </summary>
        private void grid_Click(object sender, EventArgs e)
        {
            GridView currentGrid = (GridView)sender;
            if (currentGrid.FocusedColumn.FieldName == FIELD_CHECK_BOX && (bool)currentGrid.GetRowCellValue(currentGrid.FocusedRowHandle, "ShowCheckBox"))
            {
                currentGrid.SetFocusedRowCellValue(currentGrid.FocusedColumn, !(bool)currentGrid.GetFocusedRowCellValue(currentGrid.FocusedColumn));
            }
            m_autoCompleteHelper.DisplayDefinitionsBoxAfterDelay();
        }

        /// <summary>
        /// Reacts to a checkbox change by keeping a wildcard row consistent with its siblings, then
        /// passing the change to CheckBoxValueChanged; writes made while reverting are skipped.
        /// </summary>
        private void grid_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var currentGrid = (GridView)sender;
            if (currentGrid.FocusedColumn.FieldName == FIELD_CHECK_BOX)
            {
                if (!m_isCheckBoxReverted)
                {
                    DataRow[] childRows = null;
                    if (sender != null && e != null)
                    {
                        // Siblings of a nested row are its parent's child rows; for a top-level
                        // row they are the leading rows that show a checkbox, up to the first row
                        // that does not.
                        if (((GridView)sender).GetDataRow(((GridView)sender).FocusedRowHandle).GetParentRow(
                            ((GridView)sender).LevelName) != null)
                        {
                            childRows =
                                ((GridView)sender).GetDataRow(((GridView)sender).FocusedRowHandle).GetParentRow(
                                    ((GridView)sender).LevelName).GetChildRows(((GridView)sender).LevelName);
                        }
                        else
                        {
                            try
                            {
                                DataRow[] rows = new DataRow[((GridView)sender).DataRowCount];
                                for (int i = 0; i < ((GridView)sender).DataRowCount; i++)
                                {
                                    rows[i] = ((GridView)sender).GetDataRow(i);
                                }

                                List<DataRow> children = new List<DataRow>();
                                var selectedRow = ((GridView) sender).GetFocusedDataRow();
                                if (!AutoCompleteHelper.IsHintWildcard(GetHintByRow(((GridView) sender).GetDataRow(((GridView) sender).FocusedRowHandle))) &&
                                     !AutoCompleteHelper.IsHintWildcard(GetHintByRow(selectedRow)))
                                {
                                    foreach (DataRow dataRow in rows)
                                    { 
                                        if (AutoCompleteHelper.IsHintWildcard(GetHintByRow(dataRow)))
                                            break;
                                    }
                                }
                                
                                foreach (DataRow dataRow in rows)
                                {
                                    if (dataRow == null || !(bool) dataRow[FIELD_SHOW_CHECK_BOX_POSITION])
                                    {
                                        break;
                                    }

                                    children.Add(dataRow);
                                }

                                childRows = children.ToArray();
                            }
                            catch (Exception ex)
                            {
                                CompleteLogger.Instance.Exception(ex);
                            }
                        }
                    }

                    // When the wildcard row itself changed, the other siblings take the first
                    // sibling's value, focus returns to the original row and CheckBoxValueChanged
                    // is not called.
                    if (AutoCompleteHelper.IsHintWildcard(GetHintByRow(((GridView)sender).GetFocusedDataRow())) && sender != null && e!=null)
                    {
                        var currentCursorRowIndex = ((GridView) sender).FocusedRowHandle;
                        if (childRows!=null && childRows.Length>0)
                        {
                            bool value = (bool) childRows[0][FIELD_CHECK_BOX];
                            for (int i = 1; i < childRows.Length; i++)
                            {
                                if (value != (bool) childRows[i][FIELD_CHECK_BOX])
                                {
                                    ((GridView) sender).FocusedRowHandle = i;
                                    ((GridView) sender).SetRowCellValue(i, FIELD_CHECK_BOX, value);
                                    ((GridView) sender).RefreshData();
                                }

                            }
                        }
                        ((GridView) sender).FocusedRowHandle = currentCursorRowIndex;
                        return;
                    }
                    // When the first sibling is a wildcard, it becomes checked once every other
                    // sibling is checked and unchecked as soon as one is not: wildcard plus three
                    // checked rows checks it, unchecking the second clears it.
                    if (childRows!=null && childRows.Length > 0 && AutoCompleteHelper.IsHintWildcard(GetHintByRow(childRows[0])) && sender != null && e != null)
                    {
                        for (int i = 1; i < childRows.Length; i++)
                        {
                            if (((bool) childRows[i][FIELD_CHECK_BOX]))
                            {
                                if (childRows[i].Equals(childRows[childRows.Length - 1]))
                                {
                                    childRows[0][FIELD_CHECK_BOX] = true;
                                }
                            }
                            else
                            {
                                childRows[0][FIELD_CHECK_BOX] = false;
                                break;
                            }
                        }
                    }

                    CheckBoxValueChanged();
                }
            }
            // Cleared after any cell change, so a revert suppresses at most one event.
            m_isCheckBoxReverted = false;
        }

        /// <summary>
        /// Restores the cell focus rectangle that MoveFirst may have hidden and keeps the view
        /// read-only after each focus move.
        /// </summary>
        private void grid_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            m_autoCompleteHelper.DisplayDefinitionsBoxAfterDelay();
            var grid = (GridView)sender;
            grid.OptionsBehavior.Editable = false;
            grid.OptionsSelection.EnableAppearanceFocusedCell = false;
            grid.FocusRectStyle = DrawFocusRectStyle.CellFocus;
        }

        /// <summary>
        /// With no button held, sets the resize cursor inside the 8 px right and bottom border
        /// zones; while a drag is active, resizes the form by the mouse delta in the directions the
        /// cursor shows.
        /// </summary>
        private void grid_MouseMove(object sender, MouseEventArgs e)
        {
            var info = grid.CalcHitInfo(e.Location);
            if (info.HitTest == GridHitTest.RowEdge)
                this.Cursor = Cursors.Default;

            if (!resizing)
            {
                // A 400 px wide form treats x above 392 as its right border.
                bool cursorIsOnRightBorder = (e.X > Width - 8);
                bool cursorIsOnBottomBorder = (e.Y > Height - 8);
                Dock = DockStyle.Right;
                
                if (cursorIsOnRightBorder && cursorIsOnBottomBorder)
                {
                    gridControl1.Cursor = Cursors.SizeNWSE;
                }
                else if (cursorIsOnRightBorder)
                {
                    gridControl1.Cursor = Cursors.SizeWE;
                }
                else if (cursorIsOnBottomBorder)
                {
                    gridControl1.Cursor = Cursors.SizeNS;
                }
                else
                {
                    gridControl1.Cursor = Cursors.Default;
                }

                return;
            }
            
            int width = Size.Width;
            int height = Size.Height;

            // The cursor shape chosen before the drag decides which dimensions change; form moving
            // is switched off during a resize.
            if (gridControl1.Cursor.Equals(Cursors.SizeNWSE))
            {
                m_moveMode = MoveMode.None;
                    Size = new Size(width + (e.Location.X - last.X), height + (e.Location.Y - last.Y));
            }
            else if (gridControl1.Cursor.Equals(Cursors.SizeWE))
            {
                m_moveMode = MoveMode.None;
                    Size = new Size(width + (e.Location.X - last.X), height);
            }
            else if (gridControl1.Cursor.Equals(Cursors.SizeNS))
            {
                m_moveMode = MoveMode.None;
                    Size = new Size(width, (height + (e.Location.Y - last.Y)));
            }
            // Deltas are taken from the previous event, so the resize accumulates step by step.
            last = e.Location;
        }

        /// <summary>
        /// Selects the first row when a view gains focus.
        /// </summary>
        private void grid_GotFocus(object sender, EventArgs e)
        {
           ((GridView)sender).SelectRow(0);
        }

        /// <summary>
        /// Clears the highlight of the focused row when a view loses focus.
        /// </summary>
        private void grid_LostFocus(object sender, EventArgs e)
        {
            ((GridView)sender).UnselectRow(((GridView)sender).FocusedRowHandle);
        }

        /// <summary>
        /// Wired to gridControl1 and the main view; refits column 4, starts a form move unless a
        /// column resize is active, and records the start point for window resizing.
        /// </summary>
        private void grid_MouseDown(object sender, MouseEventArgs e)
        {
            var info = grid.CalcHitInfo(e.Location);
            FixColumnFourWidth();
            if (m_moveMode == MoveMode.None)
            {
                m_moveMode = MoveMode.MoveForm;
            }
            resizing = true;
            last = e.Location;
        }

        private void gridControl1_CursorChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Down on an expanded row puts its detail view at the first child.
        /// </summary>
        private void grid_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Down) && (grid.GetMasterRowExpanded(grid.FocusedRowHandle)))
            {
                (grid.GetDetailView(grid.FocusedRowHandle, 0) as GridView).MoveFirst();
            }
        }

        /// <summary>
        /// Wheel input focuses the main view, so the wheel scrolls it rather than a detail view.
        /// </summary>
        private void grid_MouseWheel(object sender, MouseEventArgs e)
        {
            grid.Focus();
        }
#pragma warning restore 693


        /// <summary>
        /// Moves the name column's MaxWidth by half of the width change since the stored option
        /// width, not below MinWidth, refits, then stores the new size: 450 stored and 500 now add
        /// 25.
        /// </summary>
        private void ResizeEndEx()
        {
            if (m_autoCompleteHelper.AutoCompleteCore.Options.HintListWidth > Width)
            {
                this.grid.Columns[3].MaxWidth = this.grid.Columns[3].MaxWidth - (m_autoCompleteHelper.AutoCompleteCore.Options.HintListWidth - Width) / 2;
            }
            else if (m_autoCompleteHelper.AutoCompleteCore.Options.HintListWidth < Width)
            {
                this.grid.Columns[3].MaxWidth = this.grid.Columns[3].MaxWidth + (Width - m_autoCompleteHelper.AutoCompleteCore.Options.HintListWidth) / 2;
            }
            if (this.grid.Columns[3].MaxWidth < this.grid.Columns[3].MinWidth)
            {
                this.grid.Columns[3].MaxWidth = this.grid.Columns[3].MinWidth;
            }
            this.FixWidth();
            // The stored size becomes the baseline for the next resize and the size used by the
            // next Show.
            m_autoCompleteHelper.AutoCompleteCore.Options.HintListWidth = Width;
            m_autoCompleteHelper.AutoCompleteCore.Options.HintListHeight = Height;
        }

        private void grid_RowStyle(object sender, RowStyleEventArgs e)
        {
            // Negative handles are not data rows; hints from scripts are drawn in green and other
            // styles keep the default colors.
            if (e.RowHandle > -1)
            {
               var hint = GetHintFromRow(grid.GetDataRow(e.RowHandle));
                if((hint != null)
                   && (hint.HintStyle != HintStyle.Default))
               {
                   switch(hint.HintStyle)
                   {
                       case HintStyle.HintFromScript: 
                            e.Appearance.ForeColor = Color.ForestGreen;
                           break;
                   }
               }
            }
        }

        /// <summary>
        /// Keeps column 4 filling the width of the main view and of each expanded detail view after
        /// the form is resized.
        /// </summary>
        private void AutoCompleteGridExForm_Resize(object sender, EventArgs e)
        {
            if(grid.Columns.Count > 0)
            {
                FixColumnFourWidth();
                for (int i = 0; i < grid.DataRowCount; i++)
                {
                    if (grid.GetMasterRowExpanded(i))
                    {
                        GridView view = (GridView)grid.GetDetailView(i, 0);
                        view.Columns[4].Width = layoutControl1.Width - view.Columns[0].Width - view.Columns[1].Width - view.Columns[3].Width - BOTTOM_HINTLIST_MARGIN;
                    }
                }
            }
        }

        /// <summary>
        /// Raises the detail height limit of every registered view, so expanded children are not
        /// cut to a small area.
        /// </summary>
        private void gridControl1_ViewRegistered(object sender, ViewOperationEventArgs e)
        {
            var customView = e.View as GridView;
            if (customView != null)
            {
                customView.DetailHeight = 1000;                
            } 
        }

        /// <summary>
        /// Builds the controls: five level nodes with templates gridView1 to gridView5, grid as
        /// main view inside a layout control, a 150 ms timer, and form size limits from 300×150 to
        /// 1000×700.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            GridLevelNode gridLevelNode1 = new GridLevelNode();
            GridLevelNode gridLevelNode2 = new GridLevelNode();
            GridLevelNode gridLevelNode3 = new GridLevelNode();
            GridLevelNode gridLevelNode4 = new GridLevelNode();
            GridLevelNode gridLevelNode5 = new GridLevelNode();
            this.gridView1 = new GridView();
            this.gridControl1 = new GridControl();
            this.gridView2 = new GridView();
            this.gridView3 = new GridView();
            this.gridView4 = new GridView();
            this.gridView5 = new GridView();
            this.grid = new GridView();
            this.m_resizeTimer = new System.Windows.Forms.Timer(this.components);
            this.layoutControl1 = new LayoutControl();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlItem2 = new LayoutControlItem();
            ((ISupportInitialize)(this.gridView1)).BeginInit();
            ((ISupportInitialize)(this.gridControl1)).BeginInit();
            ((ISupportInitialize)(this.gridView2)).BeginInit();
            ((ISupportInitialize)(this.gridView3)).BeginInit();
            ((ISupportInitialize)(this.gridView4)).BeginInit();
            ((ISupportInitialize)(this.gridView5)).BeginInit();
            ((ISupportInitialize)(this.grid)).BeginInit();
            ((ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // gridView1
            // 
            this.gridView1.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.CustomDrawCell += new RowCellCustomDrawEventHandler(this.grid_CustomDrawCell);
            this.gridView1.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.grid_CustomColumnDisplayText);
            // 
            // gridControl1
            // 
            this.gridControl1.EmbeddedNavigator.Appearance.Options.UseBorderColor = true;
            gridLevelNode1.LevelTemplate = this.gridView1;
            gridLevelNode1.RelationName = "Level1";
            gridLevelNode2.LevelTemplate = this.gridView2;
            gridLevelNode2.RelationName = "Level2";
            gridLevelNode3.LevelTemplate = this.gridView3;
            gridLevelNode3.RelationName = "Level3";
            gridLevelNode4.LevelTemplate = this.gridView4;
            gridLevelNode4.RelationName = "Level4";
            gridLevelNode5.LevelTemplate = this.gridView5;
            gridLevelNode5.RelationName = "Level5";
            this.gridControl1.LevelTree.Nodes.AddRange(new GridLevelNode[] {
            gridLevelNode1,
            gridLevelNode2,
            gridLevelNode3,
            gridLevelNode4,
            gridLevelNode5});
            this.gridControl1.Location = new Point(0, 0);
            this.gridControl1.MainView = this.grid;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new Size(440, 445);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.ViewCollection.AddRange(new BaseView[] {
            this.gridView2,
            this.gridView3,
            this.gridView4,
            this.gridView5,
            this.grid,
            this.gridView1});
            this.gridControl1.ViewRegistered += new ViewOperationEventHandler(this.gridControl1_ViewRegistered);
            this.gridControl1.CursorChanged += new EventHandler(this.gridControl1_CursorChanged);
            this.gridControl1.MouseDown += new MouseEventHandler(this.grid_MouseDown);
            // 
            // gridView2
            // 
            this.gridView2.BorderStyle = BorderStyles.NoBorder;
            this.gridView2.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
            this.gridView2.GridControl = this.gridControl1;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsView.ColumnAutoWidth = false;
            this.gridView2.CustomDrawCell += new RowCellCustomDrawEventHandler(this.grid_CustomDrawCell);
            this.gridView2.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.grid_CustomColumnDisplayText);
            // 
            // gridView3
            // 
            this.gridView3.BorderStyle = BorderStyles.NoBorder;
            this.gridView3.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
            this.gridView3.GridControl = this.gridControl1;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsView.ColumnAutoWidth = false;
            this.gridView3.CustomDrawCell += new RowCellCustomDrawEventHandler(this.grid_CustomDrawCell);
            this.gridView3.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.grid_CustomColumnDisplayText);
            // 
            // gridView4
            // 
            this.gridView4.BorderStyle = BorderStyles.NoBorder;
            this.gridView4.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
            this.gridView4.GridControl = this.gridControl1;
            this.gridView4.Name = "gridView4";
            this.gridView4.OptionsView.ColumnAutoWidth = false;
            this.gridView4.CustomDrawCell += new RowCellCustomDrawEventHandler(this.grid_CustomDrawCell);
            this.gridView4.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.grid_CustomColumnDisplayText);
            // 
            // gridView5
            // 
            this.gridView5.BorderStyle = BorderStyles.NoBorder;
            this.gridView5.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
            this.gridView5.GridControl = this.gridControl1;
            this.gridView5.Name = "gridView5";
            this.gridView5.OptionsView.ColumnAutoWidth = false;
            this.gridView5.CustomDrawCell += new RowCellCustomDrawEventHandler(this.grid_CustomDrawCell);
            this.gridView5.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.grid_CustomColumnDisplayText);
            // 
            // grid
            // 
            this.grid.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
            this.grid.GridControl = this.gridControl1;
            this.grid.Name = "grid";
            this.grid.OptionsBehavior.Editable = false;
            this.grid.OptionsCustomization.AllowColumnMoving = false;
            this.grid.OptionsDetail.AllowExpandEmptyDetails = true;
            this.grid.OptionsDetail.ShowDetailTabs = false;
            this.grid.OptionsDetail.SmartDetailExpandButtonMode = DetailExpandButtonMode.AlwaysEnabled;
            this.grid.OptionsView.ColumnAutoWidth = false;
            this.grid.OptionsView.ShowColumnHeaders = false;
            this.grid.OptionsView.ShowGroupPanel = false;
            this.grid.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            this.grid.OptionsView.ShowIndicator = false;
            this.grid.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            this.grid.SynchronizeClones = false;
            this.grid.CustomDrawCell += new RowCellCustomDrawEventHandler(this.grid_CustomDrawCell);
            this.grid.RowStyle += new RowStyleEventHandler(this.grid_RowStyle);
            this.grid.MasterRowExpanded += new CustomMasterRowEventHandler(this.grid_MasterRowExpanded);
            this.grid.FocusedRowChanged += new FocusedRowChangedEventHandler(this.grid_FocusedRowChanged);
            this.grid.CellValueChanged += new CellValueChangedEventHandler(this.grid_CellValueChanged);
            this.grid.RowLoaded += new RowEventHandler(this.grid_RowLoaded);
            this.grid.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.grid_CustomColumnDisplayText);
            this.grid.KeyDown += new KeyEventHandler(this.grid_KeyDown);
            this.grid.MouseDown += new MouseEventHandler(this.grid_MouseDown);
            this.grid.MouseUp += new MouseEventHandler(this.grid_MouseUp);
            this.grid.MouseWheel += new MouseEventHandler(this.grid_MouseWheel);
            this.grid.MouseMove += new MouseEventHandler(this.grid_MouseMove);
            this.grid.Click += new EventHandler(this.grid_Click);
            this.grid.DoubleClick += new EventHandler(this.grid_DoubleClick);
            this.grid.LostFocus += new EventHandler(this.grid_LostFocus);
            this.grid.GotFocus += new EventHandler(this.grid_GotFocus);
            // 
            // m_resizeTimer
            // 
            this.m_resizeTimer.Interval = 150;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.gridControl1);
            this.layoutControl1.Dock = DockStyle.Fill;
            this.layoutControl1.Location = new Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(0);
            this.layoutControl1.Name = "AutocompleteGridExForm2layoutControl1ConvertedLayout";
            this.layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new Size(440, 445);
            this.layoutControl1.TabIndex = 2;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem2});
            this.layoutControlGroup1.Location = new Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new Size(440, 445);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.gridControl1;
            this.layoutControlItem2.Location = new Point(0, 0);
            this.layoutControlItem2.Name = "gridControl1item";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlItem2.Size = new Size(440, 445);
            this.layoutControlItem2.TextSize = new Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // AutoCompleteGridExForm
            // 
            this.AllowDraggingByPageCategory = DefaultBoolean.False;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(440, 445);
            this.Controls.Add(this.layoutControl1);
            this.MaximumSize = new Size(1000, 700);
            this.MinimumSize = new Size(300, 150);
            this.Name = "AutoCompleteGridExForm";
            this.ShowInTaskbar = false;
            this.Text = "AutocompleteGridExForm2";
            this.Resize += new EventHandler(this.AutoCompleteGridExForm_Resize);
            ((ISupportInitialize)(this.gridView1)).EndInit();
            ((ISupportInitialize)(this.gridControl1)).EndInit();
            ((ISupportInitialize)(this.gridView2)).EndInit();
            ((ISupportInitialize)(this.gridView3)).EndInit();
            ((ISupportInitialize)(this.gridView4)).EndInit();
            ((ISupportInitialize)(this.gridView5)).EndInit();
            ((ISupportInitialize)(this.grid)).EndInit();
            ((ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion Methods

        #region Nested types

        /// <summary>
        /// Waits for a hint's children and then hands hint and target view to the callback; it
        /// subscribes before starting the load so the finish event is not missed.
        /// </summary>
        private class ChildsLoader
        {
            private readonly IHint m_parentHint;
            private readonly GridView m_gridExTable;
            private readonly ProcessChildHintsMethod m_processChildHints;

            public ChildsLoader(IHint parentHint, GridView gridExTable, ProcessChildHintsMethod processChildHints)
            {
                m_parentHint = parentHint;
                m_gridExTable = gridExTable;
                m_processChildHints = processChildHints;
            }

            public void BeginChildsLoading()
            {
                m_parentHint.OnFinishChildsLoading += OnFinishChildsLoading;
                m_parentHint.BeginChildsLoading();
            }

            private void OnFinishChildsLoading(object sender, EventArgs e)
            {
                var hint = (IHint)sender;
                // Unsubscribes on the first notification, so the callback runs once per loader on
                // whatever thread raised the event.
                hint.OnFinishChildsLoading -= OnFinishChildsLoading;
                m_processChildHints(hint, m_gridExTable);
            }
        }

        /// <summary>
        /// Row cell value that compares hints by sort priority in this item's collection; a
        /// non-matching argument compares as equal.
        /// </summary>
        internal class HintSortPriorityItem : IComparable
        {
            private readonly IHint m_hint;
            private readonly HintCollection m_hintCollection;

            internal HintSortPriorityItem(IHint hint, HintCollection hintCollection)
            {
                m_hint = hint;
                m_hintCollection = hintCollection;
            }

            public int CompareTo(object obj)
            {
                var other = obj as HintSortPriorityItem;
                if (other == null)
                {
                    return 0;
                }
                return m_hint.GetSortPriority(m_hintCollection).CompareTo(other.m_hint.GetSortPriority(m_hintCollection));
            }
        }

        /// <summary>
        /// Row cell value wrapping a hint; GetHintFromRow unwraps it, and comparisons defer to the
        /// hint's own IComparable.
        /// </summary>
        internal class HintComparableItem : IComparable
        {
            private readonly IHint m_hint;

            internal HintComparableItem(IHint hint)
            {
                m_hint = hint;
            }

            public IHint Hint
            {
                get { return m_hint; }
            }

            public int CompareTo(object obj)
            {
                var other = obj as HintComparableItem;
                if (other == null)
                {
                    return 0;
                }
                return ((IComparable)Hint).CompareTo(other.Hint);
            }
        }

        /// <summary>
        /// Display order: higher sort priority first, then type order, then the hints' own
        /// comparison; a null second hint throws.
        /// </summary>
        public class DisplayHintComparer : IComparer<IHint>
        {
            private const int UNDEFINED_INDEX = -1;
            private readonly HintCollection m_hintCollection;

            public DisplayHintComparer(HintCollection hintCollection)
            {
                m_hintCollection = hintCollection;
            }

            public int Compare(IHint hint, IHint other)
            {
                if (other == null)
                {
                    throw new ArgumentNullException("other");
                }
                // Priority is negated, so a priority of 5 comes before 3.
                int result = -ComparePriority(hint, other);
                if (result == 0)
                {
                    result = CompareType(hint, other);
                }
                if (result == 0)
                {
                    result = ((IComparable)hint).CompareTo(other);
                }
                return result;
            }

            /// <summary>
            /// A null other compares as equal here.
            /// </summary>
            public int ComparePriority(IHint hint, IHint other)
            {
                if (other == null)
                {
                    return 0;
                }
                return hint.GetSortPriority(m_hintCollection).CompareTo(other.GetSortPriority(m_hintCollection));
            }

            /// <summary>
            /// Defined indexes sort before -1: 2 against -1 gives -1, so 2 comes first; two defined
            /// indexes compare numerically.
            /// </summary>
            private static int CompareSortIndexes(int thisSortIndex, int otherSortIndex)
            {
                int result = (thisSortIndex == UNDEFINED_INDEX).CompareTo(otherSortIndex == UNDEFINED_INDEX);
                if (result == 0)
                {
                    return thisSortIndex.CompareTo(otherSortIndex);
                }
                return result;
            }

            /// <summary>
            /// Orders by the context's type sort index, then the HintType value, then parent type
            /// when either hint has no parent, then, for two databases, the hints' own comparison,
            /// and finally the parent display names in current-culture order.
            /// </summary>
            public int CompareType(IHint hint, IHint other)
            {
                int result = CompareSortIndexes(GridExFormHelper.GetHintTypeSortIndex(m_hintCollection.ActiveContext, hint.HintType),
                                                GridExFormHelper.GetHintTypeSortIndex(m_hintCollection.ActiveContext, other.HintType));
                if (result != 0)
                {
                    return result;
                }
                result = hint.HintType.CompareTo(other.HintType);
                if (result != 0)
                {
                    return result;
                }

                HintType parentType = HintType.None;
                if (hint.Parent != null)
                {
                    parentType = hint.Parent.HintType;
                }
                HintType otherParentType = HintType.None;
                if (other.Parent != null)
                {
                    otherParentType = other.Parent.HintType;
                }
                if (parentType == HintType.None || otherParentType == HintType.None)
                {
                    return parentType.CompareTo(otherParentType);
                }

                if (hint.HintType == HintType.Database && other.HintType == HintType.Database)
                {
                    result = ((IComparable)hint).CompareTo(other);
                    if (result != 0)
                    {
                        return result;
                    }
                }

                string parentName = string.Empty;
                if (hint.Parent != null)
                {
                    parentName = hint.Parent.DisplayName;
                }
                string otherParentName = string.Empty;
                if (other.Parent != null)
                {
                    otherParentName = other.Parent.DisplayName;
                }
                return string.Compare(parentName, otherParentName, StringComparison.CurrentCulture);
            }
        }

        /// <summary>
        /// Same three-step order as DisplayHintComparer, built from the wrapper items that are
        /// stored in rows.
        /// </summary>
        private class DisplayHint : IComparable<DisplayHint>
        {
            private readonly IHint m_hint;
            private readonly HintSortPriorityItem m_hintSortPriority;
            private readonly DisplayHintType m_displayHintType;
            private readonly HintComparableItem m_hintComparableItem;

            internal DisplayHint(IHint hint, HintCollection hintCollection)
            {
                m_hint = hint;
                m_hintSortPriority = new HintSortPriorityItem(m_hint, hintCollection);
                m_displayHintType = new DisplayHintType(m_hint, hintCollection.ActiveContext);
                m_hintComparableItem = new HintComparableItem(m_hint);
            }

            internal IHint Hint
            {
                get { return m_hint; }
            }

            public int CompareTo(DisplayHint other)
            {
                if (other == null)
                {
                    throw new ArgumentNullException("other");
                }
                int result = -m_hintSortPriority.CompareTo(other.m_hintSortPriority);
                if (result == 0)
                {
                    result = m_displayHintType.CompareTo(other.m_displayHintType);
                }
                if (result == 0)
                {
                    result = m_hintComparableItem.CompareTo(other.m_hintComparableItem);
                }
                return result;
            }
        }

        /// <summary>
        /// These delegate types let methods pass themselves to Invoke and BeginInvoke, which
        /// require a concrete delegate type.
        /// </summary>
        private delegate void HideMethod(bool hideByUser);

        private delegate bool IsLoadingModeMethod();

        /// <summary>
        /// Drag state for the form: nothing, moving the form, or resizing a column.
        /// </summary>
        private enum MoveMode
        {
            None = 0,
            MoveForm = 1,
            ResizeColumn = 2,
        }

        private delegate void ParameterlessMethod();

        private delegate void ProcessChildHintsMethod(IHint hint, GridView gridExTable);

        private delegate void ProcessHintsMethod(IEnumerable<IHint> hints, HintCollection hintCollection, GridView gridExTable);

        private delegate void ProcessHintsUpdate(HintCollectionUpdateEventArgs eventArgs);

        /// <summary>
        /// Values of m_isSelectedByUser; IsSelectedCurrentRow accepts a SelectedBySystem row only
        /// under partial-name conditions.
        /// </summary>
        private enum RowSelectionType
        {
            NotSelected = 0,
            SelectedByUser = 1,
            SelectedBySystem = 2,
        }

        private delegate void SetLoadingModeMethod(bool value);

        #endregion Nested types
    }
}
