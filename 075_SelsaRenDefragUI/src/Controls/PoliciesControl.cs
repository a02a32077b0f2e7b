/*
 * Shows the stored policies in a grid with a context menu and keeps the grid current by polling
 * the database. Both RefreshAsync and a five-second timer call InternalRefreshAsync. That method
 * reads every policy into a PolicyViewModel and merges the results, by Id, into the single list
 * m_dataSource on the UI thread. RefreshAsync then rebinds the grid to that list and restores the
 * selection. The timer only redraws the existing binding. Grid events keep the row, selection and
 * checked counts as strings for the host, and ProgressChanged reports 0 and 100 around each
 * explicit refresh.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Exceptions;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Helpers;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;

namespace SelsaRen.Defrag.UI.Controls
{
    public class PoliciesControl : XtraUserControl, IRefreshableControl
    {
        public event ProgressChangedEventHandler ProgressChanged;

        public GridView GridView => policiesGridControl1.GridView;
        public PoliciesGridControl GridControl => policiesGridControl1;
        /// <summary>
        /// Maps the row handles checked in GridViewHelper back to their bound objects. A row whose
        /// object is not a PolicyViewModel gives a null entry rather than being skipped.
        /// </summary>
        public PolicyViewModel[] Selected => m_gridViewHelper.GetCheckedRows().Select(i => this.GridView.GetRow(i) as PolicyViewModel).ToArray();
        /// <summary>
        /// Returns the live list, not a copy, so anything a caller adds or changes is seen by, and
        /// merged into, the next refresh.
        /// </summary>
        public IList<PolicyViewModel> DataSourceList => m_dataSource;

        public PopupMenu PopupMenu => popupMenu1;
        public BarButtonItem BtnCreatePolicy => btnCreateCustomPolicy;
        public BarButtonItem BtnEditPolicy => btnEditPolicy;
        public BarButtonItem BtnDeletePolicy => btnDeletePolicy;
        public BarButtonItem BtnEnablePolicy => btnEnablePolicy;
        public BarButtonItem BtnDisablePolicy => btnDisablePolicy;
        public BarButtonItem BtnRunPolicy => btnRunPolicy;
        public BarButtonItem BtnRefresh => btnRefreshPolicy;
        public BarSubItem BtnFromTemplate => btnFromTemplate;

        /// <summary>
        /// These three counts are set as strings by the grid event handlers below. They raise no
        /// change notification, so a reader must poll them.
        /// </summary>
        public string RowCount { get; set; }
        public string RowSelected { get; set; }
        public string RowChecked { get; set; }

        public GridViewHelper GridViewHelper => m_gridViewHelper; 

        #region Fields
        private readonly SelsaRen.Defrag.Shared.Data.IDataContextFactory m_dataContextFactory;
        private SelsaRen.Defrag.UI.Helpers.GridViewHelper m_gridViewHelper;
        /// <summary>
        /// The one list every refresh merges into. Existing objects are updated in place, so the
        /// rows bound to them keep their identity between polls.
        /// </summary>
        private List<SelsaRen.Defrag.UI.ViewModels.PolicyViewModel> m_dataSource = new List<ViewModels.PolicyViewModel>();
        /// <summary>
        /// A System.Timers.Timer with no synchronizing object, so Elapsed runs on a thread-pool
        /// thread. That is why every grid update below marshals to the UI thread.
        /// </summary>
        private readonly System.Timers.Timer m_timer;
        #endregion

        #region Ctor
        public PoliciesControl()
        {
            InitializeComponent();

            // Skips the data factory and the timer when the control is hosted in the designer. In
            // that case m_dataContextFactory stays null, and InternalRefreshAsync must not be
            // reached there.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                m_dataContextFactory = Program.Services.DataContextFactory;
                // Runs every 5000 ms and is enabled at once, so polling can begin before the
                // host's first RefreshAsync call.
                m_timer = new System.Timers.Timer(5000);
                m_timer.Enabled = true;
                m_timer.Elapsed += m_timer_Elapsed;
            }

            // The bar manager is given the image collection before SetIcons fills it, so the
            // ImageIndex values set there resolve against this collection.
            barManager1.Images = imageCollection1;
            SetIcons();
            m_gridViewHelper = new GridViewHelper(policiesGridControl1.GridView);
            m_gridViewHelper.SetupMultiSelection();

            GridView.MouseDown += m_gridViewHelper.GridView_MouseDown;
            GridView.CustomDrawColumnHeader += m_gridViewHelper.GridView_CustomDrawColumnHeader;
            GridView.PopupMenuShowing += m_gridViewHelper.GridView_PopupMenuShowing;

            m_gridViewHelper.AddBarItemLinkToExistingPopup(popupMenu1, -1);

            GridView.RowCountChanged += GridView_RowCountChanged;
            GridView.SelectionChanged += GridView_SelectionChanged;
            m_gridViewHelper.NumCheckedChanged += M_gridViewHelper_NumCheckedChanged;
        }

        private void M_gridViewHelper_NumCheckedChanged(object sender, int e)
        {
            // Recounts the checked rows from the helper rather than using the event argument.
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
        #endregion 
        #region Public method
        /// <summary>
        /// Sends progress 0, loads and merges the policies, rebinds the grid, then redraws it. An
        /// EntityException is wrapped as a RepositoryException and shown as a warning with its
        /// trailing dot removed. Any other exception propagates to the caller, but the finally
        /// block still reports progress 100.
        /// </summary>
        public async Task RefreshAsync(ScanDensity scanDensity)
        {
            OnProgressChanged(new ProgressChangedEventArgs(0,null));
            try
            {
                await InternalRefreshAsync();
                SetDataSource();
                UpdateGrid();
            }
            catch (EntityException ex)
            {
                var rex = SelsaRen.Defrag.Shared.Data.Exceptions.RepositoryException.Wrap(ex);
                MetroMessage.Warning(this, rex.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
            finally
            {
                OnProgressChanged(new ProgressChangedEventArgs(100, null));
            }
        }

        private void OnProgressChanged(ProgressChangedEventArgs e)
        {
            ProgressChanged?.Invoke(this, e);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Stops the timer while a refresh is running, so a slow query is not overlapped by the
        /// next tick's query. All exceptions are swallowed here, because an async void handler has
        /// no caller to receive them.
        /// </summary>
        private async void m_timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                m_timer.Stop();
                await InternalRefreshAsync();
                UpdateGrid();
                m_timer.Start();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Opens a new data context for each call and disposes it afterwards. The Select is
        /// translated into the database query, so only the projected columns are read. The stored
        /// schedule is wrapped in a PolicyScheduleViewModel, and RebuildStatus is cast to
        /// RebuildStat.
        /// </summary>
        private async Task InternalRefreshAsync()
        {
            using (var dataContext = m_dataContextFactory.Create())
            {
                var data = await dataContext.Policies.Select(p => new PolicyViewModel()
                {
                    Id = p.Id
                    , Name = p.Name
                    , Enabled = p.Enabled
                    , Schedule = new PolicyScheduleViewModel() { Schedule = p.Schedule }
                    , CurrentStatus = p.CurrentStatus
                    , LastRun = p.LastRun
                    , LastRunResult = p.LastRunResult
                    , LastRunMessage = p.LastRunMessage
                    , Rebuild = (RebuildStat)p.RebuildStatus
                })
                .ToArrayAsync();
                // Called while the context is still open. UpdateDatasource itself hops to the UI
                // thread before touching the shared list.
                UpdateDatasource(data);
            }
        }
        private delegate void GridUpdater();

        /// <summary>
        /// When called off the UI thread, it re-enters itself through a synchronous Invoke, so a
        /// timer tick waits until the redraw has finished. RefreshData re-reads the bound objects
        /// that were changed in place. Column fitting runs only when there are rows, any exception
        /// from BestFitColumns is ignored, and the helper then checks the column widths.
        /// </summary>
        private void UpdateGrid()
        {
            if (GridControl.InvokeRequired)
            {
                var d = new GridUpdater(UpdateGrid);
                GridControl.Invoke(d); // sync wait
                return;
            }

            ((BaseView)GridView).RefreshData();
            if (((BaseView)GridView).RowCount > 0)
            {
                try
                {
                    GridView.BestFitColumns(true);
                }
                catch
                {
                }
                m_gridViewHelper.CheckColumnWidth();
            }
        }

        /// <summary>
        /// Merges fetched policies into m_dataSource by Id. A match has its properties copied onto
        /// the existing object, and a new Id is appended. For example, if the list holds Ids 1 and
        /// 2 and data holds 2 and 3, Id 2 is updated in place, 3 is appended and 1 remains. Each
        /// lookup scans the whole list, so the cost grows with list size times fetched count.
        /// </summary>
        private void UpdateDatasource(PolicyViewModel[] data)
        {
            if (GridControl.InvokeRequired)
            {
                GridControl.Invoke(new Action(() => UpdateDatasource(data))); // sync wait
                return;
            }

            var v = ((BaseView)GridView).DataSource;
            foreach (var policy in data)
            {
                var p = m_dataSource.FirstOrDefault(i => i.Id == policy.Id);
                if (p !=  null)
                {
                    p.Enabled = policy.Enabled;
                    p.HardDiskUsageThreshold = policy.HardDiskUsageThreshold;
                    p.LastRun = policy.LastRun;
                    p.LastRunMessage = policy.LastRunMessage;
                    p.LastRunResult = policy.LastRunResult;
                    p.MaxPages = policy.MaxPages;
                    p.MemoryUsageThreshold = policy.MemoryUsageThreshold;
                    p.MinPages = policy.MinPages;
                    p.Name = policy.Name;
                    p.NeedRebuild = policy.NeedRebuild;
                    p.NeedReogranize = policy.NeedReogranize;
                    p.PageDensityThreshold = policy.PageDensityThreshold;
                    p.PercentOfIndexex = policy.PercentOfIndexex;
                    p.ProcessorLoadThreshold = policy.ProcessorLoadThreshold;
                    p.Rebuild = policy.Rebuild;
                    p.RebuildFragmentationThreshold = policy.RebuildFragmentationThreshold;
                    p.ReorganizeFragmentationThreshold = policy.ReorganizeFragmentationThreshold;
                    p.RetryAttempts = policy.RetryAttempts;
                    p.RetryInterval = policy.RetryInterval;
                    p.ScanDensity = policy.ScanDensity;
                    p.Schedule = policy.Schedule;
                    p.TransactionLogUsageThreshold = policy.TransactionLogUsageThreshold;
                    p.OrderOperation = policy.OrderOperation;
                    p.Sorting = policy.Sorting;
                    p.ScriptAfter = policy.ScriptAfter;
                    p.ScriptBefore = policy.ScriptBefore;
                    p.CurrentStatus = policy.CurrentStatus;
                }
                else
                {
                    m_dataSource.Add(policy);
                }
            }
        }

        /// <summary>
        /// Rebinds the grid to a new BindingList that wraps m_dataSource, inside
        /// BeginUpdate/EndUpdate so the grid repaints once. The focused row and the selected row
        /// handles are saved before rebinding and reapplied after. Handles are grid positions, so
        /// if the row order changes, the selection lands on whichever rows now sit at those
        /// handles.
        /// </summary>
        private void SetDataSource()
        {
            Action action = () =>
            {
                GridControl.BeginUpdate();

                var rowfocused = this.GridView.FocusedRowHandle;
                var selected = ((ColumnView)GridControl.GridView).GetSelectedRows();

                GridControl.DataSource = new BindingList<PolicyViewModel>(m_dataSource);

                ((ColumnView)GridView).ClearSelection();
                foreach (int row in selected)
                {
                    ((ColumnView)GridView).SelectRow(row);
                }
                this.GridView.FocusedRowHandle = rowfocused;
                GridControl.EndUpdate();
            };

            if (GridControl.InvokeRequired)
            {
                GridControl.Invoke(action);
                return;
            }

            action();
        }

        /// <summary>
        /// The image size of the collection is taken from the first bitmap, so all the icons are
        /// assumed to share that size. The ImageIndex values 0 to 6 follow the order of the
        /// AddImage calls below, so reordering or inserting an image means updating those indices
        /// to match.
        /// </summary>
        private void SetIcons()
        {
            Bitmap imageRefresh = Icons.Policy_big.Small();

            imageCollection1.Clear();
            imageCollection1.ImageSize = new System.Drawing.Size(imageRefresh.Width, imageRefresh.Height);

            imageCollection1.AddImage(imageRefresh);
            imageCollection1.AddImage(Icons.Enabled_big.Small());
            imageCollection1.AddImage(Icons.Delete_big.Small());
            imageCollection1.AddImage(Icons.Start_big.Small());
            imageCollection1.AddImage(Icons.Disable_big.Small());
            imageCollection1.AddImage(Icons.Run_big.Small());
            imageCollection1.AddImage(Icons.Refresh_big.Small());

            btnCreatePolicy.ImageIndex = 0;
            btnEditPolicy.ImageIndex = 1;
            btnDeletePolicy.ImageIndex = 2;
            btnEnablePolicy.ImageIndex = 3;
            btnDisablePolicy.ImageIndex = 4;
            btnRunPolicy.ImageIndex = 5;
            btnRefreshPolicy.ImageIndex = 6;
        }
        #endregion

        #region Designer
        private System.ComponentModel.IContainer components;
        private PoliciesGridControl policiesGridControl1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.Utils.ImageCollection imageCollection1;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem btnEditPolicy;
        private DevExpress.XtraBars.BarButtonItem btnDeletePolicy;
        private DevExpress.XtraBars.BarButtonItem btnEnablePolicy;
        private DevExpress.XtraBars.BarButtonItem btnDisablePolicy;
        private DevExpress.XtraBars.BarButtonItem btnRunPolicy;
        private DevExpress.XtraBars.BarButtonItem btnRefreshPolicy;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        private DevExpress.XtraBars.BarSubItem btnCreatePolicy;
        private DevExpress.XtraBars.BarButtonItem btnCreateCustomPolicy;
        private DevExpress.XtraBars.BarSubItem btnFromTemplate;

        /// <summary>
        /// Disposes the designer container, which owns the bar manager, its controller, the image
        /// collection and the popup menu, before the base control cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The grid fills the control, and the nine bar items are registered with
        /// the bar manager under Ids 1 to 9, with MaxItemId at 10 for the next item. The Create
        /// item is a submenu holding Custom and From template. The true flag on the Refresh link
        /// starts a new group in the popup.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PoliciesControl));
            this.policiesGridControl1 = new PoliciesGridControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.btnEditPolicy = new DevExpress.XtraBars.BarButtonItem();
            this.btnDeletePolicy = new DevExpress.XtraBars.BarButtonItem();
            this.btnEnablePolicy = new DevExpress.XtraBars.BarButtonItem();
            this.btnDisablePolicy = new DevExpress.XtraBars.BarButtonItem();
            this.btnRunPolicy = new DevExpress.XtraBars.BarButtonItem();
            this.btnRefreshPolicy = new DevExpress.XtraBars.BarButtonItem();
            this.imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.btnCreatePolicy = new DevExpress.XtraBars.BarSubItem();
            this.btnCreateCustomPolicy = new DevExpress.XtraBars.BarButtonItem();
            this.btnFromTemplate = new DevExpress.XtraBars.BarSubItem();
            ((System.ComponentModel.ISupportInitialize)(this.policiesGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // policiesGridControl1
            // 
            this.policiesGridControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.policiesGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.policiesGridControl1.Location = new System.Drawing.Point(0, 0);
            this.policiesGridControl1.Name = "policiesGridControl1";
            this.policiesGridControl1.Size = new System.Drawing.Size(725, 371);
            this.policiesGridControl1.TabIndex = 0;
            // 
            // barManager1
            // 
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                this.btnEditPolicy,
                this.btnDeletePolicy,
                this.btnEnablePolicy,
                this.btnDisablePolicy,
                this.btnRunPolicy,
                this.btnRefreshPolicy,
                this.btnCreatePolicy,
                this.btnCreateCustomPolicy,
                this.btnFromTemplate});
            this.barManager1.MaxItemId = 10;
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.DefaultGlyphSize = new System.Drawing.Size(16, 16);
            this.barAndDockingController1.PropertiesBar.DefaultLargeGlyphSize = new System.Drawing.Size(32, 32);
            this.barAndDockingController1.PropertiesBar.ScaleIcons = false;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(725, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 371);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(725, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 371);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(725, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 371);
            // 
            // btnEditPolicy
            // 
            this.btnEditPolicy.Caption = "Edit";
            this.btnEditPolicy.Id = 1;
            this.btnEditPolicy.Name = "btnEditPolicy";
            // 
            // btnDeletePolicy
            // 
            this.btnDeletePolicy.Caption = "Delete";
            this.btnDeletePolicy.Id = 2;
            this.btnDeletePolicy.Name = "btnDeletePolicy";
            // 
            // btnEnablePolicy
            // 
            this.btnEnablePolicy.Caption = "Enable";
            this.btnEnablePolicy.Id = 3;
            this.btnEnablePolicy.Name = "btnEnablePolicy";
            // 
            // btnDisablePolicy
            // 
            this.btnDisablePolicy.Caption = "Disable";
            this.btnDisablePolicy.Id = 4;
            this.btnDisablePolicy.Name = "btnDisablePolicy";
            // 
            // btnRunPolicy
            // 
            this.btnRunPolicy.Caption = "Run";
            this.btnRunPolicy.Id = 5;
            this.btnRunPolicy.Name = "btnRunPolicy";
            // 
            // btnRefreshPolicy
            // 
            this.btnRefreshPolicy.Caption = "Refresh";
            this.btnRefreshPolicy.Id = 6;
            this.btnRefreshPolicy.Name = "btnRefreshPolicy";
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(this.btnCreatePolicy),
                new DevExpress.XtraBars.LinkPersistInfo(this.btnEditPolicy),
                new DevExpress.XtraBars.LinkPersistInfo(this.btnDeletePolicy),
                new DevExpress.XtraBars.LinkPersistInfo(this.btnEnablePolicy),
                new DevExpress.XtraBars.LinkPersistInfo(this.btnDisablePolicy),
                new DevExpress.XtraBars.LinkPersistInfo(this.btnRunPolicy),
                new DevExpress.XtraBars.LinkPersistInfo(this.btnRefreshPolicy, true)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // btnCreatePolicy
            // 
            this.btnCreatePolicy.Caption = "Create";
            this.btnCreatePolicy.Id = 7;
            this.btnCreatePolicy.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(this.btnCreateCustomPolicy),
                new DevExpress.XtraBars.LinkPersistInfo(this.btnFromTemplate)});
            this.btnCreatePolicy.Name = "btnCreatePolicy";
            // 
            // btnCreateCustomPolicy
            // 
            this.btnCreateCustomPolicy.Caption = "Custom";
            this.btnCreateCustomPolicy.Id = 8;
            this.btnCreateCustomPolicy.Name = "btnCreateCustomPolicy";
            // 
            // btnFromTemplate
            // 
            this.btnFromTemplate.Caption = "From template";
            this.btnFromTemplate.Id = 9;
            this.btnFromTemplate.Name = "btnFromTemplate";
            // 
            // PoliciesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.policiesGridControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "PoliciesControl";
            this.Size = new System.Drawing.Size(725, 371);
            ((System.ComponentModel.ISupportInitialize)(this.policiesGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
