/*
 * Shows defrag activities in a DevExpress master-detail grid, where each master row can expand
 * into its "Statistics" relation. At runtime the constructor reads shared services; in both
 * runtime and design mode it then builds the view, fills the icon collections and defines the
 * columns, in that order. UpdateGridData takes an incoming Activity and copies its message,
 * status, times and after-statistics into the matching view model. For a child activity it also
 * refreshes the parent row's expanded detail view and lines up master and child column widths,
 * then raises GridColumnChanged. Display-text handlers blank out sentinel values such as minimum
 * dates and TimeSpan.MaxValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI.Clients;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Helpers;
using SelsaRen.Defrag.UI.Properties;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace SelsaRen.Defrag.UI.Controls
{
    /// <summary>
    /// Activities grid control
    /// </summary>
    [ToolboxItem(true)]
    public class ActivitiesGridControl : GridControl, IGridControl
    {
        private BindingSource m_bindingSource = new BindingSource();

        private List<GridView> m_detailViews = new List<GridView>();

        private List<GridViewHelper> m_gridViewHelperList = new List<GridViewHelper>();

        private readonly List<ActivityInitiator> m_activityFilterInitiator = new List<ActivityInitiator>();

        private readonly List<ActivityAction> m_activityFilterAction = new List<ActivityAction>();

        /// <summary>
        /// Filled in the constructor, at runtime only, with Failure, Success and Cancel.
        /// </summary>
        private readonly List<ActivityResult> m_activityFilterResult = new List<ActivityResult>();

        private readonly IDataContextFactory m_dataContextFactory;

        /// <summary>
        /// Copied once from the XController singleton at runtime; in the designer it keeps its
        /// default value.
        /// </summary>
        private ScanDensity ScanDensity;

        /// <summary>
        /// Occurs when grid column changes
        /// </summary>
        public event EventHandler GridColumnChanged;

        #region Properies

        /// <summary>
        /// Result image collection
        /// </summary>
        public ImageCollection ResultImageCollection
        {
            get { return this.resultImageCollection; }
        }

        /// <summary>
        /// Action image collection
        /// </summary>
        public ImageCollection ActionImageCollection
        {
            get { return actionImageCollection; }
        }

        /// <summary>
        /// Gets the grid view object
        /// </summary>
        public GridView GridView
        {
            get
            {
                return this.mainGridView;
            }
        }
        #endregion

        #region Constructor

        public ActivitiesGridControl()
        {
            // In the Visual Studio designer UsageMode is Designtime, so Program.Services and
            // XController are not touched there, while InitializeComponent, SetIcons and
            // InitColumns run in both modes.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                m_dataContextFactory = Program.Services.DataContextFactory;

                ScanDensity = XController.Instance.ScanDensity;

                m_activityFilterResult.Add(ActivityResult.Failure);
                m_activityFilterResult.Add(ActivityResult.Success);
                m_activityFilterResult.Add(ActivityResult.Cancel);
            }

            // Must run first: it creates mainGridView and the three image collections that
            // SetIcons fills and InitColumns reads through GridView.
            InitializeComponent();

            SetIcons();
            InitColumns();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Update grid data
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="activity"></param>
        public void UpdateGridData(object sender, Activity activity)
        {
            // If DataSource is not an ActivityViewModelRelation, dataSource is null and the
            // lookups below throw; the empty catch blocks discard that, so the call then changes
            // nothing.
            var dataSource = this.DataSource as ActivityViewModelRelation;
            if (activity != null)
            {
                // A ParentActivity of 0 marks a top-level row; any other value is the Id of the
                // master row that owns this child.
                if (activity.ParentActivity == 0)
                {
                    try
                    {
                        // SingleOrDefault throws if two rows share the Id; the exception is
                        // swallowed and neither the row nor the grid is refreshed.
                        var activityViewModel = dataSource.SingleOrDefault(i => i.Id == activity.Id);
                        if (activityViewModel != null)
                        {
                            activityViewModel.Message = activity.Message;
                            activityViewModel.Status = activity.Result;
                            activityViewModel.StartTime = activity.StartTime?.LocalDateTime;
                            activityViewModel.EndTime = activity.EndTime?.LocalDateTime;
                            // Only the "after" values of the first Statistics entry are updated,
                            // and the "before" values are left as they were; an empty Statistics
                            // list throws here and skips the refresh.
                            activityViewModel.Statistics[0].FragmentationAfter = activity.FragmentationAfter;
                            activityViewModel.Statistics[0].FragmentsAfter = activity.FragmentsAfter;
                            activityViewModel.Statistics[0].PagesAfter = activity.PagesAfter;
                        };
                        GridView.RefreshData();
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    try
                    {
                        // Finds the parent by Id, takes its ChildActivities, then the child by Id.
                        // If no parent matches, the first SingleOrDefault yields null and the
                        // second call throws, so the detail view is not refreshed.
                        var activityViewModel = dataSource.Where(i => i.Id == activity.ParentActivity).Select(d => d.ChildActivities).SingleOrDefault().SingleOrDefault(i => i.Id == activity.Id);
                        if (activityViewModel != null)
                        {
                            activityViewModel.Message = activity.Message;
                            activityViewModel.Status = activity.Result;
                            activityViewModel.StartTime = activity.StartTime?.LocalDateTime;
                            activityViewModel.EndTime = activity.EndTime?.LocalDateTime;
                            activityViewModel.Statistics[0].FragmentationAfter = activity.FragmentationAfter;
                            activityViewModel.Statistics[0].FragmentsAfter = activity.FragmentsAfter;
                            activityViewModel.Statistics[0].PagesAfter = activity.PagesAfter;
                        }

                        //expand the detail grid
                        UpdateDetailView(activity);

                        GridView.RefreshData();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void OnGridColumnChanged(EventArgs e)
        {
            GridColumnChanged?.Invoke(this, e);
        }

        private void SetIcons()
        {
            // Each collection is cleared first, so a repeated call rebuilds it rather than
            // appending to it.
            actionImageCollection.Clear();

            var image = Icons.Sql.Small();

            // All three collections use the pixel size of the small Sql icon, and each size is set
            // before any image is added.
            actionImageCollection.ImageSize = new System.Drawing.Size(image.Width, image.Height);
            actionImageCollection.AddImage(image);
            actionImageCollection.AddImage(Icons.Progress.Small());
            actionImageCollection.AddImage(Icons.Progress.Small());
            actionImageCollection.AddImage(Icons.Data.Small());
            actionImageCollection.AddImage(Icons.Data.Small(Overlays.QuestionMark, OverlayDock.BottomRight));
            actionImageCollection.AddImage(Icons.Scheduler.Small());
            actionImageCollection.AddImage(Icons.Calendar.Small());
            actionImageCollection.AddImage(Icons.Calendar.Small());

            resultImageCollection.Clear();

            resultImageCollection.ImageSize = new System.Drawing.Size(image.Width, image.Height);
            resultImageCollection.AddImage(Icons.Busy.Small());
            resultImageCollection.AddImage(Icons.CriticalMessage.Small());
            resultImageCollection.AddImage(Icons.Information.Small());
            resultImageCollection.AddImage(Icons.Warning.Small());
            resultImageCollection.AddImage(Icons.OK.Small());
            resultImageCollection.AddImage(Icons.StopProgress.Small());
            resultImageCollection.AddImage(Icons.Not.Small());
            resultImageCollection.AddImage(Icons.ToDo.Small());

            initiatorImageCollection.Clear();

            initiatorImageCollection.ImageSize = new System.Drawing.Size(image.Width, image.Height);
            initiatorImageCollection.AddImage(Icons.Person.Small());
            initiatorImageCollection.AddImage(Icons.Scheduler.Small());
        }

        private void InitColumns()
        {
            //Enable read only
            GridView.OptionsBehavior.ReadOnly = true;
            GridView.OptionsBehavior.Editable = false;
            // With auto-population off, only the eleven columns added below appear, whatever
            // properties the view models expose.
            GridView.OptionsBehavior.AutoPopulateColumns = false;

            GridView.OptionsDetail.ShowDetailTabs = true;

            //Set the focus rectangle style
            GridView.FocusRectStyle = DrawFocusRectStyle.RowFocus;

            GridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            GridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            GridView.OptionsSelection.CheckBoxSelectorColumnWidth = 26;
            GridView.OptionsSelection.MultiSelect = true;

            GridView.OptionsView.ColumnAutoWidth = false;
            GridView.OptionsView.ShowHorizontalLines = DefaultBoolean.True;
            GridView.OptionsView.ShowIndicator = false;

            // Clearing first keeps the column set unchanged if this method runs again.
            GridView.Columns.Clear();

            GridView.Columns.AddVisibleImage("Action", Properties.Resources.Action, (ActivityAction[])Enum.GetValues(typeof(ActivityAction)), (value) => value.ToDisplayString(), actionImageCollection);
            GridView.Columns.AddVisibleEnum<ActivityInitiator>("StartType", Properties.Resources.StartTypeText);
            GridView.Columns.AddVisible("Server", Properties.Resources.SQLServerInstance);
            GridView.Columns.AddVisible("Database", Properties.Resources.Database);
            GridView.Columns.AddVisible("Table", Properties.Resources.Table);
            GridView.Columns.AddVisible("Index", Properties.Resources.Index);
            // Filtering is turned off for the start, end, duration, status and message columns.
            GridView.Columns.AddVisibleDateTime("StartTime", Properties.Resources.Started, formatString: "G").OptionsFilter.AllowFilter = false;
            GridView.Columns.AddVisibleDateTime("EndTime", Properties.Resources.Ended, formatString: "G").OptionsFilter.AllowFilter = false;
            GridView.Columns.AddVisible("Duration", Properties.Resources.Duration).OptionsFilter.AllowFilter = false;
            GridView.Columns.AddVisibleImage("Status", Properties.Resources.Status, (ActivityResult[])Enum.GetValues(typeof(ActivityResult)), descriptionFunc: null, smallImages: resultImageCollection).OptionsFilter.AllowFilter = false;
            GridView.Columns.AddVisible("Message", Properties.Resources.Message).OptionsFilter.AllowFilter = false;

            // Lets master rows expand into the "Statistics" level registered in
            // InitializeComponent.
            GridView.OptionsDetail.EnableMasterViewMode = true;
            GridView.OptionsDetail.ShowDetailTabs = false;

            GridView.CustomColumnDisplayText += GridView_CustomColumnDisplayText;

            GridView.DragObjectOver += GridView_DragObjectOver;

            GridView.DetailVerticalIndent = 0;
            GridView.LevelIndent = 16;
            GridView.OptionsDetail.DetailMode = DetailMode.ExpandedCaptionMultiDetails;
            GridView.FilterEditorCreated += GridView_FilterEditorCreated;
            GridView.ColumnPositionChanged += GridView_ColumnPositionChanged;

            // A Custom sort mode makes grouping on Status go through GridView_CustomColumnGroup
            // rather than the default comparison.
            GridView.Columns["Status"].SortMode = ColumnSortMode.Custom;
            GridView.CustomColumnGroup += new CustomColumnSortEventHandler(GridView_CustomColumnGroup);
        }

        private void GridView_CustomColumnGroup(object sender, CustomColumnSortEventArgs e)
        {
            if (e.Column.FieldName == "Status")
            {
                // Compares the values as text, so groups follow the enum names rather than their
                // numeric values, for example "Cancel" before "Failure" before "Success".
                int res = Comparer.Default.Compare((e.Value1).ToString(), (e.Value2).ToString());
                e.Result = res;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Pairs master and child columns by visible position, not by field name, so the child must
        /// have at least as many visible columns as the master.
        /// </summary>
        private void UpdateColumnSizes(GridView childGrid)
        {
            // Starts at index 1, leaving column 0 out of the sync. For each pair the narrower
            // column is widened to match the wider one: a master width of 80 against a child width
            // of 120 sets the master to 120, and 100 against 60 sets the child to 100.
            for (int i = 1; i < GridView.VisibleColumns.Count; i++)
            {
                if (childGrid.VisibleColumns[i].Width >= GridView.VisibleColumns[i].Width)
                {
                    GridView.VisibleColumns[i].Width = childGrid.VisibleColumns[i].Width;
                }
                else
                {
                    childGrid.VisibleColumns[i].Width = GridView.VisibleColumns[i].Width;
                }

                if (i == childGrid.VisibleColumns.Count - 1)
                {
                    // The last child column gets one extra pixel, and child column 0 loses one
                    // pixel below.
                    childGrid.VisibleColumns[i].Width += 1;
                }
            }
            childGrid.Columns[0].Width -= 1;

            // Lets listeners react to the new widths; the event arguments are null.
            OnGridColumnChanged(null);
        }

        /// <summary>
        /// Scans the master rows in display order and maps each row handle to its index in the data
        /// source to find the row whose Id equals the activity's ParentActivity.
        /// </summary>
        private void UpdateDetailView(Activity activity)
        {
            var parentRow = -1;

            for (var i = 0; i < GridView.DataRowCount; i++)
            {
                if (GridView.IsValidRowHandle(i))
                {
                    var dataSourceRowIndex = GridView.GetDataSourceRowIndex(i);
                    // Here DataSource is cast to List<ActivityViewModel>; a source of another type
                    // throws, and the caller's catch discards the exception.
                    if (((List<ActivityViewModel>)this.DataSource)[dataSourceRowIndex].Id == activity.ParentActivity)
                    {
                        parentRow = i;
                        break;
                    }
                }
            }

            // Only a parent row that is currently expanded is refreshed; a collapsed parent is
            // left alone.
            if (GridView.IsValidRowHandle(parentRow))
                if (GridView.GetMasterRowExpanded(parentRow))
                {
                    // Refreshes the visible detail view before the master row is expanded, then
                    // best-fits the child's columns so that UpdateColumnSizes compares their
                    // fitted widths.
                    var detailView = GridView.GetVisibleDetailView(parentRow);
                    detailView.RefreshData();
                    GridView.ExpandMasterRow(parentRow);

                    if (detailView is GridView childGrid)
                    {
                        childGrid.BestFitColumns();
                        UpdateColumnSizes(childGrid);
                    }
                }
        }

        private void GridView_ColumnPositionChanged(object sender, EventArgs e)
        {
            // BeginUpdate and EndUpdate batch the collapse and best-fit into a single repaint.
            GridView.BeginUpdate();
            try
            {
                int rows = GridView.DataRowCount;
                // CollapseAllDetails is called once for each data row, so the loop runs zero times
                // when the grid has no rows.
                for (int i = 0; i < rows; i++)
                {
                    GridView.CollapseAllDetails();
                }
            }
            finally
            {
                // Placed in finally so the columns are re-fitted and updates resumed even if
                // collapsing throws.
                GridView.BestFitColumns();
                GridView.EndUpdate();
            }
        }

        private void GridView_FilterEditorCreated(object sender, FilterControlEventArgs e)
        {
            // Replaces the filter editor's title with this fixed English text.
            e.FilterBuilder.Text = "Filter editor";
        }

        private void GridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName == "Duration")
            {
                if (e.Value is TimeSpan ts)
                {
                    // TimeSpan.MaxValue shows a blank cell.
                    if (ts == TimeSpan.MaxValue)
                    {
                        e.DisplayText = "";
                    }
                    else
                    {
                        // The hh specifier shows only the hours part and drops whole days: 1:02:03
                        // shows "01:02:03", while 1 day and 2 hours shows "02:00:00".
                        e.DisplayText = ts.ToString(@"hh\:mm\:ss");
                    }
                }
            }
            if (e.Column.FieldName == "EndTime")
            {
                // A value that is not a DateTime becomes null, which never equals the sentinel, so
                // its text is left unchanged.
                DateTime? date = e.Value as DateTime?;
                // DateTimeOffset.MinValue in local time shows blank, both here and for StartTime.
                if (date == DateTimeOffset.MinValue.LocalDateTime)
                {
                    e.DisplayText = "";
                }
            }
            else if (e.Column.FieldName == "StartTime")
            {
                DateTime? date = e.Value as DateTime?;
                if (date == DateTimeOffset.MinValue.LocalDateTime)
                {
                    e.DisplayText = "";
                }
            }

            if (e.Column.FieldName == "Progress")
            {
                // Convert.ToInt32 returns 0 for a null value, so both null and 0 show a blank
                // cell.
                int progress = Convert.ToInt32(e.Value);
                if (progress == 0)
                {
                    e.DisplayText = "";
                }
            }
        }

        private void GridView_DragObjectOver(object sender, DragObjectOverEventArgs e)
        {
            // Turns off hiding a column by dragging it out of the grid as soon as any column drag
            // passes over the view.
            GridView.OptionsCustomization.AllowQuickHideColumns = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the main view and image collections, brackets their setup with BeginInit and
        /// EndInit, and registers a level node named "Statistics" so that relation becomes each
        /// master row's detail.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivitiesGridControl));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.mainGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.actionImageCollection = new DevExpress.Utils.ImageCollection();
            this.initiatorImageCollection = new DevExpress.Utils.ImageCollection();
            this.resultImageCollection = new DevExpress.Utils.ImageCollection();
            ((System.ComponentModel.ISupportInitialize)(this.mainGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.initiatorImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // mainGridView
            // 
            this.mainGridView.GridControl = this;
            this.mainGridView.Name = "mainGridView";
            // 
            // gridControl
            // 
            gridLevelNode1.RelationName = "Statistics";
            this.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.MainView = this.mainGridView;
            this.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.mainGridView});
            ((System.ComponentModel.ISupportInitialize)(this.mainGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.initiatorImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.resultImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private GridView mainGridView;

        private ImageCollection actionImageCollection;
        private ImageCollection initiatorImageCollection;
        private ImageCollection resultImageCollection;
        private System.ComponentModel.IContainer components;
    }
}
