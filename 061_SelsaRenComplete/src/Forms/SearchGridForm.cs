/*
 * Provides a search dialog over result grids whose data, selection and highlighting all come from
 * delegates supplied by the host, usually through GetForm, which keeps one live instance. Each
 * button click first builds a SearchEngine from the current control values. Whole-grid data is
 * cached under a key of data handle, scope and active tab. Next/Prev then asks the engine for one
 * match from the start location, and Highlight all collects every match grouped per grid. Both
 * report results only through HighlightResultCell and ClearHighlight.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Properties;
using SelsaRen.Complete.SearchGrid;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using DevExpress.Skins.XtraForm;

namespace SelsaRen.Complete.Forms
{
    public class SearchGridForm : XtraForm
    {
        /// <summary>
        /// Single shared instance handed out by GetForm; it is replaced only once it is null or
        /// disposed.
        /// </summary>
        private static SearchGridForm s_instance;

        /// <summary>
        /// Only stores the given object in m_SearchGridHelper; no delegates are set, so they must
        /// be assigned through the properties before any button is used.
        /// </summary>
        public SearchGridForm(object Handle)
        {
            m_SearchGridHelper = Handle;
            InitializeComponent();
        }

        /// <summary>
        /// Leaves every delegate null; callers must set the properties before searching.
        /// </summary>
        public SearchGridForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wires the host callbacks used for data access and highlighting; GetEndLocation and
        /// GetSelectedBlocks are not set here and stay null.
        /// </summary>
        public SearchGridForm(
            Action<int, List<Point>> highlightResultCell,
            Func<IntPtr> getCurrentDataHandle,
            Func<DataSet> getResults,
            Action clearHighlight,
            Func<DataSet> getSelectedCells,
            Func<Point> getStartLocation,
            Func<int> getActiveResultsTableIndex)
        {
            InitializeComponent();

            HighlightResultCell = highlightResultCell;
            GetCurrentDataHandle = getCurrentDataHandle;
            GetResults = getResults;
            ClearHighlight = clearHighlight;
            GetSelectedCells = getSelectedCells;
            GetStartLocation = getStartLocation;
            GetActiveResultsTableIndex = getActiveResultsTableIndex;
        }

        public Action ClearHighlight { get; set; }

        public Func<int> GetActiveResultsTableIndex { get; set; }

        public Func<IntPtr> GetCurrentDataHandle { get; set; }

        public Func<Point> GetEndLocation { get; set; }

        public Func<DataSet> GetResults { get; set; }

        public Func<List<object>> GetSelectedBlocks { get; set; }

        public Func<DataSet> GetSelectedCells { get; set; }

        public Func<Point> GetStartLocation { get; set; }

        /// <summary>
        /// Receives a grid index and the cells to mark, each as a Point whose X is the column and Y
        /// is the row.
        /// </summary>
        public Action<int, List<Point>> HighlightResultCell { get; set; }
        /// <summary>
        /// Returns the live shared form, creating it when there is none or it was disposed; when an
        /// instance already exists, the delegates passed in this call are ignored and the existing
        /// ones stay in effect.
        /// </summary>
        public static SearchGridForm GetForm(
            Action<int, List<Point>> highlightResultCell,
            Func<IntPtr> getCurrentDataHandle,
            Func<DataSet> getResults,
            Action clearHighlight,
            Func<DataSet> getSelectedCells,
            Func<Point> getStartLocation,
            Func<int> getActiveResultsTableIndex)
        {
            if (s_instance == null || s_instance.IsDisposed)
            {
                s_instance = new SearchGridForm(
                    highlightResultCell,
                    getCurrentDataHandle,
                    getResults,
                    clearHighlight,
                    getSelectedCells,
                    getStartLocation,
                    getActiveResultsTableIndex);
                return s_instance;
            }
            if (s_instance != null)
                return s_instance;
            return null;
        }

        /// <summary>
        /// Replaces the default DevExpress border painter with FormPainterIconHelper for this form.
        /// </summary>
        protected override FormPainter CreateFormBorderPainter()
        {
            return new FormPainterIconHelper(this, LookAndFeel);
        }

        /// <summary>
        /// Converts matches into (column, row) points and sends them to the host in one call;
        /// Matches must not be empty, because the non-current-grid branch reads Matches[0].
        /// </summary>
        protected void HighlightMatches(
            List<GridMatch> Matches,
            CellPosition currentSelection = null)
        {
            // The combo's selected index is cast straight to SearchTarget, so the combo item order
            // and the enum order must stay aligned.
            var searchTarget = (SearchTarget)cbSearchTarget.SelectedIndex;
            var newSelection = new List<Point>();
            foreach (var match in Matches)
            {
                newSelection.Add(new Point(match.ColumnIndex, match.RowIndex));
            }
            //Results grids
            if (searchTarget == SearchTarget.CurrentGrid)
            {
                // Highlighting the cell in the same results tab
                var activeResultsTableIndex = GetActiveResultsTableIndex.Invoke();
                // In current-grid mode every point goes to the active tab, whatever grid index the
                // matches carry.
                HighlightResultCell.Invoke(activeResultsTableIndex, newSelection);
            }
            else
            {
                // Highlighting the cell in the grid where the search hit the target
                HighlightResultCell.Invoke(Matches[0].GridIndex, newSelection);
            }
        }

        /// <summary>
        /// Counts and highlights every match for the current options, grouped by the grid each
        /// match lies in.
        /// </summary>
        private void btnHighlightAll_Click(object sender, EventArgs e)
        {
            var Searcher = GetSearchEngineFromUI();

            if (Searcher != null && Searcher.DataSource != null)
            {
                var telemetry = Telemetry.Instance;
                telemetry.FeatureEnter("Results Search", "Highlight all",
                    new Dictionary<string, string>
                    {
                        { "MatchingType", Searcher.MatchType.ToString() },
                        { "MatchCase", chkCaseSensitive.Checked.ToString() },
                        { "MatchWholeCell", chkCaseWhole.Checked.ToString() },
                        { "LookIn", Searcher.Target.ToString() }
                    });

                lblCount.Visibility
                            = LayoutVisibility.Always;

                // Refetches the data source even when GetSearchEngineFromUI returned a cached one,
                // so Highlight all always searches current data.
                Searcher.DataSource = GetDataSource(Searcher.Target);

                if (Searcher.DataSource == null)
                {
                    return; // Handling if the selected global source is empty;
                }

                // FindAll yields one group per grid; the nested loop adds up all group sizes, e.g.
                // groups of 3 and 0 give 3 and the label "Found total of : 3 matches".
                var Matches = Searcher.FindAll();
                var TotalMatchesCount = 0;

                foreach (var match in Matches)
                {
                    foreach (var m in match)
                        TotalMatchesCount++;
                }

                if (TotalMatchesCount == 0)
                {
                    lblCount.Text = " ";
                    MetroMessage.Info(this, "No matches are found");
                    return;
                }
                else
                {
                    if (TotalMatchesCount == 1)
                        lblCount.Text = "Found total of : " + TotalMatchesCount + " match";
                    else
                        lblCount.Text = "Found total of : " + TotalMatchesCount + " matches";
                }

                CellPosition Selection = null;
                if (Searcher.Target == SearchTarget.GridSelection)
                {
                    Selection = GetCurrentPosition(true);
                }

                // Clearing happens before highlighting, so the new highlights are not wiped out
                // along with the old ones.
                if (chkClearPrevSelection.Checked)
                    ClearGridSelection();

                // I've arranged the items to be highlighted according to the grids they are in.
                foreach (var Grid in Matches)
                {
                    // Empty groups are skipped because HighlightMatches reads the first element of
                    // its list.
                    if (Grid.Count > 0)
                    {
                        HighlightMatches(Grid, Selection);
                    }

                }
                BringToFront();
            }
            else
            {
                // Reached when the filter is invalid or no data source was found; the limitation
                // notice shows only if GetDataSource has flagged an empty first table.
                if (m_LoadedDataLimit)
                    MetroMessage.Info(this, GuiStrings.SEARCH_GRID_LIMITATION);

                lblCount.Visibility
                    = LayoutVisibility.Never;
            }
        }

        /// <summary>
        /// Searches forward from the host's start location.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            FindMatch(MatchDirection.Next);
        }

        /// <summary>
        /// Searches backward from the host's start location.
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            FindMatch(MatchDirection.Previous);
        }

        private void ClearGridSelection()
        {
            ClearHighlight.Invoke();
        }

        /// <summary>
        /// Finds a single match in the given direction from the host's current location, highlights
        /// it and brings the form forward.
        /// </summary>
        private void FindMatch(MatchDirection Direction)
        {
            var Searcher = GetSearchEngineFromUI();
            if (Searcher != null && Searcher.DataSource != null)
            {
                var telemetry = Telemetry.Instance;
                telemetry.FeatureEnter("Results Search", "Search next-prev",
                    new Dictionary<string, string>
                    {
                        { "MatchingType", Searcher.MatchType.ToString() },
                        { "MatchCase", chkCaseSensitive.Checked.ToString() },
                        { "MatchWholeCell", chkCaseWhole.Checked.ToString() },
                        { "LookIn", Searcher.Target.ToString() }
                    });

                Searcher.Direction = Direction;
                var Position = GetCurrentPosition(false);
                // Row and column are converted to int before they are passed to the engine.
                var Match = Searcher.Find(Position.GridIndex, Convert.ToInt32(Position.RowIndex), Convert.ToInt32(Position.ColumnIndex));

                // On no match the method returns before clearing, so the previous highlight stays
                // visible along with the beginning or end message.
                if (Match == null || !Match.Found)
                {
                    if (Direction == MatchDirection.Previous)
                        MetroMessage.Info(this, "You reached the beginning of the grid");
                    else
                        MetroMessage.Info(this, "You reached the end of the grid");

                    return;
                }

                if (chkClearPrevSelection.Checked)
                    ClearGridSelection();

                List<GridMatch> Matches = new List<GridMatch>();

                // The found match's column is increased by one before it is used, so both
                // HighlightMatches and ScrollTo receive the shifted column.
                Match.ColumnIndex++;

                Matches.Add(Match);

                HighlightMatches(Matches);

                ScrollTo(Match.GridIndex, Match.RowIndex, Match.ColumnIndex);

                BringToFront();
            }
            else
            {
                if (m_LoadedDataLimit)
                    MetroMessage.Info(this, GuiStrings.SEARCH_GRID_LIMITATION);
            }
        }

        /// <summary>
        /// Builds a position from the host's start location, with X used as the column and Y as the
        /// row.
        /// </summary>
        private CellPosition GetCurrentPosition(bool IncludeAllBlocks)
        {
            var Location = GetStartLocation.Invoke();

            return new CellPosition
            {
                ColumnIndex = Location.X,
                RowIndex = Location.Y
            };
        }

        /// <summary>
        /// Folds the matches into a bounding box: the smallest row and column go into the result,
        /// the largest go into MaxRow, and height and width are their differences. Starting values
        /// come from a default CellPosition. Passing null makes the foreach throw, so a list is
        /// required.
        /// </summary>
        private CellPosition GetCurrentPositionM(List<GridMatch> Matches = null)
        {
            var MatchTarget = new CellPosition();

            var MaxRow = new CellPosition();

            foreach (var match in Matches)
            {
                MatchTarget.RowIndex = Math.Min(
                    MatchTarget.RowIndex,
                    match.RowIndex);

                MatchTarget.ColumnIndex = Math.Min(
                    MatchTarget.ColumnIndex,
                    match.ColumnIndex);

                MaxRow.RowIndex = Math.Max(
                    MaxRow.RowIndex,
                    match.RowIndex);

                MaxRow.ColumnIndex = Math.Max(
                    MaxRow.ColumnIndex,
                    match.ColumnIndex);
            }

            MatchTarget.SelectionHeight =
                MaxRow.RowIndex - MatchTarget.RowIndex;

            MatchTarget.SelectionWidth =
                MaxRow.ColumnIndex - MatchTarget.ColumnIndex;

            return MatchTarget;
        }

        /// <summary>
        /// Turns the host's data handle into its decimal string so it can be part of the cache key.
        /// </summary>
        private string GetDataHandle()
        {
            return GetCurrentDataHandle.Invoke().ToString();
        }

        /// <summary>
        /// Data source reused by GetSearchEngineFromUI while the cache key in m_LastDataHandle is
        /// unchanged.
        /// </summary>
        private object m_LastDataSource;

        /// <summary>
        /// Starts empty, and every real key contains "|", so the first whole-grid search always
        /// fetches its data.
        /// </summary>
        private string m_LastDataHandle = "";

        private object m_SearchGridHelper;

        /// <summary>
        /// Set by GetDataSource when the first results table has no rows; it controls whether the
        /// search-limitation message appears.
        /// </summary>
        private bool m_LoadedDataLimit = false;

        /// <summary>
        /// Picks the data to search for a scope: the host's selected cells for a selection, the
        /// active tab's table for the current grid, and otherwise the whole DataSet.
        /// </summary>
        private object GetDataSource(SearchTarget target)
        {
            if (target == SearchTarget.GridSelection)
            {
                return GetSelectedCells.Invoke();
            }

            // Reads Tables[0], so the host's DataSet must contain at least one table or this
            // indexing throws.
            var DataSet = GetResults.Invoke();

            // Set flag if the first table is empty
            if (DataSet.Tables[0].Rows.Count == 0)
            {
                m_LoadedDataLimit = true;
                return null;
            }

            if (target == SearchTarget.CurrentGrid)
            {

                var GridIndex = GetActiveResultsTableIndex.Invoke();

                // A negative active index falls back to searching the whole DataSet.
                if (GridIndex >= 0)
                {
                    return DataSet.Tables[GridIndex];
                }
            }

            return DataSet;
        }

        /// <summary>
        /// Builds the engine from the control values and returns null when the filter fails
        /// validation, so callers treat a null engine as "nothing to search".
        /// </summary>
        private SearchEngine GetSearchEngineFromUI(bool IgnoreDatasource = false)
        {
            var Engine = new SearchEngine
            {
                Filter = txtFilter.Text,
                MatchCase = chkCaseSensitive.Checked,
                MatchWholeCell = chkCaseWhole.Checked,

                Target = (SearchTarget)cbSearchTarget.SelectedIndex,
            };

            // Getting the match type
            if (radioGroup1.SelectedIndex == 0)
            {
                // Radio index 0, 1 and 2 follow the item order Text, Wild cards, Regular
                // expressions set in InitializeComponent; with no item selected, MatchType keeps
                // the engine's default.
                Engine.MatchType = MatchingTypes.Text;
            }
            else if (radioGroup1.SelectedIndex == 1)
            {
                Engine.MatchType = MatchingTypes.WildCards;
            }
            else if (radioGroup1.SelectedIndex == 2)
            {
                Engine.MatchType = MatchingTypes.Regex;
            }

            if (!Engine.ValidateFilter())
            {
                MetroMessage.Info(this, Engine.FilterInvalidMessage);
                return null;
            }

            // Fills the datasource unless it is ignored. When searching the results grids the datasource
            // is only recollected if the datahandle of the window changed, so it won't be wastefull in resources.
            if (!IgnoreDatasource)
            {
                // if the source is a grid selection then this will be different
                if (Engine.Target == SearchTarget.GridSelection)
                {
                    // Selections are always fetched fresh, and a new GUID is stored as the key so
                    // the next whole-grid search cannot hit the cache.
                    Engine.DataSource = m_LastDataSource = GetDataSource(Engine.Target);
                    m_LastDataHandle = Guid.NewGuid().ToString();
                }
                else // Whole data of the table or window
                {
                    // For example, handle 1234 on the current grid with tab 2 gives
                    // "1234|CurrentGrid|2"; switching tab or scope changes the key and forces a
                    // fetch.
                    var CurrentHandle = GetDataHandle() + "|" + Engine.Target + "|" + GetActiveResultsTableIndex.Invoke();

                    // The cache is keyed on the window's data handle, the scope and the active results
                    // tab. New results under the same handle keep returning the previously collected data source.
                    if (m_LastDataHandle == CurrentHandle)
                    {
                        Engine.DataSource = m_LastDataSource;
                    }
                    else
                    {
                        Engine.DataSource = m_LastDataSource = GetDataSource(Engine.Target);
                        m_LastDataHandle = CurrentHandle;
                    }
                }
            }

            return Engine;
        }

        /// <summary>
        /// Opens the search help topic through the shell; a failure is shown to the user and then
        /// rethrown.
        /// </summary>
        private void helpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(
                    SelsaRen.Complete.Properties.HelpUrls.TOPIC_SEARCH_RESULTS_GRID);
            }
            catch (Exception ex)
            {
                MetroMessage.Info(this, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// The case and whole-cell options stay enabled only for plain Text matching (radio index
        /// 0) and are disabled for wildcards and regex.
        /// </summary>
        private void rbtnType_CheckedChanged(object sender, EventArgs e)
        {
            chkCaseSensitive.Enabled = chkCaseWhole.Enabled = radioGroup1.SelectedIndex == 0;
        }

        private void ScrollTo(int GridIndex, int RowIndex, int ColumnIndex) { }

        /// <summary>
        /// Escape closes the dialog; KeyPreview is set in InitializeComponent, so the key is seen
        /// even while a child editor has focus.
        /// </summary>
        private void SearchGridForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// Defaults the scope to the first combo item, "Current results grid".
        /// </summary>
        private void SearchGridForm_Load(object sender, EventArgs e)
        {
            cbSearchTarget.SelectedIndex = 0;
        }

        private IContainer components = null;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControl SearchGridForm2layoutControl2ConvertedLayout;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem layoutControlItem1;
        private TextEdit txtFilter;
        private LayoutControlItem layoutControlItem2;
        /// <summary>
        /// Item order defines the index that GetSearchEngineFromUI maps to MatchType.
        /// </summary>
        private RadioGroup radioGroup1;
        private LayoutControlItem layoutControlItem3;
        private CheckEdit chkCaseSensitive;
        private CheckEdit chkCaseWhole;
        private SimpleLabelItem simpleLabelItem1;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem5;
        /// <summary>
        /// Item order defines the index cast to SearchTarget by the handlers.
        /// </summary>
        private ComboBoxEdit cbSearchTarget;
        private LayoutControlItem layoutControlItem6;
        private CheckEdit chkClearPrevSelection;
        private LayoutControlItem layoutControlItem7;
        /// <summary>
        /// Hidden until a Highlight all runs with a data source, and hidden again when one fails
        /// for lack of data.
        /// </summary>
        private SimpleLabelItem lblCount;
        private SimpleButton btnPrev;
        private SimpleButton btnNext;
        private SimpleButton btnHighlightAll;
        private LayoutControlItem layoutControlItem8;
        private LayoutControlItem layoutControlItem9;
        private LayoutControlItem layoutControlItem10;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem3;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the nested layout: an outer docked layout control hosts layoutControl1, which
        /// holds the editors and buttons. Each component's BeginInit and EndInit bracket its
        /// property setup. The button click, help, KeyUp and Load handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl1 = new LayoutControl();
            txtFilter = new TextEdit();
            radioGroup1 = new RadioGroup();
            chkCaseSensitive = new CheckEdit();
            chkCaseWhole = new CheckEdit();
            cbSearchTarget = new ComboBoxEdit();
            chkClearPrevSelection = new CheckEdit();
            btnPrev = new SimpleButton();
            btnNext = new SimpleButton();
            btnHighlightAll = new SimpleButton();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem2 = new LayoutControlItem();
            layoutControlItem3 = new LayoutControlItem();
            simpleLabelItem1 = new SimpleLabelItem();
            layoutControlItem6 = new LayoutControlItem();
            layoutControlItem7 = new LayoutControlItem();
            layoutControlItem8 = new LayoutControlItem();
            layoutControlItem4 = new LayoutControlItem();
            layoutControlItem5 = new LayoutControlItem();
            emptySpaceItem1 = new EmptySpaceItem();
            lblCount = new SimpleLabelItem();
            layoutControlItem9 = new LayoutControlItem();
            layoutControlItem10 = new LayoutControlItem();
            emptySpaceItem2 = new EmptySpaceItem();
            emptySpaceItem3 = new EmptySpaceItem();
            SearchGridForm2layoutControl2ConvertedLayout = new LayoutControl();
            layoutControlGroup2 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            ((ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((ISupportInitialize)txtFilter.Properties).BeginInit();
            ((ISupportInitialize)radioGroup1.Properties).BeginInit();
            ((ISupportInitialize)chkCaseSensitive.Properties).BeginInit();
            ((ISupportInitialize)chkCaseWhole.Properties).BeginInit();
            ((ISupportInitialize)cbSearchTarget.Properties).BeginInit();
            ((ISupportInitialize)chkClearPrevSelection.Properties).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            ((ISupportInitialize)simpleLabelItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem6).BeginInit();
            ((ISupportInitialize)layoutControlItem7).BeginInit();
            ((ISupportInitialize)layoutControlItem8).BeginInit();
            ((ISupportInitialize)layoutControlItem4).BeginInit();
            ((ISupportInitialize)layoutControlItem5).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)lblCount).BeginInit();
            ((ISupportInitialize)layoutControlItem9).BeginInit();
            ((ISupportInitialize)layoutControlItem10).BeginInit();
            ((ISupportInitialize)emptySpaceItem2).BeginInit();
            ((ISupportInitialize)emptySpaceItem3).BeginInit();
            ((ISupportInitialize)SearchGridForm2layoutControl2ConvertedLayout).BeginInit();
            SearchGridForm2layoutControl2ConvertedLayout.SuspendLayout();
            ((ISupportInitialize)layoutControlGroup2).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(txtFilter);
            layoutControl1.Controls.Add(radioGroup1);
            layoutControl1.Controls.Add(chkCaseSensitive);
            layoutControl1.Controls.Add(chkCaseWhole);
            layoutControl1.Controls.Add(cbSearchTarget);
            layoutControl1.Controls.Add(chkClearPrevSelection);
            layoutControl1.Controls.Add(btnPrev);
            layoutControl1.Controls.Add(btnNext);
            layoutControl1.Controls.Add(btnHighlightAll);
            layoutControl1.Location = new Point(12, 12);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(79, 176, 450, 400);
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new Size(464, 184);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // txtFilter
            // 
            txtFilter.Location = new Point(83, 2);
            txtFilter.Name = "txtFilter";
            txtFilter.Size = new Size(379, 20);
            txtFilter.StyleController = layoutControl1;
            txtFilter.TabIndex = 4;
            // 
            // radioGroup1
            // 
            radioGroup1.AutoSizeInLayoutControl = true;
            radioGroup1.Location = new Point(77, 26);
            radioGroup1.Name = "radioGroup1";
            radioGroup1.Properties.Appearance.BackColor = Color.Transparent;
            radioGroup1.Properties.Appearance.Options.UseBackColor = true;
            radioGroup1.Properties.BorderStyle = BorderStyles.NoBorder;
            radioGroup1.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            radioGroup1.Properties.Items.AddRange(new RadioGroupItem[]
            {
                new RadioGroupItem(null, "Text"),
                new RadioGroupItem(null, "Wild cards"),
                new RadioGroupItem(null, "Regular expressions")
            });
            radioGroup1.Properties.ItemsLayout = RadioGroupItemsLayout.Column;
            radioGroup1.Size = new Size(385, 23);
            radioGroup1.StyleController = layoutControl1;
            radioGroup1.TabIndex = 5;
            // 
            // chkCaseSensitive
            // 
            chkCaseSensitive.Location = new Point(82, 53);
            chkCaseSensitive.Name = "chkCaseSensitive";
            chkCaseSensitive.Properties.Caption = "Match case";
            chkCaseSensitive.Size = new Size(87, 19);
            chkCaseSensitive.StyleController = layoutControl1;
            chkCaseSensitive.TabIndex = 6;
            // 
            // chkCaseWhole
            // 
            chkCaseWhole.Location = new Point(173, 53);
            chkCaseWhole.Name = "chkCaseWhole";
            chkCaseWhole.Properties.Caption = "Match whole cell content";
            chkCaseWhole.Size = new Size(289, 19);
            chkCaseWhole.StyleController = layoutControl1;
            chkCaseWhole.TabIndex = 7;
            // 
            // cbSearchTarget
            // 
            cbSearchTarget.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            cbSearchTarget.Location = new Point(83, 76);
            cbSearchTarget.Name = "cbSearchTarget";
            cbSearchTarget.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton(ButtonPredefines.Combo)
            });
            cbSearchTarget.Properties.Items.AddRange(new object[]
            {
                "Current results grid ",
                "Current results grid selection",
                "All results grid(s)"
            });
            cbSearchTarget.Size = new Size(379, 20);
            cbSearchTarget.StyleController = layoutControl1;
            cbSearchTarget.TabIndex = 8;
            // 
            // chkClearPrevSelection
            // 
            chkClearPrevSelection.Location = new Point(82, 100);
            chkClearPrevSelection.Name = "chkClearPrevSelection";
            chkClearPrevSelection.Properties.Caption = "Clear previous grid selection";
            chkClearPrevSelection.Size = new Size(190, 19);
            chkClearPrevSelection.StyleController = layoutControl1;
            chkClearPrevSelection.TabIndex = 9;
            // 
            // btnPrev
            // 
            btnPrev.Location = new Point(281, 160);
            btnPrev.Name = "btnPrev";
            btnPrev.Size = new Size(46, 22);
            btnPrev.StyleController = layoutControl1;
            btnPrev.TabIndex = 10;
            btnPrev.Text = "< Prev";
            btnPrev.Click += new EventHandler(btnPrev_Click);
            // 
            // btnNext
            // 
            btnNext.Location = new Point(331, 160);
            btnNext.Name = "btnNext";
            btnNext.Size = new Size(49, 22);
            btnNext.StyleController = layoutControl1;
            btnNext.TabIndex = 11;
            btnNext.Text = "Next >";
            btnNext.Click += new EventHandler(btnNext_Click);
            // 
            // btnHighlightAll
            // 
            btnHighlightAll.Location = new Point(384, 160);
            btnHighlightAll.Name = "btnHighlightAll";
            btnHighlightAll.Size = new Size(78, 22);
            btnHighlightAll.StyleController = layoutControl1;
            btnHighlightAll.TabIndex = 12;
            btnHighlightAll.Text = "Highlight all";
            btnHighlightAll.Click += new EventHandler(btnHighlightAll_Click);
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[]
            {
                layoutControlItem2,
                layoutControlItem3,
                simpleLabelItem1,
                layoutControlItem6,
                layoutControlItem7,
                layoutControlItem8,
                layoutControlItem4,
                layoutControlItem5,
                emptySpaceItem1,
                lblCount,
                layoutControlItem9,
                layoutControlItem10,
                emptySpaceItem2,
                emptySpaceItem3
            });
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new Size(464, 184);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = txtFilter;
            layoutControlItem2.Location = new Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(464, 24);
            layoutControlItem2.Text = "Search term:";
            layoutControlItem2.TextAlignMode = TextAlignModeItem.CustomSize;
            layoutControlItem2.TextSize = new Size(72, 13);
            layoutControlItem2.TextToControlDistance = 9;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = radioGroup1;
            layoutControlItem3.Location = new Point(0, 24);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new Size(464, 27);
            layoutControlItem3.Text = "Matching type:";
            layoutControlItem3.TextSize = new Size(72, 13);
            // 
            // simpleLabelItem1
            // 
            simpleLabelItem1.AllowHotTrack = false;
            simpleLabelItem1.Location = new Point(0, 51);
            simpleLabelItem1.Name = "simpleLabelItem1";
            simpleLabelItem1.Size = new Size(78, 23);
            simpleLabelItem1.Text = "Case:";
            simpleLabelItem1.TextSize = new Size(72, 13);
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = cbSearchTarget;
            layoutControlItem6.Location = new Point(0, 74);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new Size(464, 24);
            layoutControlItem6.Text = "Look in:";
            layoutControlItem6.TextAlignMode = TextAlignModeItem.CustomSize;
            layoutControlItem6.TextSize = new Size(72, 13);
            layoutControlItem6.TextToControlDistance = 9;
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = chkClearPrevSelection;
            layoutControlItem7.Location = new Point(78, 98);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 2, 2, 2);
            layoutControlItem7.Size = new Size(196, 23);
            layoutControlItem7.TextSize = new Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = btnPrev;
            layoutControlItem8.Location = new Point(279, 158);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new Size(50, 26);
            layoutControlItem8.TextSize = new Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = chkCaseSensitive;
            layoutControlItem4.Location = new Point(78, 51);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(4, 2, 2, 2);
            layoutControlItem4.Size = new Size(93, 23);
            layoutControlItem4.TextSize = new Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = chkCaseWhole;
            layoutControlItem5.Location = new Point(171, 51);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new Size(293, 23);
            layoutControlItem5.TextSize = new Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(0, 98);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(78, 23);
            emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // lblCount
            // 
            lblCount.AllowHotTrack = false;
            lblCount.Location = new Point(274, 98);
            lblCount.Name = "lblCount";
            lblCount.Size = new Size(190, 23);
            lblCount.Text = " ";
            lblCount.TextAlignMode = TextAlignModeItem.AutoSize;
            lblCount.TextSize = new Size(3, 13);
            lblCount.Visibility = LayoutVisibility.Never;
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = btnNext;
            layoutControlItem9.Location = new Point(329, 158);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Size = new Size(53, 26);
            layoutControlItem9.TextSize = new Size(0, 0);
            layoutControlItem9.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            layoutControlItem10.Control = btnHighlightAll;
            layoutControlItem10.Location = new Point(382, 158);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Size = new Size(82, 26);
            layoutControlItem10.TextSize = new Size(0, 0);
            layoutControlItem10.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new Point(0, 158);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(279, 26);
            emptySpaceItem2.TextSize = new Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new Point(0, 121);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new Size(464, 37);
            emptySpaceItem3.TextSize = new Size(0, 0);
            // 
            // SearchGridForm2layoutControl2ConvertedLayout
            // 
            SearchGridForm2layoutControl2ConvertedLayout.AllowCustomization = false;
            SearchGridForm2layoutControl2ConvertedLayout.Controls.Add(layoutControl1);
            SearchGridForm2layoutControl2ConvertedLayout.Dock = DockStyle.Fill;
            SearchGridForm2layoutControl2ConvertedLayout.Location = new Point(0, 0);
            SearchGridForm2layoutControl2ConvertedLayout.Name = "SearchGridForm2layoutControl2ConvertedLayout";
            SearchGridForm2layoutControl2ConvertedLayout.Root = layoutControlGroup2;
            SearchGridForm2layoutControl2ConvertedLayout.Size = new Size(485, 205);
            SearchGridForm2layoutControl2ConvertedLayout.TabIndex = 1;
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup2.GroupBordersVisible = false;
            layoutControlGroup2.Items.AddRange(new BaseLayoutItem[]
            {
                layoutControlItem1
            });
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 7, 10, 7);
            layoutControlGroup2.Size = new Size(485, 205);
            layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = layoutControl1;
            layoutControlItem1.Location = new Point(0, 0);
            layoutControlItem1.Name = "layoutControl1item";
            layoutControlItem1.Size = new Size(468, 188);
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // SearchGridForm
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(485, 205);
            Controls.Add(SearchGridForm2layoutControl2ConvertedLayout);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            HelpButton = true;
            KeyPreview = true;
            Icon = Resources.Complete;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SearchGridForm";
            Text = "Results search";
            HelpButtonClicked += new CancelEventHandler(helpButtonClicked);
            KeyUp += new KeyEventHandler(SearchGridForm_KeyUp);
            Load += new EventHandler(SearchGridForm_Load);
            ((ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)txtFilter.Properties).EndInit();
            ((ISupportInitialize)radioGroup1.Properties).EndInit();
            ((ISupportInitialize)chkCaseSensitive.Properties).EndInit();
            ((ISupportInitialize)chkCaseWhole.Properties).EndInit();
            ((ISupportInitialize)cbSearchTarget.Properties).EndInit();
            ((ISupportInitialize)chkClearPrevSelection.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)simpleLabelItem1).EndInit();
            ((ISupportInitialize)layoutControlItem6).EndInit();
            ((ISupportInitialize)layoutControlItem7).EndInit();
            ((ISupportInitialize)layoutControlItem8).EndInit();
            ((ISupportInitialize)layoutControlItem4).EndInit();
            ((ISupportInitialize)layoutControlItem5).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)lblCount).EndInit();
            ((ISupportInitialize)layoutControlItem9).EndInit();
            ((ISupportInitialize)layoutControlItem10).EndInit();
            ((ISupportInitialize)emptySpaceItem2).EndInit();
            ((ISupportInitialize)emptySpaceItem3).EndInit();
            ((ISupportInitialize)SearchGridForm2layoutControl2ConvertedLayout).EndInit();
            SearchGridForm2layoutControl2ConvertedLayout.ResumeLayout(false);
            ((ISupportInitialize)layoutControlGroup2).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ResumeLayout(false);
        }

    }
}
