/*
 * Shows activity records in a read-only DevExpress grid with checkbox multi-selection, a popup
 * menu and argument tooltips. RefreshActivities loads activities from the XController singleton,
 * optionally trims them through FilterResults, and rebinds the grid to m_activities, which every
 * refresh replaces. RemoveActivities turns the checked row handles into Activity objects, asks for
 * confirmation, removes them through the controller and then reloads the unfiltered list. The
 * Arguments column is unbound: gvActivities_CustomUnboundColumnData supplies its cell text, and
 * toolTipController_GetActiveObjectInfo shows the full argument list on hover.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

namespace SelsaRen.Manage.UI.Controls
{
    public class ActivityListControl : axBaseControl
    {
        #region Private members
        /// <summary>
        /// The list currently bound as the grid's DataSource; RefreshActivities and FilterResults
        /// assign a new list rather than editing the bound one in place.
        /// </summary>
        private List<Shared.Activities.Activity> m_activities;
        /// <summary>
        /// Wraps gvActivities and owns the checked-row state read by CheckedRows, RemoveActivities
        /// and CheckSelectedActivities.
        /// </summary>
        private Classes.GridViewHelper m_gridViewHelper;

        #endregion

        #region DevExpress components
        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController;
        private DevExpress.Utils.ToolTipController toolTipController;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraGrid.GridControl gcActivities;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraGrid.Views.Grid.GridView gvActivities;
        private DevExpress.XtraGrid.Columns.GridColumn colAction;
        private DevExpress.XtraGrid.Columns.GridColumn colInitialization;
        private DevExpress.XtraGrid.Columns.GridColumn colInstance;
        private DevExpress.XtraGrid.Columns.GridColumn colArguments;
        private DevExpress.XtraGrid.Columns.GridColumn colStarted;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colMessage;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates new instance of ActivityListControl
        /// </summary>
        public ActivityListControl()
        {
            // Must run first, because gvActivities and popupMenu are null until
            // InitializeComponent creates them, and the helper below is built around them.
            InitializeComponent();

            //Grid view setup
            m_gridViewHelper = new Classes.GridViewHelper(this.gvActivities);
            m_gridViewHelper.SetupStandardGrid();
            m_gridViewHelper.SetupMultiSelection();
            m_gridViewHelper.AddBarItemLinkToExistingPopup(popupMenu, -1);

            // The helper instance configured above also handles header drawing, mouse-down and
            // popup-menu display for the grid.
            this.gvActivities.CustomDrawColumnHeader += m_gridViewHelper.GridView_CustomDrawColumnHeader;
            this.gvActivities.MouseDown += m_gridViewHelper.GridView_MouseDown;
            this.gvActivities.PopupMenuShowing += m_gridViewHelper.GridView_PopupMenuShowing;

            // Assigned after the helper setup calls, so this is the value ShowGroupPanel holds
            // when the constructor ends.
            this.gvActivities.OptionsView.ShowGroupPanel = true;
        }
        #endregion

        #region Public methods/properities
        /// <summary>
        /// Returns array of checked rows
        /// </summary>
        public int[] CheckedRows
        {
            // An empty array means no row is checked; RemoveActivities and CheckSelectedActivities
            // both test Length == 0 for that case.
            get { return m_gridViewHelper.GetCheckedRows(); }
        }
        /// <summary>
        /// Returns grid view of activities
        /// </summary>
        public DevExpress.XtraGrid.Views.Grid.GridView GridView
        {
            get { return this.gvActivities; }
        }
        /// <summary>
        ///This function rebinds activities to grid.
        /// </summary>
        public void RefreshActivities(Shared.Activities.GridFilter filter = null)
        {
            //fills the activities list with data from the repository
            if (filter == null)
            {
                // Without a filter, the controller's result is bound as returned, with nothing
                // removed.
                m_activities = UI.Classes.Controller.XController.Instance.GetActivities(null);
            }
            else
            {
                // FilterResults assigns m_activities itself, so nothing is returned here.
                FilterResults(filter);
            }
            //fills the grid with updated data
            this.gcActivities.BeginUpdate();
            // BeginUpdate and EndUpdate bracket the rebinding so the grid refreshes once after the
            // new source is set.
            this.gcActivities.DataSource = m_activities;
            this.gcActivities.EndUpdate();

            this.gvActivities.BestFitColumns();
            // Runs after BestFitColumns; 350 is the same value that InitializeComponent sets as
            // MaxWidth on each column.
            m_gridViewHelper.CheckColumnWidth(350);
        }
        /// <summary>
        /// Filters results based on selected filters
        /// </summary>
        /// <param name="filter">Filter object</param>
        private void FilterResults(Shared.Activities.GridFilter filter)
        {
            //Copies collection
            m_activities = UI.Classes.Controller.XController.Instance.GetActivities(null).ToList();
            
            // Each cleared flag removes its rows, and the action and status checks combine. A row
            // survives only if neither its action nor its status is excluded: with Comparison set
            // and Fail cleared, a failed comparison is still removed.
            if (!filter.ServerDiscovery)
            {
                m_activities.RemoveAll(x => x.Action == Shared.Activities.ActionType.ServerDiscovery);
            }
            if (!filter.Comparison)
            {
                m_activities.RemoveAll(x => x.Action == Shared.Activities.ActionType.Comparison);
            }
            if (!filter.Documentation)
            {
                m_activities.RemoveAll(x => x.Action == Shared.Activities.ActionType.Documentation);
            }
            if (!filter.HealthCheck)
            {
                m_activities.RemoveAll(x => x.Action == Shared.Activities.ActionType.HealthCheck);
            }
            if (!filter.Snapshot)
            {
                m_activities.RemoveAll(x => x.Action == Shared.Activities.ActionType.Snapshot);
            }
            if (!filter.FixSql)
            {
                m_activities.RemoveAll(x => x.Action == Shared.Activities.ActionType.FixSql);
            }
            if (!filter.Success)
            {
                m_activities.RemoveAll(x => x.Status == Shared.Activities.StatusType.Success);
            }
            if (!filter.Fail)
            {
                m_activities.RemoveAll(x => x.Status == Shared.Activities.StatusType.Fail);
            }
            if (!filter.Warning)
            {
                m_activities.RemoveAll(x => x.Status == Shared.Activities.StatusType.Warning);
            }
            if (filter.DateFrom.HasValue)
            {
                // Nullable comparison against DateFrom: rows starting exactly at DateFrom are
                // kept, and only earlier ones are removed.
                m_activities.RemoveAll(x => x.DateStarted < filter.DateFrom);
            }
            if (filter.DateTo.HasValue)
            {
                // One day is added so the whole DateTo day is kept. For example, with DateTo at
                // midnight of day D, rows at D 15:00 and at exactly D+1 00:00 stay, while D+1
                // 00:01 is removed.
                m_activities.RemoveAll(
                    x => x.DateStarted > filter.DateTo.Value.AddDays(1));
            }
        }
        /// <summary>
        /// Removes all selected activities and performs a refresh.
        /// </summary>
        public void RemoveActivities()
        {
            // These are grid row handles, resolved to Activity objects through gvActivities.GetRow
            // below.
            int[] rows = m_gridViewHelper.GetCheckedRows();
            // With nothing checked, the user is told so and the controller is never called.
            if (rows.Length == 0)
            {
                Common.UI.Forms.MetroMessage.Info(ParentForm, SelsaRen.Manage.Shared.Properties.Resources.Activities_SelectAValueFromGrid);
                return;
            }
            System.Windows.Forms.DialogResult deleteResult = Common.UI.Forms.MetroMessage.Question(
                ParentForm,
                Manage.Shared.Properties.Resources.Activities_ConfirmDelete,
                MessageBoxButtons.YesNo);
            // Only an explicit No aborts; any other dialog result goes on to delete.
            if (deleteResult == DialogResult.No)
            {
                return;
            }
            List<Manage.Shared.Activities.Activity> activitiesToRemove = new List<Manage.Shared.Activities.Activity>();
            
            foreach (int row in rows)
            {
                // Failures are caught per row, so one handle that cannot be read is logged and the
                // remaining rows are still collected.
                try
                {
                    Shared.Activities.Activity selectedActivity;

                    // Rows that do not resolve to an Activity are skipped, so the list can end up
                    // shorter than rows, or empty.
                    if ((selectedActivity = gvActivities.GetRow(row) as Manage.Shared.Activities.Activity) != null)
                    {
                        activitiesToRemove.Add(selectedActivity);
                    }
                }
                catch (Exception ex)
                {
                    Common.Logging.Logger.Exception(ex);
                }
            }

            // Called even when activitiesToRemove is empty.
            UI.Classes.Controller.XController.Instance.RemoveActivities(activitiesToRemove);

            // Called without a filter, so any filtering applied before the delete is dropped and
            // the full list is shown again.
            RefreshActivities();
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Fires when the mouse is over a grid cell. Activity arguments are shown here.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void toolTipController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            // The controller may ask about other controls; only the activities grid gets a tooltip
            // here.
            if (e.SelectedControl != gcActivities)
            {
                return;
            }
            DevExpress.Utils.ToolTipControlInfo toolTip = null;
            DevExpress.XtraGrid.Views.Grid.GridView view;

            if ((view = gcActivities.GetViewAt(e.ControlMousePosition) as DevExpress.XtraGrid.Views.Grid.GridView) == null)
            {
                return;
            }

            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
            // Only data cells produce a tooltip; for headers, empty space and other hit areas
            // toolTip stays null and e.Info is left unchanged.
            if (hitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell)
            {
                // Concatenating the enum with the handle gives a string such as "RowCell5" for row
                // handle 5. Every cell in a row shares that key, while each row gets its own.
                object key =
                    hitInfo.HitTest + hitInfo.RowHandle.ToString();

                Manage.Shared.Activities.Activity activity;
                if ((activity = view.GetRow(hitInfo.RowHandle) as Manage.Shared.Activities.Activity) != null)
                {
                    // An empty arguments list gives an empty text; for a, b and c
                    // the text is "a, b, c".
                    string text = string.Join(", ", activity.Arguments);
                    toolTip = new DevExpress.Utils.ToolTipControlInfo(key, text);
                    DevExpress.Utils.SuperToolTip stt = new DevExpress.Utils.SuperToolTip();
                    DevExpress.Utils.SuperToolTipSetupArgs args = new DevExpress.Utils.SuperToolTipSetupArgs();
                    args.Title.Text = "Arguments list:";
                    args.Contents.Text = text;
                    stt.Setup(args);
                    toolTip.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
                    toolTip.SuperTip = stt;
                }
            }

            if (toolTip != null)
            {
                e.Info = toolTip;
            }
        }

        /// <summary>
        /// Check if some activities in grid are checked
        /// </summary>
        /// <returns>If activities are checked return true, otherwise false</returns>
        public bool CheckSelectedActivities()
        {
            // Unlike RemoveActivities, this owns the message box with the control itself and uses
            // the UI resource text.
            int numberOfChecked = m_gridViewHelper.GetCheckedRows().Length;
            if (numberOfChecked == 0)
            {
                Common.UI.Forms.MetroMessage.Info(this, UI.Properties.Resources.NoSelectedRows);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Return cut argument column value if required
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void gvActivities_CustomUnboundColumnData(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs e)
        {
            Shared.Activities.Activity activity;

            // The column is matched by its caption "Arguments", not by its field name
            // "colArguments" set in InitializeComponent.
            bool hasArgumentsCaption = (activity = e.Row as Shared.Activities.Activity) != null
                                       && e.Column.Caption == "Arguments";

            if (hasArgumentsCaption)
            {
                // Only HealthCheck rows are shortened. A 200-character text is cut to its first
                // 150 characters plus "...", giving 153. A text of exactly 150 keeps all its
                // characters and still gets "..." appended. Other actions show the full text.
                if (activity.ArgumentsDisplay.Length >= 150 && activity.Action == Shared.Activities.ActionType.HealthCheck)
                {
                    e.Value = activity.ArgumentsDisplay.Remove(150) + "...";
                }
                else e.Value = activity.ArgumentsDisplay;
            }
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns barManager, toolTipController, barAndDockingController and
            // popupMenu, which InitializeComponent creates with this.components as their
            // container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.gcActivities = new DevExpress.XtraGrid.GridControl();
            this.gvActivities = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colAction = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInitialization = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colInstance = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colArguments = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStarted = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colMessage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcActivities)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvActivities)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.Controls.Add(this.gcActivities);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(838, 458);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // gcActivities
            // 
            this.gcActivities.Location = new System.Drawing.Point(2, 2);
            this.gcActivities.MainView = this.gvActivities;
            this.gcActivities.MenuManager = this.barManager;
            this.gcActivities.Name = "gcActivities";
            this.gcActivities.Size = new System.Drawing.Size(834, 454);
            this.gcActivities.TabIndex = 4;
            this.gcActivities.ToolTipController = this.toolTipController;
            this.gcActivities.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvActivities});
            // 
            // gvActivities
            // 
            this.gvActivities.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAction,
            this.colInitialization,
            this.colInstance,
            this.colArguments,
            this.colStarted,
            this.colStatus,
            this.colMessage});
            this.gvActivities.GridControl = this.gcActivities;
            this.gvActivities.Name = "gvActivities";
            this.gvActivities.OptionsBehavior.AutoSelectAllInEditor = false;
            this.gvActivities.OptionsBehavior.Editable = false;
            this.gvActivities.OptionsBehavior.ReadOnly = true;
            this.gvActivities.OptionsDetail.AllowZoomDetail = false;
            this.gvActivities.OptionsDetail.EnableMasterViewMode = false;
            this.gvActivities.OptionsDetail.ShowDetailTabs = false;
            this.gvActivities.OptionsDetail.ShowEmbeddedDetailIndent = DevExpress.Utils.DefaultBoolean.False;
            this.gvActivities.OptionsDetail.SmartDetailExpand = false;
            this.gvActivities.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gvActivities_CustomUnboundColumnData);
            // 
            // colAction
            // 
            this.colAction.Caption = "Action";
            this.colAction.FieldName = "Action";
            this.colAction.MaxWidth = 350;
            this.colAction.MinWidth = 80;
            this.colAction.Name = "colAction";
            this.colAction.OptionsColumn.ReadOnly = true;
            this.colAction.OptionsColumn.ShowInExpressionEditor = false;
            this.colAction.Visible = true;
            this.colAction.VisibleIndex = 0;
            this.colAction.Width = 124;
            // 
            // colInitialization
            // 
            this.colInitialization.Caption = "Initialization";
            this.colInitialization.FieldName = "Initialization";
            this.colInitialization.MaxWidth = 350;
            this.colInitialization.MinWidth = 75;
            this.colInitialization.Name = "colInitialization";
            this.colInitialization.OptionsColumn.ReadOnly = true;
            this.colInitialization.OptionsColumn.ShowInExpressionEditor = false;
            this.colInitialization.Visible = true;
            this.colInitialization.VisibleIndex = 1;
            this.colInitialization.Width = 77;
            // 
            // colInstance
            // 
            this.colInstance.AppearanceCell.Options.UseTextOptions = true;
            this.colInstance.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colInstance.Caption = "Instance";
            this.colInstance.FieldName = "InstancesDisplay";
            this.colInstance.MaxWidth = 350;
            this.colInstance.MinWidth = 75;
            this.colInstance.Name = "colInstance";
            this.colInstance.OptionsColumn.AllowEdit = false;
            this.colInstance.OptionsColumn.AllowFocus = false;
            this.colInstance.OptionsColumn.ReadOnly = true;
            this.colInstance.OptionsColumn.ShowInExpressionEditor = false;
            this.colInstance.OptionsEditForm.UseEditorColRowSpan = false;
            this.colInstance.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.colInstance.Visible = true;
            this.colInstance.VisibleIndex = 2;
            this.colInstance.Width = 118;
            // 
            // colArguments
            // 
            this.colArguments.AppearanceCell.Options.UseTextOptions = true;
            this.colArguments.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.colArguments.Caption = "Arguments";
            this.colArguments.FieldName = "colArguments";
            this.colArguments.MaxWidth = 350;
            this.colArguments.MinWidth = 75;
            this.colArguments.Name = "colArguments";
            this.colArguments.OptionsColumn.AllowEdit = false;
            this.colArguments.OptionsColumn.ReadOnly = true;
            this.colArguments.OptionsColumn.ShowInExpressionEditor = false;
            this.colArguments.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.colArguments.Visible = true;
            this.colArguments.VisibleIndex = 3;
            this.colArguments.Width = 118;
            // 
            // colStarted
            // 
            this.colStarted.Caption = "Started";
            this.colStarted.FieldName = "DateStarted";
            this.colStarted.MaxWidth = 350;
            this.colStarted.MinWidth = 75;
            this.colStarted.Name = "colStarted";
            this.colStarted.OptionsColumn.ReadOnly = true;
            this.colStarted.OptionsColumn.ShowInExpressionEditor = false;
            this.colStarted.Visible = true;
            this.colStarted.VisibleIndex = 4;
            this.colStarted.Width = 113;
            // 
            // colStatus
            // 
            this.colStatus.Caption = "Status";
            this.colStatus.FieldName = "Status";
            this.colStatus.MaxWidth = 350;
            this.colStatus.MinWidth = 75;
            this.colStatus.Name = "colStatus";
            this.colStatus.OptionsColumn.ReadOnly = true;
            this.colStatus.OptionsColumn.ShowInExpressionEditor = false;
            this.colStatus.Visible = true;
            this.colStatus.VisibleIndex = 5;
            this.colStatus.Width = 76;
            // 
            // colMessage
            // 
            this.colMessage.Caption = "Message";
            this.colMessage.FieldName = "Message";
            this.colMessage.MaxWidth = 350;
            this.colMessage.MinWidth = 75;
            this.colMessage.Name = "colMessage";
            this.colMessage.OptionsColumn.ReadOnly = true;
            this.colMessage.OptionsColumn.ShowInExpressionEditor = false;
            this.colMessage.Visible = true;
            this.colMessage.VisibleIndex = 6;
            this.colMessage.Width = 183;
            // 
            // barManager
            // 
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new System.Drawing.Size(838, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 458);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new System.Drawing.Size(838, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 458);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(838, 0);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 458);
            // 
            // toolTipController
            // 
            this.toolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(838, 458);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gcActivities;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(838, 458);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // barAndDockingController
            // 
            this.barAndDockingController.PropertiesBar.ScaleIcons = false;
            // 
            // popupMenu
            // 
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            // 
            // ActivityListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lcRoot);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ActivityListControl";
            this.Size = new System.Drawing.Size(838, 458);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcActivities)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvActivities)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
