/*
 * Shows the history of defragmentation activities in a master-detail grid. RefreshAsync reads
 * every activity row from the database, puts child activities under their parent, filters the
 * top-level ones with nine toolbar flags and binds the result to the grid. FilterActivities
 * applies the flags again to the cached list without going back to the database. When a master row
 * is expanded, its detail view gets columns that copy the master's visible columns and its own
 * GridViewHelper for check boxes. It is also registered so that widths, horizontal scrolling and
 * check states follow the master. Checks flow both ways: checking a master row sets all its
 * children, and a change in a child sets the master to checked, unchecked or mixed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Properties;
using SelsaRen.Defrag.UI.Clients;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Helpers;
using SelsaRen.Defrag.UI.Properties;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using GridLevelNode = DevExpress.XtraGrid.GridLevelNode;

namespace SelsaRen.Defrag.UI.Controls
{
    /// <summary>
    /// Hosts the activities grid together with its context menu of delete, export, filter and
    /// refresh commands. It also reports progress while loading.
    /// </summary>
    public class ActivitiesControl : XtraUserControl, IRefreshableControl
    {
        /// <summary>
        /// Assigned only at run time, so it stays null while the control is open in the WinForms
        /// designer. RefreshAsync needs it.
        /// </summary>
        private readonly IDataContextFactory m_dataContextFactory;
        private GridViewHelper m_gridViewHelper;
        /// <summary>
        /// Top-level activities from the last load, each holding its children. Both filter paths
        /// start from this list, not from what the grid currently shows.
        /// </summary>
        private List<ActivityViewModel> m_activities = new List<ActivityViewModel>();
        /// <summary>
        /// One helper per detail view that is currently expanded. Helpers are added on expand and
        /// removed on collapse, and UpdateGrid finds them by their view.
        /// </summary>
        private List<GridViewHelper> m_gridViewHelperList = new List<GridViewHelper>();
        /// <summary>
        /// Detail views that are currently open. Each one is given the master's horizontal scroll
        /// position.
        /// </summary>
        private List<GridView> m_detailViews = new List<GridView>();

        /// <summary>
        /// All nine filter flags start as true, so the first load shows every activity.
        /// FilterActivities replaces all nine at once.
        /// </summary>
        private bool m_statusFilterSuccess = true;
        private bool m_statusFilterWarning = true;
        private bool m_statusFilterError = true;
        private bool m_actionFilterAnalyze = true;
        private bool m_actionFilterReorganize = true;
        private bool m_actionFilterRebuild = true;
        private bool m_actionFilterRebuildOnline = true;
        private bool m_initFilterManual = true;
        private bool m_initFilterPolicy = true;

        public ActivitiesControl()
        {
            // Do not remove - used by WinForms designer.
            InitializeComponent();
            // Program.Services is not available in designer mode, so the factory is left unset
            // there.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                m_dataContextFactory = Program.Services.DataContextFactory;
            }

            // This helper manages check-box multi-selection for the master rows. RowChecked,
            // Selected and Selection all read from it.
            m_gridViewHelper = new GridViewHelper(this.GridView);
            m_gridViewHelper.SetupMultiSelection();

            // Header drawing, mouse clicks and the context menu are handled by the helper. Expand,
            // collapse, cell edits, column changes and horizontal scrolling are handled in this
            // class.
            GridView.CustomDrawColumnHeader += m_gridViewHelper.GridView_CustomDrawColumnHeader;
            GridView.MouseDown += m_gridViewHelper.GridView_MouseDown;
            GridView.MasterRowExpanded += gridView_MasterRowExpanded;
            GridView.MasterRowCollapsed += GridView_MasterRowCollapsed;
            GridView.CellValueChanged += GridView_CellValueChanged;
            GridControl.GridColumnChanged += ActivitiesGridControl1_GridColumnChanged;
            GridView.LeftCoordChanged += GridView_LeftCoordChanged;
            GridView.PopupMenuShowing += m_gridViewHelper.GridView_PopupMenuShowing;
            // Bar items take their images by index from imageCollection1. SetIcons refills that
            // collection right after this line.
            barManager1.Images = imageCollection1;
            SetIcons();
            m_gridViewHelper.AddBarItemLinkToExistingPopup(popupMenu1, -1);
            GridView.RowCountChanged += GridView_RowCountChanged;
            GridView.SelectionChanged += GridView_SelectionChanged;
            m_gridViewHelper.NumCheckedChanged += M_gridViewHelper_NumCheckedChanged;
        }

        /// <summary>
        /// Keeps the RowChecked text in step with the number of checked master rows, each time the
        /// helper reports a change.
        /// </summary>
        private void M_gridViewHelper_NumCheckedChanged(object sender, int e)
        {
            RowChecked = m_gridViewHelper.GetCheckedRows().Count().ToString();
        }

        private void GridView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RowSelected = GridView.SelectedRowsCount.ToString();
        }

        public void GridView_RowCountChanged(object sender, EventArgs e)
        {
            RowCount = GridView.RowCount.ToString();
        }
        /// <summary>
        /// Raised with 0 when a refresh starts and with 100 when it ends, whether or not the load
        /// succeeded.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        public GridView GridView => GridControl.GridView;
        public ActivitiesGridControl GridControl => this.activitiesGridControl1;
        public PopupMenu PopupMenu => this.popupMenu1;
        public BarButtonItem BtnDeleteActivity => this.btnDeleteActivity;
        public BarButtonItem BtnRefresh => this.btnRefreshActivity;
        public BarButtonItem BtnFilterActionAnalyze => this.btnActionFilterAnalyze;
        public BarButtonItem BtnFilterActionReorganize => this.btnActionFilterReorganize;
        public BarButtonItem BtnFilterActionRebuild => this.btnActionFilterRebuild;
        public BarButtonItem BtnFilterActionRebuildOnline => this.btnActionFilterRebuildOnline;
        public BarButtonItem BtnFilterStatusSuccess => this.btnStatusFilterSuccess;
        public BarButtonItem BtnFilterStatusWarning => this.btnStatusFilterWarning;
        public BarButtonItem BtnFilterStatusFailed => this.btnStatusFilterFailed;
        public BarButtonItem BtnFilterInitManual => this.btnInitializationFilterManual;
        public BarButtonItem BtnFilterInitPolicy => this.btnInitializationFilterPolicy;
        public BarButtonItem BtnExportCSV => this.btnExportCSV;
        public BarButtonItem BtnExportXML => this.btnExportXML;
        public BarButtonItem BtnExportHTML => this.btnExportHTML;
        /// <summary>
        /// Both come from the master helper's check boxes. They are separate from the highlighted
        /// selection that RowSelected counts.
        /// </summary>
        public ActivityViewModel[] Selected => m_gridViewHelper.GetCheckedRowsObjects<ActivityViewModel>();
        public int[] Selection => m_gridViewHelper.GetCheckedRows();
        public List<GridViewHelper> GridViewDetailHelpers => m_gridViewHelperList;
        /// <summary>
        /// Counters kept as display strings. The row-count, selection and check handlers update
        /// them.
        /// </summary>
        public string RowCount { get; set; }
        public string RowSelected { get; set; }
        public string RowChecked { get; set; }
        public GridViewHelper GridViewHelper => m_gridViewHelper;


        /// <summary>
        /// Loads all activities newest first, builds the parent/child tree, filters it and binds
        /// it. A database error is shown as a warning and does not propagate.
        /// </summary>
        public async System.Threading.Tasks.Task RefreshAsync(ScanDensity scanDensity)
        {
            OnProgressChanged(new ProgressChangedEventArgs(0, null));
            try
            {
                using (var db = this.m_dataContextFactory.Create())
                {
                    // Reads the whole table into memory once, so splitting parents from children
                    // afterwards needs no further queries.
                    var data = await db.Activities.OrderByDescending(a => a.StartTime).ToArrayAsync();
                    // A ParentActivity of 0 marks a top-level activity.
                    m_activities = data
                        .Where(i => i.ParentActivity == 0).Select(d => new ActivityViewModel(d))
                        .ToList();
                    foreach (var parentActivity in m_activities)
                    {
                        // For example, a parent with Id 7 gets every row whose ParentActivity is
                        // 7, kept in newest-first order, or an empty array if there are none.
                        var childs = data.Where(i => i.ParentActivity == parentActivity.Id).Select(d => new ActivityViewModel(d)).ToArray();
                        parentActivity.ChildActivities = childs;
                    }
                    // Only parents go through the filter. Children stay in ChildActivities
                    // whatever the flags are.
                    var filtered = new BindingList<ActivityViewModel>(ActivitiesFilter(m_activities));
                    GridControl.DataSource = new ActivityViewModelRelation(filtered);

                    // Column fitting and sorting are skipped when no activity passed the filter.
                    if (filtered.Count() != 0)
                    {
                        GridView.BestFitColumns();
                        UpdateGrid();
                    }
                }
            }
            catch (System.Data.Entity.Core.EntityException ex)
            {
                // The entity exception is wrapped so the message shown is the repository's own.
                // Its trailing dot is removed before display.
                var exception = Shared.Data.Exceptions.RepositoryException.Wrap(ex);
                MetroMessage.Warning(this, exception.Message.RemoveLastDot(), MessageBoxButtons.OK);
            }
            finally
            {
                OnProgressChanged(new ProgressChangedEventArgs(100, null));
                // This is in the finally block, so the update subscription is made even when
                // loading failed.
                XController.Instance.Updated += activitiesGridControl1.UpdateGridData;
            }
        }

        /// <summary>
        /// Stores the nine flags, reports the enabled ones as a single telemetry event, then
        /// rebinds the grid from the cached m_activities.
        /// </summary>
        public void FilterActivities(bool actionAnalyze, bool actionRebuild, bool actionRebuildOnline, bool actionReorganize,
            bool initManual, bool initPolicy, bool statusSuccess, bool statusWarning, bool statusError)
        {
            //Filter variables
            m_actionFilterAnalyze = actionAnalyze;
            m_actionFilterRebuild = actionRebuild;
            m_actionFilterRebuildOnline = actionRebuildOnline;
            m_actionFilterReorganize = actionReorganize;
            m_initFilterManual = initManual;
            m_initFilterPolicy = initPolicy;
            m_statusFilterSuccess = statusSuccess;
            m_statusFilterWarning = statusWarning;
            m_statusFilterError = statusError;

            // Only enabled flags are added. If every flag is off, the event is sent with an empty
            // dictionary.
            var telemetry = new Dictionary<string, string>();
            if (m_actionFilterAnalyze)
            {
                telemetry.Add("Analyze", TelemetryStrings.ActivitiesAnalyze);
            }
            if (m_actionFilterRebuild)
            {
                telemetry.Add("Rebuild", TelemetryStrings.ActivitiesRebuild);
            }
            if (m_actionFilterRebuildOnline)
            {
                telemetry.Add("RebuildOnLine", TelemetryStrings.ActivitiesRebuildOnline);
            }
            if (m_actionFilterReorganize)
            {
                telemetry.Add("Reorganize", TelemetryStrings.ActivitiesReorganize);
            }
            if (m_initFilterManual)
            {
                telemetry.Add("Manual", TelemetryStrings.ActivitiesManuallyInitialized);
            }
            if (m_initFilterPolicy)
            {
                telemetry.Add("Policy", TelemetryStrings.ActivitiesPolicyInitialized);
            }
            if (m_statusFilterSuccess)
            {
                telemetry.Add("Success", TelemetryStrings.ActivitiesSucceeded);
            }
            if (m_statusFilterWarning)
            {
                telemetry.Add("Warning", TelemetryStrings.ActivitiesWarning);
            }
            if (m_statusFilterError)
            {
                telemetry.Add("Error", TelemetryStrings.ActivitiesFailed);
            }
            Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryActivities, TelemetryStrings.ActivitesFilter, telemetry);
            // Uses the same filtering and binding steps as RefreshAsync, but on the list already
            // in memory.
            var filtered = new BindingList<ActivityViewModel>(ActivitiesFilter(m_activities));
            GridControl.DataSource = new ActivityViewModelRelation(filtered);
            if (filtered.Count() != 0)
            {
                GridView.BestFitColumns();
                UpdateGrid();
            }

        }

        /// <summary>
        /// Replaces the images loaded from the resource stream with the application's icons and
        /// points each bar item at its position in the collection.
        /// </summary>
        private void SetIcons()
        {
            this.imageCollection1.Clear();
            // The collection's image size is taken from the Delete icon, so the other small icons
            // are expected to be the same size.
            var icon = Icons.Delete.Small();
            this.imageCollection1.ImageSize = new System.Drawing.Size(icon.Width, icon.Height);
            this.imageCollection1.AddImage(icon);
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.Export));
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.Filter));
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.Refresh));
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.ActionAnalyze));
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.ActionReorganize));
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.ActionRebuild));
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.ActionRebuild, Overlays.Online, OverlayDock.BottomRight, OverlaySize.Normal));
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.StatusSucceeded));
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.StatusWarning));
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.StatusFailed));
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.InitializationManual));
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.InitializationPolicy));
            // Positions 13 to 15 are loaded, but no button here uses them.
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.ActionStop));
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.ActionPause));
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.ActionResume));
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.ExportCsv));
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.ExportXml));
            this.imageCollection1.AddImage(IconsExtensions.Small(Icons.ExportHtml));

            // Each index is a position in the list above. Inserting or removing an image shifts
            // every later index.
            this.btnDeleteActivity.ImageIndex = 0;
            this.btnExport.ImageIndex = 1;
            this.btnFilter.ImageIndex = 2;
            this.btnRefreshActivity.ImageIndex = 3;
            this.btnActionFilterAnalyze.ImageIndex = 4;
            this.btnActionFilterReorganize.ImageIndex = 5;
            this.btnActionFilterRebuild.ImageIndex = 6;
            this.btnActionFilterRebuildOnline.ImageIndex = 7;
            this.btnStatusFilterSuccess.ImageIndex = 8;
            this.btnStatusFilterWarning.ImageIndex = 9;
            this.btnStatusFilterFailed.ImageIndex = 10;
            this.btnInitializationFilterManual.ImageIndex = 11;
            this.btnInitializationFilterPolicy.ImageIndex = 12;
            this.btnExportCSV.ImageIndex = 16;
            this.btnExportXML.ImageIndex = 17;
            this.btnExportHTML.ImageIndex = 18;
        }

        /// <summary>
        /// Any column change in the grid control leads to a new sort and a new width check.
        /// </summary>
        private void ActivitiesGridControl1_GridColumnChanged(object sender, EventArgs e)
        {
            UpdateGrid();
        }

        //Method that triggers ProgressChanged event
        private void OnProgressChanged(ProgressChangedEventArgs e)
        {
            ProgressChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Forgets the collapsing row's detail view and its helper, so scroll syncing and width
        /// checks stop touching that view.
        /// </summary>
        private void GridView_MasterRowCollapsed(object sender, CustomMasterRowEventArgs e)
        {
            var view = sender as GridView;
            var detailView = view.GetDetailView(e.RowHandle, e.RelationIndex) as GridView;
            if (m_detailViews.Contains(detailView))
            {
                m_detailViews.Remove(detailView);
                // If no helper matches, this gives null, and the Contains check then removes
                // nothing.
                var helper = m_gridViewHelperList.FirstOrDefault(i => i.GridView == detailView);
                if (m_gridViewHelperList.Contains(helper))
                {
                    m_gridViewHelperList.Remove(helper);
                }
            }
        }

        /// <summary>
        /// Builds a detail view that mirrors the master's visible columns, then gives it a
        /// check-box helper, event handlers and aligned widths.
        /// </summary>
        private void gridView_MasterRowExpanded(object sender, CustomMasterRowEventArgs e)
        {
            var view = sender as GridView;
            // Sorted by VisibleIndex so child columns are created in the master's on-screen order.
            // UpdateColumnSizes pairs columns by that index.
            var columns = (sender as GridView).Columns.ToList().OrderBy(o => o.VisibleIndex).ToList();
            var childView = view.GetDetailView(e.RowHandle, e.RelationIndex) as GridView;
            // The master's grouped columns are captured now, and their matching child columns are
            // removed after the child is built.
            var setGroupByColumns = view.GroupedColumns.ToList();
            // Batches all column changes into a single layout pass, which ends at EndUpdate.
            childView.BeginUpdate();
            childView.PreviewIndent = 10;
            childView.Columns.Clear();
            // Headers are hidden because the master's headers label the child columns once their
            // widths are aligned.
            childView.OptionsView.ShowColumnHeaders = false;
            foreach (GridColumn column in columns)
            {
                if (!column.Visible) continue;
                // Matching uses the master column's string form, and each case binds the child to
                // the matching view-model field. For example, the master's "Instance" column shows
                // the field "Server".
                switch (column.ToString())
                {
                    case "Action":
                        childView.Columns.AddVisibleImage("Action", Resources.Action,
                            (ActivityAction[])Enum.GetValues(typeof(ActivityAction)),
                            (ActivityAction a) => a.ToDisplayString(),
                            this.activitiesGridControl1.ActionImageCollection
                        );
                        break;
                    case "Initialization":
                        childView.Columns.AddVisibleEnum<ActivityInitiator>("StartType", Resources.StartTypeText);
                        break;
                    case "Instance":
                        childView.Columns.AddVisible("Server", Resources.SQLServerInstance);
                        break;
                    case "Database":
                        childView.Columns.AddVisible("Database", Resources.Database);
                        break;
                    case "Table":
                        childView.Columns.AddVisible("Table", Resources.Table);

                        break;
                    case "Index":
                        childView.Columns.AddVisible("Index", Resources.Index);
                        break;
                    case "Started":
                        childView.Columns.AddVisibleDateTime("StartTime", Resources.Started).OptionsFilter.AllowFilter = false;
                        break;
                    case "Ended":
                        childView.Columns.AddVisibleDateTime("EndTime", Resources.Ended).OptionsFilter.AllowFilter = false;
                        break;
                    case "Duration":
                        childView.Columns.AddVisible("Duration", Resources.Duration).OptionsFilter.AllowFilter = false;
                        break;
                    case "Status":
                        childView.Columns.AddVisibleImage("Status", Resources.Status,
                            (ActivityResult[])Enum.GetValues(typeof(ActivityResult)), null
                            ,
                            this.activitiesGridControl1.ResultImageCollection
                        ).OptionsFilter.AllowFilter = false;
                        break;
                    case "Message":
                        childView.Columns.AddVisible("Message", Resources.Message).OptionsFilter.AllowFilter = false;
                        break;
                    // An unlisted column adds no child column. The child's border is removed
                    // instead.
                    default:
                        childView.BorderStyle = BorderStyles.NoBorder;
                        break;
                }
            }

            // Each detail view gets its own helper so its rows can be checked separately. It
            // shares the master's popup menu.
            var childHelper = new GridViewHelper(childView);
            childHelper.SetupMultiSelection();
            this.m_gridViewHelperList.Add(childHelper);
            childView.CustomColumnDisplayText += GridView_CustomColumnDisplayText;
            // A check change in a child recomputes the owning master row's check state.
            childView.CellValueChanged += GridViewTests_CellValueChanged;
            childView.PopupMenuShowing += childHelper.GridView_PopupMenuShowing;
            // Selecting rows in a detail view clears the master's selection.
            childView.SelectionChanged += GridViewTests_SelectionChanged;
            childHelper.PopupMenu = PopupMenu;

            // Removes any child column whose caption matches a column the master is grouped by, so
            // the detail follows the master's ungrouped column layout.
            foreach (var column in setGroupByColumns)
            {
                var unusedGroupColumn = childView.Columns.ToList().Where(i => i.Caption == column.Caption).FirstOrDefault();
                childView.Columns.Remove(unusedGroupColumn);
            }
            childView.BestFitColumns();
            childView.EndUpdate();

            // Width syncing runs once for each expanded master row. Each run compares against the
            // focused row's detail view.
            for (int i = 0; i < this.GridView.DataRowCount; i++)
            {
                if (this.GridView.GetMasterRowExpanded(i))
                {
                    var dv = (this.GridView.GetDetailView(this.GridView.FocusedRowHandle, 0) as GridView);
                    UpdateColumnSizes(dv);
                }
            }
            // Registered last, so horizontal scrolling now also moves this view.
            m_detailViews.Add(childView);
        }

        /// <summary>
        /// Keeps master and detail selections from showing at the same time.
        /// </summary>
        private void GridViewTests_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GridView.ClearSelection();
        }

        /// <summary>
        /// Computes the master row's check box from its children. For example, children checked
        /// true, false, true leave the master at null, which is the mixed state.
        /// </summary>
        private void GridViewTests_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var rows = new List<bool>();
            var view = sender as GridView;
            // SourceRowHandle is the master row that owns this detail view. The result is written
            // to that row.
            var handle = view.SourceRowHandle;
            for (int i = 0; i < view.RowCount; i++)
            {
                if (view.IsValidRowHandle(i))
                {
                    rows.Add((bool)view.GetRowCellValue(i, "Checker"));
                }
            }

            // All() returns true on an empty list, so a detail with no valid rows marks its master
            // as checked.
            if (rows.All(i => i))
            {
                this.GridView.SetRowCellValue(handle, "Checker", true);
            }
            else if (rows.All(i => !i))
            {
                this.GridView.SetRowCellValue(handle, "Checker", false);
            }
            else
            {
                this.GridView.SetRowCellValue(handle, "Checker", null);
            }
            m_gridViewHelper.ForceCheckTriState();
        }

        private void GridDetail_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var v = sender as GridView;
            if (v.IsDetailView)
            {
                int masterRowHandle = v.SourceRowHandle;
                if (v.GetSelectedRows().Length == 0)
                {
                    (v.ParentView as GridView).UnselectRow(masterRowHandle);
                }
                else
                {
                    (v.ParentView as GridView).SelectRow(masterRowHandle);
                }
            }
        }

        /// <summary>
        /// Formats duration and time cells in detail views and blanks out values that mean "none".
        /// </summary>
        private void GridView_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName == "Duration")
            {
                var dTS = e.Value as TimeSpan?;
                if (dTS != null)
                {
                    // TimeSpan.MaxValue stands for a duration with no value and is shown as empty.
                    if (dTS == TimeSpan.MaxValue)
                    {
                        e.DisplayText = "";
                    }
                    else
                    {
                        // The hh format shows only the hours part. For example, 1 day 2 h 3 min is
                        // shown as "02:03:00".
                        e.DisplayText = dTS.Value.ToString(@"hh\:mm\:ss");
                    }
                }
            }
            else if (e.Column.FieldName == "EndTime")
            {
                var endTime = e.Value as DateTime?;
                // A time equal to DateTimeOffset.MinValue converted to local time means "not set"
                // and is shown as empty.
                if (endTime == DateTimeOffset.MinValue.LocalDateTime)
                {
                    e.DisplayText = "";
                }
            }
            else if (e.Column.FieldName == "StartTime")
            {
                var startTime = e.Value as DateTime?;
                if (startTime == DateTimeOffset.MinValue.LocalDateTime)
                {
                    e.DisplayText = "";
                }
            }
        }

        /// <summary>
        /// Makes master and child columns at the same visible index equally wide by widening the
        /// narrower one. For example, master 80 and child 95 both become 95.
        /// </summary>
        private void UpdateColumnSizes(GridView childGrid)
        {
            // Starts at index 1, so the first visible column is never paired. Indexing the child's
            // columns by the master's count assumes the child has at least as many visible
            // columns.
            for (int i = 1; i < this.GridView.VisibleColumns.Count; i++)
            {
                if (childGrid.VisibleColumns[i].Width >= this.GridView.VisibleColumns[i].Width)
                {
                    this.GridView.VisibleColumns[i].Width = childGrid.VisibleColumns[i].Width;
                }
                else
                {
                    childGrid.VisibleColumns[i].Width = this.GridView.VisibleColumns[i].Width;
                }
                // The last child column gains one pixel here, and the first child column loses one
                // below.
                if (i == childGrid.VisibleColumns.Count - 1)
                {
                    childGrid.VisibleColumns[i].Width += 1;
                }
            }
            childGrid.Columns[0].Width -= 1;
            // Runs UpdateGrid so the sort and the helpers' width checks see the new widths.
            UpdateGrid();
        }

        /// <summary>
        /// Only a definite true or false on a master row is pushed to its children. The null that
        /// the child handler writes for a mixed state is ignored, so the children's own values stay
        /// as they are.
        /// </summary>
        private void GridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Column.FieldName == "Checker")
            {
                var value = e.Value as bool?;
                if (value != null)
                {
                    UpdateDetailView(value, e.RowHandle);
                }
            }
        }

        /// <summary>
        /// Sets Checker on every view model in the row's first detail view, if that view is open.
        /// </summary>
        private void UpdateDetailView(bool? value, int masterRowHandle)
        {
            // There is no detail view while the master row is collapsed, and then nothing changes.
            var detailView = this.GridView.GetDetailView(masterRowHandle, 0) as GridView;
            if (detailView != null)
            {
                for (int i = 0; i < detailView.RowCount; i++)
                {
                    var rowHandle = detailView.GetRow(i) as ActivityViewModel;
                    if (rowHandle != null)
                    {
                        rowHandle.Checker = value;
                    }
                }
                // The values were written straight into the models, so the view is told to redraw
                // them.
                detailView.LayoutChanged();
            }
        }

        /// <summary>
        /// Sorts the master by StartTime newest first and has every helper check its column widths.
        /// The call is sent to the UI thread when it comes from another thread.
        /// </summary>
        private void UpdateGrid()
        {
            // Calls from another thread are marshalled to the grid's thread through the
            // GridUpdater delegate and then run the branch below.
            if (GridControl.InvokeRequired)
            {
                GridUpdater fr = new GridUpdater(UpdateGrid);
                GridControl.Invoke(fr);
            }
            else
            {
                if (GridView.RowCount > 0)
                {
                    RowCount = GridView.RowCount.ToString();
                    GridView.BeginSort();
                    // BeginSort/EndSort batch the sort-mode and sort-order changes into a single
                    // re-sort.
                    GridView.Columns["StartTime"].SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
                    GridView.Columns["StartTime"].SortOrder = ColumnSortOrder.Descending;
                    GridView.EndSort();

                    this.m_gridViewHelper.CheckColumnWidth();
                    // Only expanded rows have a detail view, and only registered detail views have
                    // a helper whose widths can be checked.
                    for (int i = 0; i < this.GridView.RowCount; i++)
                    {
                        if (this.GridView.GetMasterRowExpanded(i))
                        {
                            var dv = (this.GridView.GetDetailView(i, 0) as GridView);
                            if (dv != null)
                            {
                                var child = m_gridViewHelperList.FirstOrDefault(x => x.GridView == dv);
                                if (child != null)
                                {
                                    child.CheckColumnWidth();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps an activity if it matches any enabled flag in any of the three groups. For
        /// example, with only Manual on, a Manual Rebuild that Failed is kept. With every flag off,
        /// the result is empty.
        /// </summary>
        private List<ActivityViewModel> ActivitiesFilter(List<ActivityViewModel> data)
        {
            var selectedFilters = new List<ActivityViewModel>();
            if (m_actionFilterAnalyze)
            {
                selectedFilters.AddRange(data.Where(i => i.Action == ActivityAction.IndexAnalyze).ToList());
            }

            if (m_actionFilterRebuild)
            {
                selectedFilters.AddRange(data.Where(i => i.Action == ActivityAction.IndexRebuild).ToList());
            }

            if (m_actionFilterRebuildOnline)
            {
                selectedFilters.AddRange(data.Where(i => i.Action == ActivityAction.IndexRebuildOnline).ToList());
            }

            if (m_actionFilterReorganize)
            {
                selectedFilters.AddRange(data.Where(i => i.Action == ActivityAction.IndexReorganize).ToList());
            }

            if (m_initFilterManual)
            {
                selectedFilters.AddRange(data.Where(i => i.StartType == ActivityInitiator.Manual).ToList());
            }

            if (m_initFilterPolicy)
            {
                selectedFilters.AddRange(data.Where(i => i.StartType == ActivityInitiator.Policy).ToList());
            }

            if (m_statusFilterError)
            {
                selectedFilters.AddRange(data.Where(i => i.Status == ActivityResult.Failure).ToList());
            }

            if (m_statusFilterSuccess)
            {
                selectedFilters.AddRange(data.Where(i => i.Status == ActivityResult.Success).ToList());
            }

            if (m_statusFilterWarning)
            {
                selectedFilters.AddRange(data.Where(i => i.Status == ActivityResult.Warning).ToList());
            }

            // An activity that matches several flags is added several times. Grouping by Id keeps
            // its first copy. The result is ordered by flag group, and UpdateGrid re-sorts it
            // later.
            return selectedFilters.GroupBy(i => i.Id)
                .Select(x => x.First()).ToList();
        }

        /// <summary>
        /// Lets UpdateGrid send itself back to the UI thread through Control.Invoke.
        /// </summary>
        private delegate void GridUpdater();

        /// <summary>
        /// Copies the master's horizontal scroll offset to every open detail view so their columns
        /// stay under the master's headers.
        /// </summary>
        private void GridView_LeftCoordChanged(object sender, EventArgs e)
        {
            var view = sender as GridView;
            foreach (var detailView in m_detailViews)
            {
                detailView.LeftCoord = view.LeftCoord;
            }
        }

        /// <summary>
        /// Designer components that Dispose releases, including the bar manager, popup menu and
        /// image collection.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ActivitiesGridControl activitiesGridControl1;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private PopupMenu popupMenu1;
        private ImageCollection imageCollection1;
        private BarButtonItem btnDeleteActivity;
        private BarSubItem btnFilter;
        private BarButtonItem btnRefreshActivity;
        private BarSubItem btnActionFilter;
        private BarSubItem btnStatusFilter;
        private BarButtonItem btnStatusFilterSuccess;
        private BarButtonItem btnStatusFilterWarning;
        private BarButtonItem btnStatusFilterFailed;
        private BarSubItem btnInitializationFilter;
        private BarSubItem btnExport;
        private BarButtonItem btnActionFilterAnalyze;
        private BarButtonItem btnActionFilterReorganize;
        private BarButtonItem btnActionFilterRebuild;
        private BarButtonItem btnActionFilterRebuildOnline;
        private BarButtonItem btnInitializationFilterPolicy;
        private BarButtonItem btnInitializationFilterManual;
        private BarButtonItem btnExportCSV;
        private BarButtonItem btnExportXML;
        private BarButtonItem btnExportHTML;
        private BarAndDockingController barAndDockingController1;

        /// <summary>
        /// Releases the designer-created components before the base control disposes itself.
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
        /// Designer-generated layout: a grid filling the control with one detail level named
        /// "Statistics", a bar manager with four zero-size dock areas, and a context menu of
        /// Delete, Export (CSV, XML, HTML), Filter by (Action, Status, Initialization) and Refresh.
        /// The filter buttons carry Tag values 0 to 8. The image stream loaded here is replaced by
        /// SetIcons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            GridLevelNode gridLevelNode1 = new GridLevelNode();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivitiesControl));
            this.activitiesGridControl1 = new ActivitiesGridControl();
            this.barManager1 = new BarManager(this.components);
            this.barAndDockingController1 = new BarAndDockingController(this.components);
            this.barDockControlTop = new BarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            this.btnDeleteActivity = new BarButtonItem();
            this.btnFilter = new BarSubItem();
            this.btnActionFilter = new BarSubItem();
            this.btnActionFilterAnalyze = new BarButtonItem();
            this.btnActionFilterReorganize = new BarButtonItem();
            this.btnActionFilterRebuild = new BarButtonItem();
            this.btnActionFilterRebuildOnline = new BarButtonItem();
            this.btnStatusFilter = new BarSubItem();
            this.btnStatusFilterSuccess = new BarButtonItem();
            this.btnStatusFilterWarning = new BarButtonItem();
            this.btnStatusFilterFailed = new BarButtonItem();
            this.btnInitializationFilter = new BarSubItem();
            this.btnInitializationFilterManual = new BarButtonItem();
            this.btnInitializationFilterPolicy = new BarButtonItem();
            this.btnRefreshActivity = new BarButtonItem();
            this.btnExport = new BarSubItem();
            this.btnExportCSV = new BarButtonItem();
            this.btnExportXML = new BarButtonItem();
            this.btnExportHTML = new BarButtonItem();
            this.popupMenu1 = new PopupMenu(this.components);
            this.imageCollection1 = new ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.activitiesGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            this.SuspendLayout();
            // 
            // activitiesGridControl1
            // 
            this.activitiesGridControl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.activitiesGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            gridLevelNode1.RelationName = "Statistics";
            this.activitiesGridControl1.LevelTree.Nodes.AddRange(new GridLevelNode[] {
            gridLevelNode1});
            this.activitiesGridControl1.Location = new System.Drawing.Point(0, 0);
            this.activitiesGridControl1.Name = "activitiesGridControl1";
            this.activitiesGridControl1.Size = new System.Drawing.Size(1031, 557);
            this.activitiesGridControl1.TabIndex = 0;
            // 
            // barManager1
            // 
            this.barManager1.Controller = this.barAndDockingController1;
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new BarItem[] {
            this.btnDeleteActivity,
            this.btnFilter,
            this.btnRefreshActivity,
            this.btnExport,
            this.btnActionFilter,
            this.btnStatusFilter,
            this.btnInitializationFilter,
            this.btnStatusFilterSuccess,
            this.btnStatusFilterWarning,
            this.btnStatusFilterFailed,
            this.btnActionFilterAnalyze,
            this.btnActionFilterReorganize,
            this.btnActionFilterRebuild,
            this.btnActionFilterRebuildOnline,
            this.btnInitializationFilterPolicy,
            this.btnInitializationFilterManual,
            this.btnExportCSV,
            this.btnExportXML,
            this.btnExportHTML});
            this.barManager1.MaxItemId = 35;
            // 
            // barAndDockingController1
            // 
            this.barAndDockingController1.PropertiesBar.ScaleIcons = false;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager1;
            this.barDockControlTop.Size = new System.Drawing.Size(1031, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 557);
            this.barDockControlBottom.Manager = this.barManager1;
            this.barDockControlBottom.Size = new System.Drawing.Size(1031, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager1;
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 557);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1031, 0);
            this.barDockControlRight.Manager = this.barManager1;
            this.barDockControlRight.Size = new System.Drawing.Size(0, 557);
            // 
            // btnDeleteActivity
            // 
            this.btnDeleteActivity.Caption = "Delete";
            this.btnDeleteActivity.Id = 0;
            this.btnDeleteActivity.Name = "btnDeleteActivity";
            // 
            // btnFilter
            // 
            this.btnFilter.Caption = "Filter by";
            this.btnFilter.Id = 2;
            this.btnFilter.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.btnActionFilter),
            new LinkPersistInfo(this.btnStatusFilter),
            new LinkPersistInfo(this.btnInitializationFilter)});
            this.btnFilter.Name = "btnFilter";
            // 
            // btnActionFilter
            // 
            this.btnActionFilter.Caption = "Action";
            this.btnActionFilter.Id = 16;
            this.btnActionFilter.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.btnActionFilterAnalyze),
            new LinkPersistInfo(this.btnActionFilterReorganize),
            new LinkPersistInfo(this.btnActionFilterRebuild),
            new LinkPersistInfo(this.btnActionFilterRebuildOnline)});
            this.btnActionFilter.Name = "btnActionFilter";
            // 
            // btnActionFilterAnalyze
            // 
            this.btnActionFilterAnalyze.Caption = "Analyze";
            this.btnActionFilterAnalyze.Id = 22;
            this.btnActionFilterAnalyze.Name = "btnActionFilterAnalyze";
            this.btnActionFilterAnalyze.Tag = 0;
            // 
            // btnActionFilterReorganize
            // 
            this.btnActionFilterReorganize.Caption = "Reorganize";
            this.btnActionFilterReorganize.Id = 23;
            this.btnActionFilterReorganize.Name = "btnActionFilterReorganize";
            this.btnActionFilterReorganize.Tag = 3;
            // 
            // btnActionFilterRebuild
            // 
            this.btnActionFilterRebuild.Caption = "Rebuild";
            this.btnActionFilterRebuild.Id = 25;
            this.btnActionFilterRebuild.Name = "btnActionFilterRebuild";
            this.btnActionFilterRebuild.Tag = 1;
            // 
            // btnActionFilterRebuildOnline
            // 
            this.btnActionFilterRebuildOnline.Caption = "Rebuild online";
            this.btnActionFilterRebuildOnline.Id = 26;
            this.btnActionFilterRebuildOnline.Name = "btnActionFilterRebuildOnline";
            this.btnActionFilterRebuildOnline.Tag = 2;
            // 
            // btnStatusFilter
            // 
            this.btnStatusFilter.Caption = "Status";
            this.btnStatusFilter.Id = 17;
            this.btnStatusFilter.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.btnStatusFilterSuccess),
            new LinkPersistInfo(this.btnStatusFilterWarning),
            new LinkPersistInfo(this.btnStatusFilterFailed)});
            this.btnStatusFilter.Name = "btnStatusFilter";
            // 
            // btnStatusFilterSuccess
            // 
            this.btnStatusFilterSuccess.Caption = "Success";
            this.btnStatusFilterSuccess.Id = 19;
            this.btnStatusFilterSuccess.Name = "btnStatusFilterSuccess";
            this.btnStatusFilterSuccess.Tag = 6;
            // 
            // btnStatusFilterWarning
            // 
            this.btnStatusFilterWarning.Caption = "Warning";
            this.btnStatusFilterWarning.Id = 20;
            this.btnStatusFilterWarning.Name = "btnStatusFilterWarning";
            this.btnStatusFilterWarning.Tag = 7;
            // 
            // btnStatusFilterFailed
            // 
            this.btnStatusFilterFailed.Caption = "Failed";
            this.btnStatusFilterFailed.Id = 21;
            this.btnStatusFilterFailed.Name = "btnStatusFilterFailed";
            this.btnStatusFilterFailed.Tag = 8;
            // 
            // btnInitializationFilter
            // 
            this.btnInitializationFilter.Caption = "Initialization";
            this.btnInitializationFilter.Id = 18;
            this.btnInitializationFilter.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.btnInitializationFilterManual),
            new LinkPersistInfo(this.btnInitializationFilterPolicy)});
            this.btnInitializationFilter.Name = "btnInitializationFilter";
            // 
            // btnInitializationFilterManual
            // 
            this.btnInitializationFilterManual.Caption = "Manual";
            this.btnInitializationFilterManual.Id = 28;
            this.btnInitializationFilterManual.Name = "btnInitializationFilterManual";
            this.btnInitializationFilterManual.Tag = 4;
            // 
            // btnInitializationFilterPolicy
            // 
            this.btnInitializationFilterPolicy.Caption = "Policy";
            this.btnInitializationFilterPolicy.Id = 27;
            this.btnInitializationFilterPolicy.Name = "btnInitializationFilterPolicy";
            this.btnInitializationFilterPolicy.Tag = 5;
            // 
            // btnRefreshActivity
            // 
            this.btnRefreshActivity.Caption = "Refresh";
            this.btnRefreshActivity.Id = 3;
            this.btnRefreshActivity.Name = "btnRefreshActivity";
            // 
            // btnExport
            // 
            this.btnExport.Caption = "Export";
            this.btnExport.Id = 15;
            this.btnExport.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.btnExportCSV),
            new LinkPersistInfo(this.btnExportXML),
            new LinkPersistInfo(this.btnExportHTML)});
            this.btnExport.Name = "btnExport";
            // 
            // btnExportCSV
            // 
            this.btnExportCSV.Caption = "CSV";
            this.btnExportCSV.Id = 29;
            this.btnExportCSV.Name = "btnExportCSV";
            // 
            // btnExportXML
            // 
            this.btnExportXML.Caption = "XML";
            this.btnExportXML.Id = 30;
            this.btnExportXML.Name = "btnExportXML";
            // 
            // btnExportHTML
            // 
            this.btnExportHTML.Caption = "HTML";
            this.btnExportHTML.Id = 31;
            this.btnExportHTML.Name = "btnExportHTML";
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
            new LinkPersistInfo(this.btnDeleteActivity, true),
            new LinkPersistInfo(this.btnExport),
            new LinkPersistInfo(this.btnFilter),
            new LinkPersistInfo(this.btnRefreshActivity, true)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            // 
            // ActivitiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.activitiesGridControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ActivitiesControl";
            this.Size = new System.Drawing.Size(1031, 557);
            ((System.ComponentModel.ISupportInitialize)(this.activitiesGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barAndDockingController1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
