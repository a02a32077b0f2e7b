/*
 * Loads service log entries through a data context into AlertViewModel objects, keeps them in
 * m_dataSource, and binds a filtered copy to the alerts grid. RefreshAsync reloads the list,
 * DeleteAsync removes checked rows from the database, and SetFilterOptions stores level flags and
 * a date range; each ends in UpdateGrid, which rebuilds the grid from the cached list. All six
 * level flags start false, so FilterAlerts returns an empty list and the grid shows no rows until
 * SetFilterOptions turns at least one on. Grid events keep the RowCount, RowSelected and
 * RowChecked strings current for outside readers.
 */
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.XtraBars;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Helpers;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.Shared.Data.Exceptions;
using SelsaRen.Common.UI;

namespace SelsaRen.Defrag.UI.Controls
{
    public partial class AlertsControl : DevExpress.XtraEditors.XtraUserControl, IRefreshableControl
    {
        #region Fields

        private readonly Shared.Data.IDataContextFactory m_dataContextFactory;
        private CancellationTokenSource m_ctsAgentLogLoader;
        /// <summary>
        /// One flag per ServiceLogEntryLevel; FilterAlerts includes a level only when its flag is
        /// true.
        /// </summary>
        private bool m_AlertTypeInfo;
        private bool m_AlertTypeWarning;
        private bool m_AlertTypeError;
        private bool m_AlertTypeFatal;
        private bool m_AlertTypeCancel;
        private bool m_AlertTypeExpired;
        /// <summary>
        /// A null bound means unbounded; FilterAlerts replaces null with DateTime.MinValue or
        /// DateTime.MaxValue and writes that back here.
        /// </summary>
        private DateTime? m_dateFrom;
        private DateTime? m_dateTo;
        /// <summary>
        /// Null until the first successful RefreshAsync; UpdateGrid skips rebinding while it is
        /// null.
        /// </summary>
        private List<AlertViewModel> m_dataSource;
        private GridViewHelper m_gridViewHelper;

        public event ProgressChangedEventHandler ProgressChanged;

        #endregion

        #region Constructor

        public AlertsControl()
        {
            InitializeComponent();

            // In design mode the factory stays null, so the designer can host the control without
            // Program.Services.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                m_dataContextFactory = Program.Services.DataContextFactory;
            }

            m_gridViewHelper = new GridViewHelper(GridView);

            m_gridViewHelper.SetupMultiSelection();

            GridView.MouseDown += m_gridViewHelper.GridView_MouseDown;
            GridView.CustomDrawColumnHeader += m_gridViewHelper.GridView_CustomDrawColumnHeader;
            GridView.PopupMenuShowing += m_gridViewHelper.GridView_PopupMenuShowing;

            // The image collection is filled before the bar manager gets it, so the ImageIndex
            // values set in SetIcons resolve against the loaded icons.
            SetIcons();
            barManager1.Images = imageCollection1;

            m_gridViewHelper.AddBarItemLinkToExistingPopup(popupMenu1, -1);

            GridView.RowCountChanged += GridView_RowCountChanged;
            GridView.SelectionChanged += GridView_SelectionChanged;
            m_gridViewHelper.NumCheckedChanged += M_gridViewHelper_NumCheckedChanged;
        }

        #endregion

        #region Properties

        public AlertsGridControl GridControl => alertsGridControl1;

        public DevExpress.XtraGrid.Views.Grid.GridView GridView => alertsGridControl1.GridView;

        /// <summary>
        /// Maps the checked row handles from the helper, not the grid's own selection, to their
        /// bound view models.
        /// </summary>
        public AlertViewModel[] Selected => Selection.Select(i => GridView.GetRow(i) as AlertViewModel).ToArray();

        public int[] Selection => m_gridViewHelper.GetCheckedRows();

        public PopupMenu PopupMenu => popupMenu1;

        public BarButtonItem BtnDelete => btnDelete;

        public BarButtonItem BtnRefresh => btnRefresh;

        public BarButtonItem BtnExportCSV => btnExportCSV;

        public BarButtonItem BtnExportXML => btnExportXML;

        public BarButtonItem BtnExportHTML => btnExportHTML;

        public BarButtonItem BtnFilterResultInfo => btnFilterResultInfo;

        public BarButtonItem BtnFilterResultWarning => btnFilterResultWarning;

        public BarButtonItem BtnFilterResultError => btnFilterResultError;

        public BarButtonItem BtnFilterResultFatal => btnFilterResultFatal;

        public BarButtonItem BtnFilterResultCancelled => btnFilterResultCancelled;

        public BarButtonItem BtnFilterResultExpired => btnFilterResultExpired;

        public string RowCount { get; set; }

        public string RowSelected { get; set; }

        public string RowChecked { get; set; }

        public GridViewHelper GridViewHelper { get { return m_gridViewHelper; } }

        #endregion

        #region Methods

        public async Task RefreshAsync(Shared.Data.ScanDensity scanDensity)
        {
            // Progress is reported as 0 at the start and 100 in the finally block, so listeners
            // see completion even when loading fails.
            OnProgressChanged(new ProgressChangedEventArgs(0, null));

            // A fresh token source per call; the local copy keeps this call's token even if
            // another refresh replaces the field.
            m_ctsAgentLogLoader = new CancellationTokenSource();
            var cts = m_ctsAgentLogLoader;

            
            try
            {
                using (var db = m_dataContextFactory.Create())
                {
                    var alerts = await db.ServiceLogEntries.ToArrayAsync(cts.Token);

                    m_dataSource = alerts.Select(i => new AlertViewModel(i)).ToList();

                    UpdateGrid();
                }
            }
            catch (System.Data.Entity.Core.EntityException ee)
            {
                var ex = RepositoryException.Wrap(ee);
                MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
            finally
            {
                OnProgressChanged(new ProgressChangedEventArgs(100, null));
            }
        }

        public async Task DeleteAsync()
        {
            try
            {
                using (var db = m_dataContextFactory.Create())
                {
                    // Ids come from the checked rows; the matching entities are loaded, removed
                    // and saved in one SaveChangesAsync.
                    var ids = Selected.Select(i => i.ID);
                    var entities = await db.ServiceLogEntries.Where(i => ids.Any(y => y == i.Id)).ToListAsync();

                    db.ServiceLogEntries.RemoveRange(entities);
                    await db.SaveChangesAsync();

                    // The cached list is only trimmed when it holds fewer than 1000 items;
                    // otherwise it is left as loaded and UpdateGrid rebinds it unchanged. Contains
                    // works because grid rows are the same instances held in m_dataSource, since
                    // FilterAlerts copies references.
                    if (m_dataSource.Count < 1000)
                    {
                        m_dataSource.RemoveAll(i => Selected.Contains(i));
                    }

                    UpdateGrid();
                }
            }
            catch (System.Data.Entity.Core.EntityException ee)
            {
                var ex = RepositoryException.Wrap(ee);
                MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Replaces all filter settings at once and immediately re-filters the cached list.
        /// </summary>
        public void SetFilterOptions(bool alertInfo, bool alertWarning, bool alertError, bool alertFatal, bool alertCancel, bool alertExpired, DateTime? dateFrom, DateTime? dateTo)
        {
            m_AlertTypeInfo = alertInfo;
            m_AlertTypeWarning = alertWarning;
            m_AlertTypeError = alertError;
            m_AlertTypeFatal = alertFatal;
            m_AlertTypeCancel = alertCancel;
            m_AlertTypeExpired = alertExpired;
            m_dateFrom = dateFrom;
            m_dateTo = dateTo;

            UpdateGrid();
        }

        private void SetIcons()
        {
            // The collection is cleared first so repeated calls do not append duplicate icons; the
            // image size is taken from the first icon.
            imageCollection1.Clear();

            var grid = Icons.DataGrid.Small();
            imageCollection1.ImageSize = new System.Drawing.Size(grid.Width, grid.Height);

            imageCollection1.AddImage(grid);
            imageCollection1.AddImage(Icons.Paint.Small());
            imageCollection1.AddImage(Icons.FileImport.Small());
            imageCollection1.AddImage(Icons.Filter.Small());
            imageCollection1.AddImage(Icons.Refresh.Small());
            imageCollection1.AddImage(Icons.CSV.Small());
            imageCollection1.AddImage(Icons.XML.Small());
            imageCollection1.AddImage(Icons.HTML.Small());
            imageCollection1.AddImage(Icons.Information.Small());
            imageCollection1.AddImage(Icons.Warning.Small());
            imageCollection1.AddImage(Icons.StatusError.Small());
            imageCollection1.AddImage(Icons.Block.Small());
            imageCollection1.AddImage(Icons.Cancel.Small());

            // Each ImageIndex must match the AddImage order above: 13 images, indices 0 to 12, the
            // grid icon at 0 for Delete through Cancel at 12 for Expired.
            btnDelete.ImageIndex = 0;
            btnExport.ImageIndex = 1;
            btnFilterBy.ImageIndex = 2;
            btnRefresh.ImageIndex = 3;
            btnExportCSV.ImageIndex = 4;
            btnExportXML.ImageIndex = 5;
            btnExportHTML.ImageIndex = 6;
            btnFilterResultInfo.ImageIndex = 7;
            btnFilterResultWarning.ImageIndex = 8;
            btnFilterResultError.ImageIndex = 9;
            btnFilterResultFatal.ImageIndex = 10;
            btnFilterResultCancelled.ImageIndex = 11;
            btnFilterResultExpired.ImageIndex = 12;
        }

        private void OnProgressChanged(ProgressChangedEventArgs e)
        {
            ProgressChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Builds the result level by level in flag order, so each entry appears at most once; for
        /// example with Info and Error on, all Info entries come first, then all Error entries, and
        /// UpdateGrid later sorts them by date.
        /// </summary>
        private List<AlertViewModel> FilterAlerts(List<AlertViewModel> data)
        {
            var output = new List<AlertViewModel>();

            if (m_AlertTypeInfo)
                output.AddRange(data.Where(i => i.LogEntryLevel == ServiceLogEntryLevel.Info).ToList());
            if (m_AlertTypeWarning)
                output.AddRange(data.Where(i => i.LogEntryLevel == ServiceLogEntryLevel.Warning).ToList());
            if (m_AlertTypeError)
                output.AddRange(data.Where(i => i.LogEntryLevel == ServiceLogEntryLevel.Error).ToList());
            if (m_AlertTypeFatal)
                output.AddRange(data.Where(i => i.LogEntryLevel == ServiceLogEntryLevel.Fatal).ToList());
            if (m_AlertTypeCancel)
                output.AddRange(data.Where(i => i.LogEntryLevel == ServiceLogEntryLevel.Cancel).ToList());
            if (m_AlertTypeExpired)
                output.AddRange(data.Where(i => i.LogEntryLevel == ServiceLogEntryLevel.Expired).ToList());

            if (!m_dateFrom.HasValue)
                m_dateFrom = DateTime.MinValue;
            if (!m_dateTo.HasValue)
                m_dateTo = DateTime.MaxValue;

            // Both bounds are inclusive: an entry dated exactly m_dateFrom or m_dateTo is kept.
            output.RemoveAll(i => i.Date < m_dateFrom);
            output.RemoveAll(i => i.Date > m_dateTo);

            return output;
        }

        private async void UpdateGrid()
        {
            // When called off the UI thread, the method re-invokes itself through the GridUpdater
            // delegate on the grid's thread; Invoke blocks until that run finishes.
            if (GridControl.InvokeRequired)
            {
                GridUpdater gridUpdater = new GridUpdater(UpdateGrid);
                GridControl.Invoke(gridUpdater);
            }
            else
            {
                if (m_dataSource != null)
                    GridControl.DataSource = FilterAlerts(m_dataSource);
                GridView.RefreshData();

                if (GridView.RowCount > 0)
                {
                    // Any exception from fitting columns is swallowed so clearing selection and
                    // sorting still run.
                    try
                    {
                        GridView.BestFitColumns(true);
                    }
                    catch { }
                    m_gridViewHelper.CheckColumnWidth();
                }

                // Selection is cleared after rebinding because old selected row handles no longer
                // match the new data.
                GridView.ClearSelection();

                GridView.BeginSort();
                // Requires a grid column named after AlertViewModel.Date; newest entries are shown
                // first.
                GridView.Columns[nameof(AlertViewModel.Date)].SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
                GridView.EndSort();
            }
        }

        #endregion

        private delegate void GridUpdater();

        /// <summary>
        /// Recounts the checked rows from the helper rather than using the event's integer
        /// argument.
        /// </summary>
        private void M_gridViewHelper_NumCheckedChanged(object sender, int e)
        {
            RowChecked = m_gridViewHelper.GetCheckedRows().Count().ToString();
        }

        private void GridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            RowSelected = GridView.SelectedRowsCount.ToString();
        }

        /// <summary>
        /// RowCount reflects the grid's visible rows after filtering, not the size of m_dataSource.
        /// </summary>
        private void GridView_RowCountChanged(object sender, EventArgs e)
        {
            RowCount = GridView.RowCount.ToString();
        }
    }
}
