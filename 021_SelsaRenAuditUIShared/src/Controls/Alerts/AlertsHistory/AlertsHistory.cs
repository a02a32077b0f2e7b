/*
 * Shows a paged, read-only grid of alert history entries for one server or for all servers, with a
 * summary panel for the selection and toolbar and context-menu actions for grouping, find, refresh
 * and deletion. Data lives in an AlertsHistoryViewModel: RefreshAlerts reloads it on a worker
 * task, then RefreshDatasource moves back to the UI thread to rebind the grid, pager, total label
 * and empty page, and raises HighestSeverityChanged. Page size comes from
 * CalculateNoOfRowsThatCanFitInGrid, which measures how many rows fit whenever the grid height
 * changes and then triggers a reload. Grouping state is kept in flags that SetGroupIndexes
 * reapplies after each reload, and since SetGroupIndexes reads m_server.Type, ShowAlertHistory
 * must have set a server before a reload returns rows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertsHistory.Dialogs;
using SelsaRen.Audit.UI.Shared.Controls.Configure;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Audit.UI.Shared.Reports;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using SummaryModel = SelsaRen.Audit.UI.Shared.Controls.Configure.Summary.SummaryModel;
using SummaryItem = SelsaRen.Audit.UI.Shared.Controls.Configure.Summary.SummaryItemWrapper;

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertsHistory
{
    public partial class AlertsHistory : BaseControl
    {
        #region Fields

        public int m_numOfGroupRows;

        /// <summary>
        /// Static, so it is shared by every instance of this control; true while rows are grouped
        /// by severity, and it is passed to the view model on each reload.
        /// </summary>
        private static bool m_btnSortClicked;

        /// <summary>
        /// Recomputed on every rebind from the loaded report count.
        /// </summary>
        private bool m_alertReportsListEmpty;

        /// <summary>
        /// Toggled by the group-by-server button and reapplied by SetGroupIndexes after each
        /// reload.
        /// </summary>
        private bool m_btnGroupByServerClicked;

        /// <summary>
        /// True while the grid is filled with placeholder rows for measuring, so the selection and
        /// popup handlers ignore the events that rebinding raises.
        /// </summary>
        private bool m_checkingDisabled;

        /// <summary>
        /// Set only by the remove-all button; every exit path of RemoveReportsFromDatabase clears
        /// it again.
        /// </summary>
        private bool m_clearAllReportsClicked;

        /// <summary>
        /// Last measured grid height; an unchanged height means the page size is still valid.
        /// </summary>
        private int m_gridHeight;

        private AlertsHistoryViewModel m_historyViewModel;

        /// <summary>
        /// True only when exactly one report is selected, to pick the singular confirmation text;
        /// reset once the question is answered.
        /// </summary>
        private bool m_oneAlertSelected;

        /// <summary>
        /// Server whose history is shown; sent with the severity image through
        /// HighestSeverityChanged.
        /// </summary>
        private ServersTreeItemWrapper m_server;

        private IntegratedWait m_wait;

        #endregion

        #region Constructors

        public AlertsHistory()
        {
            InitializeComponent();
            m_historyViewModel = new AlertsHistoryViewModel();
            m_wait = new IntegratedWait(this);
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised after each rebind with the current server and the image for the highest severity
        /// among the loaded reports.
        /// </summary>
        public event Action<ServersTreeItemWrapper, Image> HighestSeverityChanged;

        #endregion

        #region Methods

        public void ShowAlertHistory(ServersTreeItemWrapper server)
        {
            m_wait.ShowWait(() =>
            {
                m_historyViewModel.ChangeServer(server);
                // m_server is assigned before RefreshAlerts starts, so the background refresh
                // always sees the new server.
                m_server = server;
                RefreshAlerts();
            }, GuiStrings.Loading, "");
        }

        private void btnFind_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Toggles the grid's find panel on each click.
            if (!gvAlertHistory.IsFindPanelVisible)
                gvAlertHistory.ShowFindPanel();
            else gvAlertHistory.HideFindPanel();
        }

        /// <summary>
        /// Turning server grouping on makes the server the outer group and, if severity grouping is
        /// active, severity the inner one; turning it off ungroups and hides the server column and
        /// resets the image column width.
        /// </summary>
        private void btnGroupServer_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!m_btnGroupByServerClicked)
            {
                colServer.GroupIndex = 0;
                if (m_btnSortClicked)
                    colSeverity.GroupIndex = 1;
                gvAlertHistory.ExpandAllGroups();
                m_btnGroupByServerClicked = true;
            }
            else
            {
                colServer.UnGroup();
                colServer.Visible = false;
                gvAlertHistory.ExpandAllGroups();
                m_btnGroupByServerClicked = false;
                colSevertyImage.Width = 20;
            }
        }

        private void btnGroupSeverity_ItemClick(object sender, ItemClickEventArgs e)
        {
            GroupSort();
        }

        private void btnRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The user-triggered refresh runs inside the wait indicator, unlike the F5 key path.
            m_wait.ShowWait(RefreshAlerts, GuiStrings.Loading, "");
        }

        private void btnRemove_ItemClick(object sender, ItemClickEventArgs e)
        {
            RemoveReportsFromDatabase();
        }

        private void btnRemoveAllAlerts_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Set before the call so the removal goes ahead with the delete-all question even when
            // no row is selected.
            m_clearAllReportsClicked = true;
            RemoveReportsFromDatabase();
        }

        /// <summary>
        /// Returns false without work when the height is unchanged; otherwise it grows a list of
        /// empty placeholder wrappers by 100 at a time, binds it and measures, looping while every
        /// placeholder still shows. Example: if 150 rows fit, 100 placeholders all show (100 &gt;=
        /// 100), so 200 are bound, 150 show, and PageSize becomes 150; if 17 fit, one pass gives
        /// 17.
        /// </summary>
        private bool CalculateNoOfRowsThatCanFitInGrid()
        {
            if (gcAlertHistory.Height == m_gridHeight)
                return false;
            m_gridHeight = gcAlertHistory.Height;

            m_checkingDisabled = true;
            var reports = new List<AlertsHistoryViewModel.AlertsHistoryWrapper>();

            // Grouping is removed during measuring because group rows would take space from data
            // rows, then restored afterwards.
            gcAlertHistory.DataSource = null;
            var groupSeverity = colSeverity.GroupIndex;
            var groupServer = colServer.GroupIndex;
            colSeverity.GroupIndex = -1;
            colServer.GroupIndex = -1;


            var pageSize = m_historyViewModel.PageSize;
            while (pageSize >= reports.Count)
            {
                for (var i = 0; i < 100; i++)
                    reports.Add(new AlertsHistoryViewModel.AlertsHistoryWrapper());
                gcAlertHistory.DataSource = reports;
                gcAlertHistory.RefreshDataSource();
                gcAlertHistory.ForceInitialize();
                pageSize = GetVisibleRowCount(gvAlertHistory);
                gcAlertHistory.DataSource = null;
            }
            colServer.GroupIndex = groupServer;
            colSeverity.GroupIndex = groupSeverity;
            m_checkingDisabled = false;

            m_historyViewModel.PageSize = pageSize;
            return true;
        }

        private void dmSummary_StartDocking(object sender, DevExpress.XtraBars.Docking.DockPanelCancelEventArgs e)
        {
            // Cancelling every docking attempt keeps the summary panel fixed on the right.
            e.Cancel = true;
        }

        private void FireHighestSeverityChange()
        {
            var img = ServerHighestSeverity();
            if (HighestSeverityChanged != null)
                HighestSeverityChanged(m_server, img);
        }

        private void gcAlertHistory_KeyUp(object sender, KeyEventArgs e)
        {
            // Delete removes the selection; F5 reloads without the wait indicator.
            if (e.KeyCode == Keys.Delete)
                RemoveReportsFromDatabase();
            if (e.KeyCode == Keys.F5)
                RefreshAlerts();
        }

        private void gcAlertHistory_Resize(object sender, EventArgs e)
        {
            // Reloads only when the measured height actually changed, as the new page size needs
            // new data.
            if (CalculateNoOfRowsThatCanFitInGrid())
                RefreshAlerts();
        }

        /// <summary>
        /// Maps each selected handle to its row with an as-cast, so a row that is not a wrapper is
        /// added as null.
        /// </summary>
        private List<AlertsHistoryViewModel.AlertsHistoryWrapper> GetSelectedReports()
        {
            var reports = new List<AlertsHistoryViewModel.AlertsHistoryWrapper>();
            foreach (var rowId in gvAlertHistory.GetSelectedRows())
            {
                var report = gvAlertHistory.GetRow(rowId) as AlertsHistoryViewModel.AlertsHistoryWrapper;
                reports.Add(report);
            }
            return reports;
        }

        //calculate how many rows can fit in grid
        private int GetVisibleRowCount(GridView view)
        {
            // Returns 0 before the view info is built; otherwise counts drawn rows, dropping the
            // last one if it is clipped. Example: 18 rows drawn with the last cut off gives 17.
            var info = view.GetViewInfo() as GridViewInfo;
            if (info == null || info.RowsInfo == null || info.RowsInfo.Count == 0) return 0;
            var fullVisible = view.IsRowVisible(info.RowsInfo[info.RowsInfo.Count - 1].RowHandle) == RowVisibleState.Visible;
            return info.RowsInfo.Count - (fullVisible ? 0 : 1);
        }

        /// <summary>
        /// Date stays the primary sort and severity the secondary one before grouping by severity.
        /// </summary>
        private void GroupBySeverity()
        {
            colSeverity.SortIndex = 1;
            colDate.SortIndex = 0;
            colSeverity.Group();
            m_btnSortClicked = true;
            gvAlertHistory.ExpandAllGroups();
            // Changing the height by one pixel makes gcAlertHistory_Resize see a new height,
            // recompute the page size and reload with the new grouping; SortByDate reverses it.
            gcAlertHistory.Height += 1;
        }

        private void GroupSort()
        {
            // One button toggles between severity grouping and plain date order.
            if (!m_btnSortClicked)
                GroupBySeverity();
            else SortByDate();
        }

        private void gvAlertHistory_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // No context menu while the grid is being measured, and none over group rows.
            if (m_checkingDisabled)
                return;
            if (e.HitInfo.InRow && !e.HitInfo.InGroupRow)
            {
                var showAt = MousePosition;
                popupMenu.ShowPopup(showAt);
            }
        }

        private void gvAlertHistory_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // Updates the summary, then drops group rows from the selection so only data rows stay
            // selected.
            if (m_checkingDisabled) return;
            ShowAlertInfo();
            UnselectGroup();
        }

        private void pcPager_PageChange(PagerControl.PageChangeType obj)
        {
            // Clearing the selection first keeps a selection from the old page out of the new one.
            gvAlertHistory.ClearSelection();
            switch (obj)
            {
                case PagerControl.PageChangeType.FirstPage:
                    UpdatePageIndex(AlertsHistoryViewModel.PageIndexChange.First);
                    break;
                case PagerControl.PageChangeType.LastPage:
                    UpdatePageIndex(AlertsHistoryViewModel.PageIndexChange.Last);
                    break;
                case PagerControl.PageChangeType.NextPage:
                    UpdatePageIndex(AlertsHistoryViewModel.PageIndexChange.Next);
                    break;
                case PagerControl.PageChangeType.PreviousPage:
                    UpdatePageIndex(AlertsHistoryViewModel.PageIndexChange.Prev);
                    break;
                case PagerControl.PageChangeType.ManuallyEntered:
                    // The typed page number is handed to the view model before asking it to jump
                    // there.
                    m_historyViewModel.ManuallyEnteredPage = pcPager.PageIndexManuallyEntered;
                    UpdatePageIndex(AlertsHistoryViewModel.PageIndexChange.ManuallyEntered);
                    break;
            }
        }

        private void RefreshAlerts()
        {
            // The view model reload runs on a thread-pool task; RefreshDatasource then marshals
            // back to the UI thread.
            Task.Run(() =>
            {
                m_historyViewModel.RefreshAlerts(m_btnSortClicked);
                RefreshDatasource();
            });
        }

        private void RefreshDatasource()
        {
            // Invoke runs the rebind synchronously on the UI thread when called from the worker
            // task.
            if (InvokeRequired)
            {
                Invoke((Action)RefreshDatasource);
                return;
            }
            // After deletions the current page can lie beyond the new total, e.g. page 5 of 4;
            // stepping back triggers another reload through UpdatePageIndex.
            if (m_historyViewModel.PageIndex > m_historyViewModel.PagerTotalPages)
                UpdatePageIndex(AlertsHistoryViewModel.PageIndexChange.Prev);
            m_alertReportsListEmpty = m_historyViewModel.AlertReports.Count == 0;

            ShowHideControls(m_alertReportsListEmpty);

            // With no reports only the total label and the severity event are updated; the grid
            // and pager keep their previous binding.
            if (m_alertReportsListEmpty)
            {
                lblTotalAlerts.Text = string.Format(GuiStrings.TotalAlerts, m_historyViewModel.TotalReports);
                FireHighestSeverityChange();
                return;
            }

            // Group indexes are applied before binding so the new rows arrive already grouped.
            SetGroupIndexes();
            gcAlertHistory.DataSource = m_historyViewModel.AlertReports;
            gcAlertHistory.RefreshDataSource();
            gvAlertHistory.ExpandAllGroups();
            gvAlertHistory.ClearSelection();
            pcPager.SetPagesInfo(m_historyViewModel.PageIndex, m_historyViewModel.PagerTotalPages);
            lblTotalAlerts.Text = string.Format(GuiStrings.TotalAlerts, m_historyViewModel.TotalReports);
            colSevertyImage.Width = 20;
            FireHighestSeverityChange();
        }

        private void RemoveReportsFromDatabase()
        {
            // Returns when there is nothing to delete: no selection or a focused group row (unless
            // removing all), or no data rows in the grid at all.
            if ((gvAlertHistory.SelectedRowsCount == 0 || gvAlertHistory.IsGroupRow(gvAlertHistory.FocusedRowHandle)) && !m_clearAllReportsClicked ||
                gvAlertHistory.DataRowCount == 0)
            {
                m_clearAllReportsClicked = false;
                return;
            }

            var reports = GetSelectedReports();

            // A selection of only group rows yields an empty list here.
            if (reports.Count == 0 && !m_clearAllReportsClicked)
            {
                m_clearAllReportsClicked = false;
                return;
            }
            if (reports.Count == 1)
                m_oneAlertSelected = true;

            // Question text precedence: remove-all, then single selection, then multiple.
            if (MetroMessage.Question(this,
                m_clearAllReportsClicked
                    ? GuiStrings.DeleteAllAlerts
                    : m_oneAlertSelected
                        ? GuiStrings.DeleteSelectedAlertHistoryObject
                        : GuiStrings.DeleteSelectedAlertHistoryObjects, MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                m_clearAllReportsClicked = false;
                m_oneAlertSelected = false;
                return;
            }
            m_oneAlertSelected = false;
            // Deletion runs off the UI thread with the captured list; on success the grid is
            // reloaded, on failure an error message is shown and nothing is reloaded.
            Task.Run(() =>
            {
                if (!m_historyViewModel.RemoveAlertReportFromDatabase(reports, m_clearAllReportsClicked))
                {
                    m_clearAllReportsClicked = false;
                    // MetroMessage shows this message on the control's UI thread.
                    MetroMessage.Message(this, GuiStrings.AlertsRemovingError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                m_clearAllReportsClicked = false;
                RefreshAlerts();

            });
        }

        /// <summary>
        /// Takes the largest (int)Severity among the loaded reports, starting from 0, and maps 0, 1
        /// and 2 to the low, medium and high images and anything else to the empty one. Example:
        /// severities 0, 2, 1 give 2 and the high image.
        /// </summary>
        private Image ServerHighestSeverity()
        {
            var severity = Resources.Empty_1;
            var highestSeverity = 0;
            if (m_historyViewModel.AlertReports.Count == 0)
                return Resources.Empty_1;

            foreach (AlertsHistoryViewModel.AlertsHistoryWrapper row in m_historyViewModel.AlertReports)
            {
                if ((int)row.Severity > highestSeverity)
                    highestSeverity = (int)row.Severity;
            }
            switch (highestSeverity)
            {
                case 0:
                    severity = Resources.Circle_Low_24;
                    break;
                case 1:
                    severity = Resources.Triangle_Medium_24;
                    break;
                case 2:
                    severity = Resources.Circle_High_24;
                    break;
                default:
                    severity = Resources.Empty_1;
                    break;
            }
            return severity;
        }

        /// <summary>
        /// For a single server, server grouping does not apply, so severity becomes the outer group
        /// and the group-by-server button and its separator are hidden; for all servers, the server
        /// grouping chosen earlier is reapplied and the button shown.
        /// </summary>
        private void SetGroupIndexes()
        {
                if (m_server.Type != ServerItemType.AllServers)
                {
                    colServer.GroupIndex = -1;
                    if (m_btnSortClicked)
                        colSeverity.GroupIndex = 0;

                    btnGroupServer.Visibility = BarItemVisibility.Never;
                    bsiOne.Visibility = BarItemVisibility.Never;
                    return;
                }
                if (m_btnGroupByServerClicked)
                {
                    colServer.GroupIndex = 0;
                    if (m_btnSortClicked)
                        colSeverity.GroupIndex = 1; //force grouping by severity
                }
                btnGroupServer.Visibility = BarItemVisibility.Always;
                bsiOne.Visibility = BarItemVisibility.Always;
            
        }

        private void SetSummaryText(string description)
        {
            // Each line becomes a child item under one untitled level-2 item; an empty description
            // still gives one empty child.
            var items = description.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
            var textSummary = new SummaryItem(string.Empty, -1, null);
            textSummary.Level = 2;
            foreach (var item in items)
                textSummary.AddChild(new SummaryItem(item, -1, null));
            this.txtAlertHistorySummary.SetDataSource(new SummaryModel { textSummary });
        }

        private void ShowAlertInfo()
        {
            // Shows the placeholder text when nothing is selected, the focused row is null, or the
            // only selected row is a group row.
            if (gvAlertHistory.SelectedRowsCount == 0 || gvAlertHistory.GetRow(gvAlertHistory.FocusedRowHandle) == null ||
                   (gvAlertHistory.SelectedRowsCount == 1 && gvAlertHistory.IsGroupRow(gvAlertHistory.FocusedRowHandle)))
            {
                SetSummaryText(string.Format(GuiStrings.NoAlertHistoryObjectSelected, '\r', '\n'));
                return;
            }
            if (gvAlertHistory.SelectedRowsCount == 1)
            {
                // A single selected report gets its detailed summary from the view model.
                var alertReport = gvAlertHistory.GetFocusedRow() as AlertsHistoryViewModel.AlertsHistoryWrapper;
                txtAlertHistorySummary.SetDataSource(m_historyViewModel.SummaryOfSelectedAlert(alertReport));
            }
            else
            {
                SetSummaryText(string.Format(GuiStrings.MultipleAlertHistoryObjectsSelected, '\r', '\n',
                    gvAlertHistory.SelectedRowsCount));
                UnselectGroup();
            }
        }

        private void ShowHideControls(bool alertReportsListEmpty)
        {
            // Toggles the grid page against the empty page and shows or hides the pager, total
            // label and toolbar items to match.
            SetSummaryText(alertReportsListEmpty ? "" : string.Format(GuiStrings.NoAlertHistoryObjectSelected, '\r', '\n'));
            nfMain.SelectedPage = alertReportsListEmpty ? npEmpty : npAlertHistoryGrid;
            lciPager.Visibility = alertReportsListEmpty
                    ? LayoutVisibility.Never
                    : LayoutVisibility.Always;
            lciTotalAlerts.Visibility = alertReportsListEmpty ? LayoutVisibility.Never : LayoutVisibility.Always;
            btnGroupSeverity.Visibility = alertReportsListEmpty ? BarItemVisibility.Never : BarItemVisibility.Always;
            btnFind.Visibility = alertReportsListEmpty ? BarItemVisibility.Never : BarItemVisibility.Always;
            btnRemove.Visibility = alertReportsListEmpty ? BarItemVisibility.Never : BarItemVisibility.Always;
            btnRemoveAllAlerts.Visibility =
                alertReportsListEmpty ? BarItemVisibility.Never : BarItemVisibility.Always;
            // Always hidden here; SetGroupIndexes shows it again only for the all-servers view
            // with rows loaded.
            btnGroupServer.Visibility = BarItemVisibility.Never;
            bsiOne.Visibility = alertReportsListEmpty ? BarItemVisibility.Never : BarItemVisibility.Always;
            bsiTwo.Visibility = alertReportsListEmpty ? BarItemVisibility.Never : BarItemVisibility.Always;
        }

        private void SortByDate()
        {
            colSeverity.SortIndex = -1;
            m_btnSortClicked = false;
            colSeverity.UnGroup();
            colSeverity.Visible = false;
            colSevertyImage.Width = 20;
            m_numOfGroupRows = 0;
            gcAlertHistory.Height -= 1;
        }

        private void UnselectGroup()
        {
            // Group rows can be selected alongside data rows; only data rows are kept.
            foreach (int rowId in gvAlertHistory.GetSelectedRows())
            {
                if (gvAlertHistory.IsGroupRow(rowId))
                    gvAlertHistory.UnselectRow(rowId);
            }
        }

        private void UpdatePageIndex(AlertsHistoryViewModel.PageIndexChange indexChange)
        {
            // Reloads only when the view model reports that the page index actually changed.
            if (m_historyViewModel.SetPageIndex(indexChange))
                RefreshAlerts();
        }

        #endregion
    }
}
