/*
 * Shows a grid of index fragmentation rows, lets the user check rows by fragmentation level, and
 * raises progress around a refresh. Setting TargetObjectInfo picks a fetch strategy and object id
 * and empties the grid. RefreshAsync then fetches through that strategy, asks it to refresh the
 * object at the given scan density, and fetches again. Both UpdateDataAsync and
 * UpdateDatasourceAsync remove duplicates, pass the rows through FilterIndexes, bind the result,
 * auto-check rows and re-sort through UpdateGrid. FilterIndexes reads the application settings and
 * the flags stored by Filters, so Filters must be called before the next data update for its flags
 * to apply.
 */
using DevExpress.XtraBars;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI.Configuration;
using SelsaRen.Defrag.UI.Exceptions;
using SelsaRen.Defrag.UI.Helpers;
using SelsaRen.Defrag.UI.ViewModels;

namespace SelsaRen.Defrag.UI.Controls
{
    public partial class FragmentationControl : DevExpress.XtraEditors.XtraUserControl, IMultiSelector<IndexViewModel>, IRefreshableControl
    {
        /// <summary>
        /// Gets the grid view control
        /// </summary>
        public DevExpress.XtraGrid.Views.Grid.GridView GridView => fragmentationGridControl1.GridView;

        /// <summary>
        /// Gets the grid control
        /// </summary>
        public FragmentationGridControl GridControl => fragmentationGridControl1;

        /// <summary>
        /// Gets the oopup menu control
        /// </summary>
        public PopupMenu PopupMenu => popupMenu1;

        /// <summary>
        /// Gets the selected items
        /// </summary>
        public IndexViewModel[] Selected => m_gridViewHelper.GetCheckedRows().Select(i =>(GridView.GetRow(i) as IndexViewModel)).ToArray();

        /// <summary>
        /// Gets the grid view helper
        /// </summary>
        public GridViewHelper GridViewHelper { get { return m_gridViewHelper; } }

        /// <summary>
        /// Occurs when progress of a work state has progress
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Sets what type, id and name the object has
        /// </summary>
        public SqlObjectInfo TargetObjectInfo
        {
            get => m_targetObjectInfo;
            set
            {
                m_targetObjectInfo = value;
                // A null target gives type 0, cast to SqlObjectType, and that type's strategy is
                // taken from IndexFetchHelper.Strategies.
                var type = (SqlObjectType)(m_targetObjectInfo?.Type ?? 0);
                m_strategy = IndexFetchHelper.Strategies[type];
                // -1 marks "no target"; RefreshAsync relies on it to skip the "no results" message
                // when nothing is selected.
                m_sqlObjectId = m_targetObjectInfo?.Id ?? -1;
                // Clearing the source keeps the previous object's rows from showing until the next
                // fetch binds new data.
                fragmentationGridControl1.DataSource = null;
            }
        }

        /// <summary>
        /// button to fast analyze indexes
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem BtnFastAnalyze => btnFastAnalyze;

        /// <summary>
        /// button to deep analyze indexes
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem BtnDeepAnalyze => btnDeepAnalyze;

        /// <summary>
        /// button to reorganize indexes
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem BtnReorganize => btnReorganize;

        /// <summary>
        /// button to rebuild indexes
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem BtnRebuild => btnRebuild;

        /// <summary>
        /// button to rebuild indexes online
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem BtnRebuildOnline => btnRebuildOnline;

        /// <summary>
        /// button to refresh indexes
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem BtnRefresh => btnRefresh;

        /// <summary>
        /// button to set fill factor to indexes
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem BtnSetFillFactor => btnSetFillFactor;

        /// <summary>
        /// button to duplicate indexes
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem BtnDuplicateIndex => btnDuplicateIndex;

        /// <summary>
        /// button to resume operations for indexes
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem BtnResume => btnResume;

        /// <summary>
        /// button to pause operations for indexes
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem BtnPause => btnPause;

        /// <summary>
        /// button to cancel operations for indexes
        /// </summary>
        public DevExpress.XtraBars.BarButtonItem BtnCancel => btnCancel;

        /// <summary>
        /// Gets or sets count of total rows.
        /// </summary>
        public string RowCount { get; set; }

        /// <summary>
        /// Gets or sets count of selected rows.
        /// </summary>
        public string RowSelected { get; set; }

        /// <summary>
        /// Gets or sets count of checked rows.
        /// </summary>
        public string RowChecked { get; set; }

        /// <summary>
        /// Constructs the object
        /// </summary>
        public FragmentationControl()
        {
            // Must run first: GridView, the bar items and the image collection used below are all
            // created here.
            InitializeComponent();
            // Until TargetObjectInfo is set, the root strategy is used and m_sqlObjectId keeps its
            // default of 0, not -1.
            m_strategy = IndexFetchHelper.Strategies[SqlObjectType.Root];
            m_gridViewHelper = new GridViewHelper(GridView);
            m_gridViewHelper.SetupMultiSelection();         
            GridView.CustomDrawColumnHeader += m_gridViewHelper.GridView_CustomDrawColumnHeader;
            GridView.MouseDown += m_gridViewHelper.GridView_MouseDown; 
            GridView.PopupMenuShowing += m_gridViewHelper.GridView_PopupMenuShowing;
            // The bar manager gets the image collection before SetupIcons assigns ImageIndex
            // values that point into it.
            barManager1.Images = imageCollection1;
            SetupIcons();
         
            m_gridViewHelper.AddBarItemLinkToExistingPopup(popupMenu1, -1);

            // These three handlers keep the RowCount, RowSelected and RowChecked strings in step
            // with the grid.
            GridView.RowCountChanged += GridView_RowCountChanged;
            GridView.SelectionChanged += GridView_SelectionChanged;
            m_gridViewHelper.NumCheckedChanged += M_gridViewHelper_NumCheckedChanged;
        }

        private void M_gridViewHelper_NumCheckedChanged(object sender, int e)
        {
            // Counts the checked rows again from the helper instead of using the event's integer
            // argument.
            RowChecked = m_gridViewHelper.GetCheckedRows().Count().ToString();
        }

        private void GridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            RowSelected = GridView.SelectedRowsCount.ToString();
        }

        private void GridView_RowCountChanged(object sender, EventArgs e)
        {
            RowCount = GridView.RowCount.ToString();
        }

        /// <summary>
        /// Lets UpdateGrid pass itself to Control.Invoke when called off the UI thread.
        /// </summary>
        private delegate void GridUpdater();

        /// <summary>
        /// Sets the filters
        /// </summary>
        /// <param name="filter">flag filter</param>
        /// <param name="high">flag shows high agmented indexes</param>
        /// <param name="med">flag shows medium fragmented indexes</param>
        /// <param name="low">flag shows low fragmented indexes</param>
        /// <param name="thr">flag shows indexes above threshold</param>
        /// <param name="thresh">threshold filter</param>
        public void Filters(bool filter, bool high, bool med, bool low, bool thr, int thresh)
        {
            // Only stores the flags; nothing is refiltered until FilterIndexes next runs during a
            // data update. Defaults are filtering on, all three levels shown and the threshold
            // off.
            m_isFilter = filter;
            m_highFrag = high;
            m_medFrag = med;
            m_lowFrag = low;
            m_isthreshold = thr;
            m_threshold = thresh;
        }

        /// <summary>
        /// Updates the grid data source with its filtering
        /// </summary>
        /// <param name="indexes">an array of indexes</param>
        /// <param name="cancellationToken"></param>
        /// <returns>Task</returns>
        public Task UpdateDatasourceAsync(IndexViewModel[] indexes, CancellationToken cancellationToken)
        {
            var settings = Program.Services.Settings;

            // Duplicates are dropped using IndexViewModel's own equality, so each item reaches
            // FilterIndexes once.
            var tempList = indexes.Distinct();
           
            m_dataSource = FilterIndexes(tempList);

            
            try
            {
                // A binding failure is only logged, so auto-checking below still runs against
                // whatever the grid holds.
                fragmentationGridControl1.DataSource = new BindingList<IndexViewModel>(m_dataSource);
            }
            catch(Exception e)
            {
                Logger.Error(e.Message);
            }

            AutocheckIndexes();
            // All work is done synchronously; the returned task is already complete.
            return Task.FromResult(0);
        }

        /// <summary>
        /// Refreshes data according to fetching strategy that was set
        /// </summary>
        /// <param name="scanDensity">the scan density used for the analysis</param>
        /// <returns>task</returns>
        public async Task RefreshAsync(ScanDensity scanDensity)
        {
            // Listeners see 0 before any work; the finally block always reports 100, even if a
            // step throws.
            OnProgressChanged(new ProgressChangedEventArgs(0,null));

            try
            {
                // The first fetch shows current data before the refresh; the second, after
                // RefreshSqlObjectAsync, shows the refreshed figures. CancellationToken.None means
                // neither fetch can be cancelled.
                await UpdateDataAsync(m_sqlObjectId, CancellationToken.None);

                await m_strategy.RefreshSqlObjectAsync(m_sqlObjectId, scanDensity);

                await UpdateDataAsync(m_sqlObjectId, CancellationToken.None);

                // An empty grid is reported only when a real object id is set; with id -1 it stays
                // silent.
                if (GridView.RowCount == 0 && m_sqlObjectId > -1)
                {
                    MetroMessage.Info(this, "There are no results to display");
                }
            }
            catch (Exception ex)
            {
                // Any failure from fetch or refresh is shown through the UI handler rather than
                // thrown to the caller.
                ExceptionUIHandler.HandleException(this, ex);
            }
            finally
            {
                OnProgressChanged(new ProgressChangedEventArgs(100, null));
            }
        }

        /// <summary>
        /// Sets up icons for buttons and context menu items
        /// </summary>
        private void SetupIcons()
        {   
            // The first icon's size becomes the collection's image size, so every later image is
            // stored at that size.
            var fastAnalyzeIcon = Icons.AnalyzeFast.Small();
            imageCollection1.ImageSize = new System.Drawing.Size(fastAnalyzeIcon.Width, fastAnalyzeIcon.Height);
            imageCollection1.AddImage(fastAnalyzeIcon);
            imageCollection1.AddImage(Icons.AnalyzeDeep.Small());
            imageCollection1.AddImage(Icons.Reorganize.Small());
            imageCollection1.AddImage(Icons.Rebuild.Small());
            imageCollection1.AddImage(Icons.Rebuild.Small(Overlays.Online, OverlayDock.BottomRight, OverlaySize.Overlay075));
            imageCollection1.AddImage(Icons.Refresh.Small());
            imageCollection1.AddImage(Icons.Fragmentation.Small(Overlays.StatusAlertHigh, OverlayDock.Center, OverlaySize.Overlay075));
            imageCollection1.AddImage(Icons.Fragmentation.Small(Overlays.StatusAlertMedium, OverlayDock.Center, OverlaySize.Overlay075));
            imageCollection1.AddImage(Icons.Fragmentation.Small());
            imageCollection1.AddImage(Icons.Fill_factor.Small());
            imageCollection1.AddImage(Icons.Duplicate.Small());
            imageCollection1.AddImage(Icons.Resume.Small());
            imageCollection1.AddImage(Icons.Pause.Small());
            imageCollection1.AddImage(Icons.Cancel.Small());

            // Each index must match the order of AddImage calls above; for example, 4 is the
            // rebuild icon with the online overlay.
            btnFastAnalyze.ImageIndex = 0;
            btnDeepAnalyze.ImageIndex = 1;
            btnReorganize.ImageIndex = 2;
            btnRebuild.ImageIndex = 3;
            btnRebuildOnline.ImageIndex = 4;
            btnRefresh.ImageIndex = 5;
            btnHighOnly.ImageIndex = 6;
            btnMediumAndHigher.ImageIndex = 7;
            btnAllFragmented.ImageIndex = 8;
            btnSetFillFactor.ImageIndex = 9;
            btnDuplicateIndex.ImageIndex = 10;
            btnResume.ImageIndex = 11;
            btnPause.ImageIndex = 12;
            btnCancel.ImageIndex = 13;
        }

        /// <summary>
        /// Selects indexes in grid by fragmentation level
        /// </summary>
        /// <param name="levelToSelect">level to select</param>
        private void SelectByFragmentationLevel(FragmentationLevel levelToSelect)
        {
            var settings = Program.Services.Settings;

            // Unchecking everything first makes each menu choice replace the checked set rather
            // than add to it.
            m_gridViewHelper.UncheckAllRows();

            for (var rowHandle = 0; rowHandle < GridView.RowCount; rowHandle++)
            {
                // Walks positions 0 to RowCount-1 and turns each into a visible row handle before
                // reading it.
                var rowVisibleHandler = GridView.GetVisibleRowHandle(rowHandle);
                if (GridView.IsValidRowHandle(rowVisibleHandler))
                {
                    // Admits data rows and expanded group rows; anything that does not cast to
                    // IndexViewModel is skipped by the null check.
                    if (!GridView.IsGroupRow(rowVisibleHandler) || GridView.GetRowExpanded(rowVisibleHandler))
                    {
                        var item = GridView.GetRow(rowVisibleHandler) as IndexViewModel;
                        if (item != null)
                        {

                            // Rounding with Math.Round's default to-even rule: 0.4 becomes 0 and
                            // is not checked, 0.6 becomes 1 and is checked, and 0.5 becomes 0.
                            if (levelToSelect == FragmentationLevel.Low && Math.Round(item.Fragmentation) >= 1)
                            {
                                item.Checker = true;
                            }
                            else if (levelToSelect == FragmentationLevel.Medium
                                && item.Fragmentation >= settings.MediumFragmentationStart)
                            {
                                item.Checker = true;
                            }
                            else if (levelToSelect == FragmentationLevel.High
                                && item.Fragmentation >= settings.HighFragmentationStart)
                            {
                                item.Checker = true;
                            }
                            else if (levelToSelect == FragmentationLevel.AllFragmented
                                && item.Fragmentation > 0)
                            {
                                item.Checker = true;
                            }
                        }
                    }
                }
            }

            // Refreshes, best-fits and re-sorts the grid so the new check marks are shown.
            UpdateGrid();
        }

        /// <summary>
        /// High only barbutton click event handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void btnHighOnly_ItemClick(object sender, ItemClickEventArgs e)
        {
            SelectByFragmentationLevel(FragmentationLevel.High);
            GridView.RefreshData();
        }

        /// <summary>
        /// Medium and higher barbutton click event handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void btnMediumAndHigher_ItemClick(object sender, ItemClickEventArgs e)
        {
            SelectByFragmentationLevel(FragmentationLevel.Medium);
            GridView.RefreshData();
        }

        /// <summary>
        /// All fragmented barbutton click event handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event</param>
        private void btnAllFragmented_ItemClick(object sender, ItemClickEventArgs e)
        {
            SelectByFragmentationLevel(FragmentationLevel.AllFragmented);
            GridView.RefreshData();
        }

        /// <summary>
        /// Updates grid data
        /// </summary>
        /// <param name="sqlObjectId">sql object Id</param>
        /// <param name="cancellationToken">cancellation token</param>
        /// <returns>task</returns>
        async Task UpdateDataAsync(int sqlObjectId, CancellationToken cancellationToken)
        {
            var settings = Program.Services.Settings;

            // The strategy supplies the rows for this object id; the token is passed through to
            // it.
            var fetchedIndexes = await m_strategy.FetchAsync(sqlObjectId, cancellationToken);

            // Materialises the fetched rows once before removing duplicates and filtering.
            var tempList = fetchedIndexes.ToList();
            var tempindexes = tempList.Distinct();
                           
            m_dataSource = FilterIndexes(tempindexes);

            try
            {
                // As in UpdateDatasourceAsync, a binding failure is logged and does not stop
                // auto-checking.
                fragmentationGridControl1.DataSource = new BindingList<IndexViewModel>(m_dataSource);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }

            AutocheckIndexes();         
        }

        /// <summary>
        /// Filters out indexes per configured settings and grid filters
        /// </summary>
        /// <param name="data">an array of indexes</param>
        /// <returns>a list of indexes</returns>
        private List<IndexViewModel> FilterIndexes(IEnumerable<IndexViewModel> data)
        {
            var settings = Program.Services.Settings;
            List<IndexViewModel> indexesToInclude = new List<IndexViewModel>();
            List<IndexViewModel> indexesToRemove = new List<IndexViewModel>();

            // First pass sorts each row into a level by the settings' bounds: below
            // MediumFragmentationStart is low, from medium start up to but not including
            // HighFragmentationStart is medium, and the rest is high. A row is kept only if its
            // level's Show setting is on.
            foreach (var item in data)
            {
                if (item.Fragmentation < settings.MediumFragmentationStart)
                {
                    if (settings.ShowLowFragmentation)
                    {
                        indexesToInclude.Add(item);
                        indexesToRemove.Add(item);
                    }
                }
                else if (item.Fragmentation >= settings.MediumFragmentationStart
                    && item.Fragmentation < settings.HighFragmentationStart)
                {
                    if (settings.ShowMediumFragmentation)
                    {
                        indexesToInclude.Add(item);
                        indexesToRemove.Add(item);
                    }
                }
                else
                {
                    if (settings.ShowHighFragmentation)
                    {
                        indexesToInclude.Add(item);
                        indexesToRemove.Add(item);
                    }
                }
            }
            // Second pass only removes rows. List.Remove does nothing for a row that is absent, so
            // a row may fail several tests safely.
            foreach (var item in data)
            {
                // With ShowPages on, rows with fewer pages than PagesAbove are dropped whatever
                // their level.
                if (item.Pages < settings.PagesAbove)
                {
                    if (settings.ShowPages)
                    {
                        indexesToInclude.Remove(item);
                    }
                }

                // Level flags from Filters act only while m_isFilter is true; each false flag
                // drops rows in that level using the same bounds as the first pass.
                if(m_isFilter)
                {
                    if (!m_highFrag)
                    {
                        if (item.Fragmentation >= settings.HighFragmentationStart)
                        {
                            indexesToInclude.Remove(item);
                        }
                    }
                    if (!m_medFrag)
                    {
                        if (item.Fragmentation< settings.HighFragmentationStart && item.Fragmentation >= settings.MediumFragmentationStart)
                        {
                            indexesToInclude.Remove(item);
                        }
                    }
                    if (!m_lowFrag)
                    {
                        if ( item.Fragmentation < settings.MediumFragmentationStart)
                        {
                            indexesToInclude.Remove(item);
                        }
                    }
                }

                if(m_isthreshold)
                {
                    // The threshold is exclusive. With medium start 10, high start 30 and
                    // m_threshold 20: 25 is kept, while 20 and 15 are dropped.
                    if (item.Fragmentation <= m_threshold)
                    {
                        indexesToInclude.Remove(item);
                    }
                }
            }

            // Rows come back in input order; nothing is sorted here.
            return indexesToInclude;
        }

        /// <summary>
        /// Checks indexes per configured settings
        /// </summary>
        private void AutocheckIndexes()
        {   
            var settings = Program.Services.Settings;

            // Only ever sets Checker to true, so rows already checked stay checked and nothing is
            // cleared.
            for (var rowHandle = 0; rowHandle < GridView.RowCount; rowHandle++)
            {
                var rowVisibleHandler = GridView.GetVisibleRowHandle(rowHandle);
                if (GridView.IsValidRowHandle(rowVisibleHandler))
                {
                    var item = GridView.GetRow(rowVisibleHandler) as IndexViewModel;

                    if (item != null)
                    {
                        // Inclusive bound: with AutoCheckIndexesAbove at 30, a row at 30.0 is
                        // checked and one at 29.9 is not. With AutoCheckIndexes off, no rows
                        // change, but the grid is still refreshed below.
                        if (settings.AutoCheckIndexes && item.Fragmentation >= settings.AutoCheckIndexesAbove)
                        {
                            item.Checker = true;
                        }
                    }
                }
            }

            UpdateGrid();
        }

        /// <summary>
        /// Defines which way the original grid will update its data sources
        /// </summary>
        private void UpdateGrid()
        {
            // Off the UI thread, the same method is run on the grid's thread through a blocking
            // Invoke, and this call then does nothing more.
            if (GridControl.InvokeRequired)
            {
                GridUpdater del = UpdateGrid;
                GridControl.Invoke(del);
            }
            else
            {
                GridView.RefreshData();
                // Column best-fit runs only when there are rows; any exception from it is ignored
                // so the selection reset and sort still happen.
                if (GridView.RowCount > 0)
                {
                    try
                    {
                        GridView.BestFitColumns(true);
                    }
                    catch { }

                    m_gridViewHelper.CheckColumnWidth();
                }
                // Clears the selection, then sorts by fragmentation, highest first, after every
                // data or check change. This relies on the grid having a column named
                // "Fragmentation".
                GridView.ClearSelection();
                GridView.BeginSort();
                GridView.Columns["Fragmentation"].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
                GridView.EndSort();
            }
        }

        /// <summary>
        /// On progress changed event
        /// </summary>
        /// <param name="e">ProgressChangedEventArgs</param>
        private void OnProgressChanged(ProgressChangedEventArgs e)
        {
            // Copying to a local means the null check and the call use the same delegate even if a
            // handler is removed in between.
            ProgressChangedEventHandler handler = ProgressChanged;
            handler?.Invoke(this, e);
        }

        /// <summary>
        /// Chosen by TargetObjectInfo and used by both fetch and refresh.
        /// </summary>
        private Helpers.IndexListFetchStrategyBase m_strategy;
        /// <summary>
        /// -1 when the target is null; 0 before any target is set.
        /// </summary>
        private int m_sqlObjectId;
        private SqlObjectInfo m_targetObjectInfo;
        private Helpers.GridViewHelper m_gridViewHelper;
        /// <summary>
        /// The last filtered list, wrapped in a new BindingList each time it is bound.
        /// </summary>
        private List<IndexViewModel> m_dataSource;

        /// <summary>
        /// Rows at or below this fragmentation are dropped only while m_isthreshold is true.
        /// </summary>
        private int m_threshold;
        private bool m_highFrag = true;
        private bool m_medFrag = true;
        private bool m_lowFrag = true;
        private bool m_isthreshold;
        /// <summary>
        /// Starts true, so the level flags above apply even if Filters is never called; with all of
        /// them true nothing is removed.
        /// </summary>
        private bool m_isFilter = true;
    }
}
