/*
 * Shows scheduled discovery tasks in a DevExpress grid with checkbox multi-selection and a
 * right-click menu whose buttons the host wires up through the exposed properties. InitGrid and
 * RefreshScheduler load entries from SchedulerList. RefreshScheduler also reads the root folder of
 * the Windows Task Scheduler, drops entries that have no matching task, and fills in run times,
 * status and result. Both then pass the list to SetDatasource, which binds a sorted copy.
 * m_schedulerClasses is the list these methods share, and each load replaces it. A plain click on
 * the "Servers found" cell raises AddServersSchedule with that row's server list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using SelsaRen.Common.UI;
using SelsaRen.Defrag.UI.Helpers;
using SelsaRen.Discover.UI.Classes;
using SelsaRen.Common.Discovery;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using TaskScheduler;
using System.Windows.Forms;

namespace SelsaRen.Discover.UI.Controls
{
    public class SchedulerGrid : XtraUserControl
    {
        /// <summary>
        /// Holds the entries currently shown. Schedulers hands out this same instance, so a caller
        /// holding it keeps the old list after a load replaces the field.
        /// </summary>
        private List<SchedulerClass> m_schedulerClasses = new List<SchedulerClass>();
        private GridViewHelper m_gridViewHelper;

        private IContainer components;
        private GridControl gridControlSchedulers;
        private GridView gridViewScheduler;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
        private GridColumn gridColumn3;
        private GridColumn gridColumn4;
        private GridColumn gridColumn5;
        private GridColumn gridColumn6;
        private PopupMenu popupMenu;
        private BarManager barManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem btnNew;
        private BarButtonItem btnRun;
        private BarButtonItem btnEdit;
        private BarButtonItem btnDelete;
        private BarButtonItem btnDetails;
        private BarButtonItem btnEnable;
        private BarButtonItem btnDisable;
        private BarButtonItem btnRefresh;
        private BarAndDockingController barAndDockingController1;
        private RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private RepositoryItemComboBox repositoryItemComboBox1;
        private ImageCollection imageCollectionGrid;
        private GridColumn gridColumn7;
        private GridColumn gridColumn8;
        private RepositoryItemButtonEdit repositoryItemButtonEdit1;

        public SchedulerGrid()
        {
            // This must run first, because SetIcons and the helper below use the designer-created
            // controls and view.
            InitializeComponent();

            SetIcons();

            m_gridViewHelper = new GridViewHelper(gridViewScheduler);
            m_gridViewHelper.SetupMultiSelection();
            gridViewScheduler.CustomDrawColumnHeader += m_gridViewHelper.GridView_CustomDrawColumnHeader;
            // InitializeComponent has already attached this control's own MouseDown and
            // PopupMenuShowing handlers, so both handlers run for each event, the designer ones
            // first.
            gridViewScheduler.MouseDown += m_gridViewHelper.GridView_MouseDown;
            m_gridViewHelper.AddBarItemLinkToExistingPopup(popupMenu);
            gridViewScheduler.PopupMenuShowing += m_gridViewHelper.GridView_PopupMenuShowing;
            m_gridViewHelper.CheckColumnWidth(350);
        }
        public SchedulerClass[] Checked =>
          m_gridViewHelper.GetCheckedRowsObjects<SchedulerClass>();

        public GridView GridView => gridViewScheduler;

        public List<SchedulerClass> Schedulers => m_schedulerClasses;

        public int[] Selection => m_gridViewHelper.GetCheckedRows();

        public BarButtonItem BtnNewSchedule => btnNew;

        public BarButtonItem BtnRunSchedule => btnRun;

        public BarButtonItem BtnEditSchedule => btnEdit;

        public BarButtonItem BtnDetailsSchedule => btnDetails;

        public BarButtonItem BtnDeleteSchedule => btnDelete;

        public BarButtonItem BtnEnableSchedule => btnEnable;

        public BarButtonItem BtnDisableSchedule => btnDisable;

        public BarButtonItem BtnRefreshSchedule => btnRefresh;

        public PopupMenu PopupMenuSchedule => popupMenu;

        public event EventHandler<List<ServiceInstance>> AddServersSchedule;

        public void InitGrid()
        {
            // This reloads only the stored entries and does not query the task service, so run
            // times and status keep whatever values the stored objects carry.
            SchedulerList.Instance.Load();
            m_schedulerClasses = SchedulerList.Instance.RegisteredSchedulers;
            SetDatasource(m_schedulerClasses);
        }


        public Task RefreshScheduler()
        {
            try
            {
                SchedulerList.Instance.Load();
                m_schedulerClasses = SchedulerList.Instance.RegisteredSchedulers;

                // The work runs synchronously on the calling thread, and the returned task is
                // already completed. If any step throws, callers get null instead of a task.
                var taskService = new TaskScheduler.TaskScheduler();
                taskService.Connect();
                var folder = taskService.GetFolder(@"\");
                var list = new List<IRegisteredTask>();
                // Only tasks in the root folder are collected, so a schedule whose task lives in a
                // subfolder counts as missing and is deleted below.
                foreach (IRegisteredTask task in folder.GetTasks(0))
                {
                    list.Add(task);
                }

                foreach (var schedule
                    in m_schedulerClasses.Where(o => !list.Exists(b => o.ID == b.Name)).ToList())
                {
                    SchedulerList.Instance.Delete(schedule);
                }
                // The stale entries are also removed from the in-memory list. After this, every
                // remaining ID has a matching task, so GetTask below finds each one.
                m_schedulerClasses.RemoveAll(a => !list.Exists(b => a.ID == b.Name));
                foreach (var schedule in m_schedulerClasses)
                {
                    var task = folder.GetTask(schedule.ID);
                    // A next run time that is not in the future shows as "Never".
                    schedule.NextRun = task.NextRunTime > DateTime.Now ? task.NextRunTime.ToString() : "Never";
                    // Last run times on or before 2000-01-01 show as "Never". For example, a
                    // LastRunTime of 1999-12-30 gives "Never", and 2024-03-01 gives its own text.
                    schedule.LastRun = task.LastRunTime > Convert.ToDateTime("2000/01/01") ? task.LastRunTime.ToString() : "Never";
                    schedule.Status = task.Enabled ? "Enabled" : "Disabled";
                    // The running code is shown as "Running", and the never-run code leaves Result
                    // empty. Zero means success, and every other code is shown as "Failed".
                    if (task.LastTaskResult == 267009)
                        schedule.Result = "Running";
                    else if (task.LastTaskResult == 267011)
                        schedule.Result = "";
                    else if (task.LastTaskResult == 0)
                        schedule.Result = "Success";
                    else
                        schedule.Result = "Failed";
                }

                SetDatasource(m_schedulerClasses);
                return Task.FromResult(0);
            }
            catch
            {
                return null;
            }
        }
        public void SetDatasource(List<SchedulerClass> servers)
        {
            m_schedulerClasses = servers;
            // The bound list is ordered by Schedule. The view also sorts by the Result column (see
            // SortInfo), so that sort decides the order the user sees.
            var orderByName = servers.OrderBy(o => o.Schedule).ToList();
            gridControlSchedulers.DataSource = new BindingList<SchedulerClass>(orderByName);

            GridView.RefreshData();
            // With no rows, fitting the columns is skipped, so an empty grid keeps its current
            // widths.
            if (servers.Count > 0)
            {
                GridView.BestFitColumns();
                m_gridViewHelper.CheckColumnWidth(350);
            }
        }

        private void gridViewScheduler_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            try
            {
                // The "Servers found" cell shows the number of servers instead of the list. For
                // example, a row with three found servers displays "3".
                if (e.Column.FieldName == "FoundServers")
                {
                    var taskClass = GridView.GetRow(e.RowHandle) as SchedulerClass;
                    e.DisplayText = taskClass.FoundServers.Count.ToString();
                }
            }
            catch (Exception)
            {
                
            }
        }



        private void gridViewScheduler_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {

            if (e.Column.FieldName == "FoundServers")
            {
                var control = e.RepositoryItem as RepositoryItemButtonEdit;
                if (control != null)
                {
                    var row = GridView.GetRow(e.RowHandle) as SchedulerClass;
                    // The row's server list is stored in the Tag of the repository item, which
                    // every row of this column shares. The Tag is set each time a cell of this
                    // column is drawn.
                    control.Tag = row.FoundServers;
                }
            }

        }

        private void gridViewServers_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // The context menu opens only when the grid has at least one row.
            if (gridViewScheduler.RowCount != 0)
                popupMenu.ShowPopup(Control.MousePosition);
        }

        private void OnButtonClicked(List<ServiceInstance> eventArgs)
        {
            AddServersSchedule?.Invoke(this, eventArgs);
        }

        private void repositoryItemButtonEdit1_Click(object sender, EventArgs e)
        {

        }

        private void SetIcons()
        {
            btnNew.ImageOptions.Image = Icons.PowerShellScript.Small();
            btnRun.ImageOptions.Image = Icons.RunNowTask.Small();
            btnEdit.ImageOptions.Image = Icons.ScriptPlanToTask.Small();
            btnDelete.ImageOptions.Image = Icons.PowerShellScriptSmall.Small();
            btnDetails.ImageOptions.Image = Icons.ScriptSmalltaskDetails.Small();
            btnEnable.ImageOptions.Image = Icons.ScriptSmalltaskEnableOrDisable.Small();
            btnDisable.ImageOptions.Image = Icons.JobDepSmall.Small();
            btnRefresh.ImageOptions.Image = Icons.Refresh.Small();

            // These images are added after the ones loaded from the resource stream, so they take
            // the next indexes in imageCollectionGrid.
            imageCollectionGrid.AddImage(Icons.ModularWizardsAssistantsPowerShell.Small());
            imageCollectionGrid.AddImage(Icons.ModularWizardsAssistantsTask.Small());
            imageCollectionGrid.AddImage(Icons.StarSmallGrey.Small());
        }

        public void UpdateGrid()
        {
            Action action = new Action(() =>
            {

                GridView.RefreshData();

                GridView.BestFitColumns();
            });
            // Calls made from a background thread are passed to the UI thread, and the call waits
            // until the refresh ends.
            if (GridView.GridControl.InvokeRequired)
                GridView.GridControl.Invoke(action);
            else
                action();
        }

        private void gridViewScheduler_MouseDown(object sender, MouseEventArgs e)
        {

            // Clicks made with Ctrl held are not handled here, which leaves them to the checkbox
            // multi-selection.
            if ((ModifierKeys & Keys.Control) != Keys.Control)
            {
                var view = sender as GridView;
                var info = view.CalcHitInfo(e.Location);
                // The check compares the exact type, so a column that uses a subclass of
                // RepositoryItemButtonEdit is not handled here.
                if (info.InRowCell && info.Column.RealColumnEdit.GetType() == typeof(RepositoryItemButtonEdit))
                {
                    view.FocusedRowHandle = info.RowHandle;
                    view.FocusedColumn = info.Column;
                    // Opening the editor creates ActiveEditor, whose Tag is read next. When that
                    // Tag or its own Tag is missing, no event is raised.
                    view.ShowEditor();
                    var btn = (view.ActiveEditor as ButtonEdit).Tag as RepositoryItemButtonEdit;
                    if (btn != null && btn.Tag != null)
                    {
                        OnButtonClicked(btn.Tag as List<ServiceInstance>);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer setup creates the grid with eight columns, of which only ID is hidden. It
        /// maps each Result value to an image index, with "Running" at -1 and so without an image.
        /// It links the eight menu buttons to the bar manager, which docks to this control.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(SchedulerGrid));
            gridControlSchedulers = new GridControl();
            gridViewScheduler = new GridView();
            gridColumn1 = new GridColumn();
            gridColumn2 = new GridColumn();
            repositoryItemImageComboBox1 = new RepositoryItemImageComboBox();
            imageCollectionGrid = new ImageCollection(components);
            gridColumn3 = new GridColumn();
            gridColumn4 = new GridColumn();
            gridColumn5 = new GridColumn();
            gridColumn6 = new GridColumn();
            gridColumn7 = new GridColumn();
            gridColumn8 = new GridColumn();
            repositoryItemButtonEdit1 = new RepositoryItemButtonEdit();
            repositoryItemComboBox1 = new RepositoryItemComboBox();
            popupMenu = new PopupMenu(components);
            btnNew = new BarButtonItem();
            btnRun = new BarButtonItem();
            btnEdit = new BarButtonItem();
            btnDelete = new BarButtonItem();
            btnDetails = new BarButtonItem();
            btnEnable = new BarButtonItem();
            btnDisable = new BarButtonItem();
            btnRefresh = new BarButtonItem();
            barManager = new BarManager(components);
            barAndDockingController1 = new BarAndDockingController(components);
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            ((ISupportInitialize)gridControlSchedulers).BeginInit();
            ((ISupportInitialize)gridViewScheduler).BeginInit();
            ((ISupportInitialize)repositoryItemImageComboBox1).BeginInit();
            ((ISupportInitialize)imageCollectionGrid).BeginInit();
            ((ISupportInitialize)repositoryItemButtonEdit1).BeginInit();
            ((ISupportInitialize)repositoryItemComboBox1).BeginInit();
            ((ISupportInitialize)popupMenu).BeginInit();
            ((ISupportInitialize)barManager).BeginInit();
            ((ISupportInitialize)barAndDockingController1).BeginInit();
            SuspendLayout();
            // 
            // gridControlSchedulers
            // 
            gridControlSchedulers.Dock = DockStyle.Fill;
            gridControlSchedulers.Location = new System.Drawing.Point(0, 0);
            gridControlSchedulers.MainView = gridViewScheduler;
            gridControlSchedulers.Name = "gridControlSchedulers";
            gridControlSchedulers.RepositoryItems.AddRange(new RepositoryItem[] {
                repositoryItemComboBox1,
                repositoryItemImageComboBox1,
                repositoryItemButtonEdit1});
            gridControlSchedulers.Size = new System.Drawing.Size(701, 329);
            gridControlSchedulers.TabIndex = 0;
            gridControlSchedulers.ViewCollection.AddRange(new BaseView[] {
                gridViewScheduler});
            // 
            // gridViewScheduler
            // 
            gridViewScheduler.ColumnPanelRowHeight = 0;
            gridViewScheduler.Columns.AddRange(new GridColumn[] {
                gridColumn1,
                gridColumn2,
                gridColumn3,
                gridColumn4,
                gridColumn5,
                gridColumn6,
                gridColumn7,
                gridColumn8});
            gridViewScheduler.FocusRectStyle = DrawFocusRectStyle.RowFocus;
            gridViewScheduler.FooterPanelHeight = 0;
            gridViewScheduler.GridControl = gridControlSchedulers;
            gridViewScheduler.GroupRowHeight = 0;
            gridViewScheduler.LevelIndent = 0;
            gridViewScheduler.Name = "gridViewScheduler";
            gridViewScheduler.OptionsCustomization.AllowFilter = false;
            gridViewScheduler.OptionsCustomization.AllowQuickHideColumns = false;
            gridViewScheduler.OptionsDetail.EnableMasterViewMode = false;
            gridViewScheduler.OptionsMenu.ShowAutoFilterRowItem = false;
            gridViewScheduler.OptionsSelection.CheckBoxSelectorColumnWidth = 26;
            gridViewScheduler.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridViewScheduler.OptionsSelection.EnableAppearanceFocusedRow = false;
            gridViewScheduler.OptionsSelection.MultiSelect = true;
            gridViewScheduler.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            gridViewScheduler.OptionsView.ColumnAutoWidth = false;
            gridViewScheduler.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            gridViewScheduler.OptionsView.ShowIndicator = false;
            gridViewScheduler.PreviewIndent = 0;
            gridViewScheduler.RowHeight = 0;
            gridViewScheduler.SortInfo.AddRange(new GridColumnSortInfo[] {
                new GridColumnSortInfo(gridColumn2, DevExpress.Data.ColumnSortOrder.Ascending)});
            gridViewScheduler.ViewCaptionHeight = 0;
            gridViewScheduler.CustomDrawCell += gridViewScheduler_CustomDrawCell;
            gridViewScheduler.CustomRowCellEdit += gridViewScheduler_CustomRowCellEdit;
            gridViewScheduler.PopupMenuShowing += gridViewServers_PopupMenuShowing;
            gridViewScheduler.MouseDown += gridViewScheduler_MouseDown;
            // 
            // gridColumn1
            // 
            gridColumn1.Caption = "Schedule";
            gridColumn1.FieldName = "Schedule";
            gridColumn1.Name = "gridColumn1";
            gridColumn1.OptionsColumn.AllowEdit = false;
            gridColumn1.OptionsColumn.ReadOnly = true;
            gridColumn1.Visible = true;
            gridColumn1.VisibleIndex = 1;
            // 
            // gridColumn2
            // 
            gridColumn2.Caption = "Result";
            gridColumn2.ColumnEdit = repositoryItemImageComboBox1;
            gridColumn2.FieldName = "Result";
            gridColumn2.Name = "gridColumn2";
            gridColumn2.OptionsColumn.ReadOnly = true;
            gridColumn2.SortMode = ColumnSortMode.Value;
            gridColumn2.Visible = true;
            gridColumn2.VisibleIndex = 2;
            // 
            // repositoryItemImageComboBox1
            // 
            repositoryItemImageComboBox1.AutoHeight = false;
            repositoryItemImageComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            repositoryItemImageComboBox1.GlyphAlignment = HorzAlignment.Center;
            repositoryItemImageComboBox1.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "Failed", 2),
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "Success", 0),
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "Running", -1),
                new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", "Warning", 1)});
            repositoryItemImageComboBox1.Name = "repositoryItemImageComboBox1";
            repositoryItemImageComboBox1.SmallImages = imageCollectionGrid;
            // 
            // imageCollectionGrid
            // 
            imageCollectionGrid.ImageSize = new System.Drawing.Size(16, 16);
            imageCollectionGrid.ImageStream = (ImageCollectionStreamer)resources.GetObject("imageCollectionGrid.ImageStream");
            imageCollectionGrid.IsDpiAware = DefaultBoolean.True;
            // 
            // gridColumn3
            // 
            gridColumn3.Caption = "Last run";
            gridColumn3.FieldName = "LastRun";
            gridColumn3.Name = "gridColumn3";
            gridColumn3.OptionsColumn.ReadOnly = true;
            gridColumn3.Visible = true;
            gridColumn3.VisibleIndex = 3;
            // 
            // gridColumn4
            // 
            gridColumn4.Caption = "Next run";
            gridColumn4.FieldName = "NextRun";
            gridColumn4.Name = "gridColumn4";
            gridColumn4.OptionsColumn.ReadOnly = true;
            gridColumn4.Visible = true;
            gridColumn4.VisibleIndex = 4;
            // 
            // gridColumn5
            // 
            gridColumn5.AppearanceCell.Options.UseTextOptions = true;
            gridColumn5.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            gridColumn5.Caption = "Status";
            gridColumn5.FieldName = "Status";
            gridColumn5.Name = "gridColumn5";
            gridColumn5.OptionsColumn.ReadOnly = true;
            gridColumn5.Visible = true;
            gridColumn5.VisibleIndex = 5;
            // 
            // gridColumn6
            // 
            gridColumn6.Caption = "Description";
            gridColumn6.FieldName = "Description";
            gridColumn6.Name = "gridColumn6";
            gridColumn6.OptionsColumn.ReadOnly = true;
            gridColumn6.Visible = true;
            gridColumn6.VisibleIndex = 6;
            // 
            // gridColumn7
            // 
            gridColumn7.Caption = "ID";
            gridColumn7.FieldName = "ID";
            gridColumn7.Name = "gridColumn7";
            gridColumn7.OptionsColumn.ReadOnly = true;
            // 
            // gridColumn8
            // 
            gridColumn8.AppearanceCell.Options.UseTextOptions = true;
            gridColumn8.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            gridColumn8.Caption = "Servers found";
            gridColumn8.ColumnEdit = repositoryItemButtonEdit1;
            gridColumn8.FieldName = "FoundServers";
            gridColumn8.Name = "gridColumn8";
            gridColumn8.OptionsColumn.ReadOnly = true;
            gridColumn8.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            gridColumn8.Visible = true;
            gridColumn8.VisibleIndex = 7;
            // 
            // repositoryItemButtonEdit1
            // 
            repositoryItemButtonEdit1.AutoHeight = false;
            repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            repositoryItemButtonEdit1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            repositoryItemButtonEdit1.Click += repositoryItemButtonEdit1_Click;
            // 
            // repositoryItemComboBox1
            // 
            repositoryItemComboBox1.AutoHeight = false;
            repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            // 
            // popupMenu
            // 
            popupMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                new LinkPersistInfo(btnNew),
                new LinkPersistInfo(btnRun),
                new LinkPersistInfo(btnEdit),
                new LinkPersistInfo(btnDelete),
                new LinkPersistInfo(btnDetails),
                new LinkPersistInfo(btnEnable),
                new LinkPersistInfo(btnDisable),
                new LinkPersistInfo(btnRefresh)});
            popupMenu.Manager = barManager;
            popupMenu.Name = "popupMenu";
            // 
            // btnNew
            // 
            btnNew.Caption = "New";
            btnNew.Id = 0;
            btnNew.Name = "btnNew";
            // 
            // btnRun
            // 
            btnRun.Caption = "Run";
            btnRun.Id = 1;
            btnRun.Name = "btnRun";
            // 
            // btnEdit
            // 
            btnEdit.Caption = "Edit";
            btnEdit.Id = 2;
            btnEdit.Name = "btnEdit";
            // 
            // btnDelete
            // 
            btnDelete.Caption = "Delete";
            btnDelete.Id = 3;
            btnDelete.Name = "btnDelete";
            // 
            // btnDetails
            // 
            btnDetails.Caption = "Details";
            btnDetails.Id = 4;
            btnDetails.Name = "btnDetails";
            // 
            // btnEnable
            // 
            btnEnable.Caption = "Enable";
            btnEnable.Id = 5;
            btnEnable.Name = "btnEnable";
            // 
            // btnDisable
            // 
            btnDisable.Caption = "Disable";
            btnDisable.Id = 6;
            btnDisable.Name = "btnDisable";
            // 
            // btnRefresh
            // 
            btnRefresh.Caption = "Refresh";
            btnRefresh.Id = 7;
            btnRefresh.Name = "btnRefresh";
            // 
            // barManager
            // 
            barManager.Controller = barAndDockingController1;
            barManager.DockControls.Add(barDockControlTop);
            barManager.DockControls.Add(barDockControlBottom);
            barManager.DockControls.Add(barDockControlLeft);
            barManager.DockControls.Add(barDockControlRight);
            barManager.Form = this;
            barManager.Items.AddRange(new BarItem[] {
                btnNew,
                btnRun,
                btnEdit,
                btnDelete,
                btnDetails,
                btnEnable,
                btnDisable,
                btnRefresh});
            barManager.MaxItemId = 8;
            // 
            // barAndDockingController1
            // 
            barAndDockingController1.PropertiesBar.AllowLinkLighting = false;
            barAndDockingController1.PropertiesBar.ScaleIcons = false;
            barAndDockingController1.PropertiesDocking.ViewStyle = DevExpress.XtraBars.Docking2010.Views.DockingViewStyle.Light;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new System.Drawing.Point(0, 0);
            barDockControlTop.Manager = barManager;
            barDockControlTop.Size = new System.Drawing.Size(701, 0);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new System.Drawing.Point(0, 329);
            barDockControlBottom.Manager = barManager;
            barDockControlBottom.Size = new System.Drawing.Size(701, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            barDockControlLeft.Manager = barManager;
            barDockControlLeft.Size = new System.Drawing.Size(0, 329);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new System.Drawing.Point(701, 0);
            barDockControlRight.Manager = barManager;
            barDockControlRight.Size = new System.Drawing.Size(0, 329);
            // 
            // SchedulerGrid
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(gridControlSchedulers);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "SchedulerGrid";
            Size = new System.Drawing.Size(701, 329);
            ((ISupportInitialize)gridControlSchedulers).EndInit();
            ((ISupportInitialize)gridViewScheduler).EndInit();
            ((ISupportInitialize)repositoryItemImageComboBox1).EndInit();
            ((ISupportInitialize)imageCollectionGrid).EndInit();
            ((ISupportInitialize)repositoryItemButtonEdit1).EndInit();
            ((ISupportInitialize)repositoryItemComboBox1).EndInit();
            ((ISupportInitialize)popupMenu).EndInit();
            ((ISupportInitialize)barManager).EndInit();
            ((ISupportInitialize)barAndDockingController1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
