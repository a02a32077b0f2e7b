/*
 * Handles the main window's ribbon actions: result filters, check-box helpers, exports, page
 * switching and the startup connection sequence. Every export handler goes through
 * GetDataForExport, which picks the grid of the selected ribbon page, selects its checked rows and
 * turns on print-only-selected, then passes that grid to Export.ExportActivities with a file-type
 * filter and a title. ChangePage brings the page's control to the front, sets which split panels
 * show and rewires ServerExplorer selection events to that control. At startup,
 * MainForm_ShownAsync updates the version list and rules, then calls Connect, which keeps the
 * pages hidden until Start finishes and then shows them according to its result. The
 * m_selectedPage field links the two paths: ChangePage sets it and exportActivities_click uses it
 * as the telemetry page and the export title.
 */
using SelsaRen.Audit.Shared.Classes.Shared.Sensitive_Data_Discovery;
using SelsaRen.Common.Discovery;
using SelsaRen.Common.Discovery.Cloud;
using SelsaRen.Common.Discovery.Configuration;
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL.UI.Forms;
using SelsaRen.Common.UI.Base;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.CRD;
using SelsaRen.Manage.Settings;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.Classes.Protection_Detection;
using SelsaRen.Manage.Shared.CommonClasses;
using SelsaRen.Manage.Shared.CommonClasses.Documenter;
using SelsaRen.Manage.Shared.CommonClasses.Updates;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Exceptions;
using SelsaRen.Manage.Shared.Helpers;
using SelsaRen.Manage.Shared.Helpers.CoreMethodsHelpers;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.UI.Classes.Controller;
using SelsaRen.Manage.UI.Classes.Helpers;
using SelsaRen.Manage.UI.Classes.Settings;
using SelsaRen.Manage.UI.Controls;
using SelsaRen.Manage.UI.Dialogs;
using SelsaRen.Manage.UI.Dialogs.Email;
using SelsaRen.Manage.UI.DialogWindows.CentralRepositoryManager;
using SelsaRen.Manage.UI.Forms;
using SelsaRen.Manage.UI.Forms.CommunityFeatures;
using SelsaRen.Manage.UI.Forms.CommunityFeatures.Verification;
using SelsaRen.Manage.UI.Forms.DistributeToInstances;
using SelsaRen.Manage.UI.Forms.DistributeToInstances.EditRule;
using SelsaRen.Manage.UI.Forms.DistributeToInstances.EditRule.DistributeObjects;
using SelsaRen.Manage.UI.Forms.DistributeToInstances.EditRule.EditOptions;
using SelsaRen.Manage.UI.HealthControlHelpers;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraBars.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraCharts.Wizard;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout.Utils;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraRichEdit.Internal;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Manage.Shared.Properties;
using SelsaRen.MSTSQShared.Repository;
using SelsaRen.MSTSQShared.Repository.Entities.ComparisonMembers;
using SelsaRen.Manage.UI.Properties;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.OnlineCommunity.Forms.Manage;
using SelsaRen.Common.UI.Helpers;
using SelsaRen.Manage.OnlineCommunity.Forms.Compliance;
using SelsaRen.Manage.OnlineCommunity.Classes.Constants;
using SelsaRen.Manage.Shared.Classes.Update;
using SelsaRen.Common.Helpers.General;
using Resources = SelsaRen.Manage.UI.Properties.Resources;
using DevExpress.XtraCharts.Designer;
using SelsaRen.Common.Classes;
using System.Xml.Linq;
using SelsaRen.MSTSQShared;
using SelsaRen.Manage.UI.Classes.Settings.Output;
using SelsaRen.Common.Activation;
using SelsaRen.Common.Helpers.Activation;

namespace SelsaRen.Manage.UI
{
    public partial class MainForm : RibbonForm
    {
        #region event

        /// <summary>
        /// Reads all four severity check items, not just the one that changed, so the dashboard
        /// filter always matches the full current set of toggles.
        /// </summary>
        private void bciMediumHome_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            dashboardControl.SetFilters(bciHighHome.Checked, bciMediumHome.Checked, bciLowHome.Checked, bciIgnoredHome.Checked);
        }


        /// <summary>
        /// Passes the current state of all three result toggles, so any one change reapplies the
        /// complete health filter.
        /// </summary>
        private void bciPassedResults_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            healthControl.Filtering(bciPassedResults.Checked, bciIssuesResults.Checked, bciIgnoredResults.Checked);
        }

        /// <summary>
        /// The check-box helpers act on the details grid inside the comparison control; its checked
        /// rows are the ones that comparison export later picks up.
        /// </summary>
        private void btnComparisonCheckAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            compareResultsControl.compareResultDetailsControl.CheckAll();
        }

        private void btnComparisonCheckSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            compareResultsControl.compareResultDetailsControl.CheckSelected();
        }

        private void btnComparisonUncheckAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            compareResultsControl.compareResultDetailsControl.UncheckAll();
        }

        private void btnComparisonUncheckSelected_ItemClick(object sender, ItemClickEventArgs e)
        {
            compareResultsControl.compareResultDetailsControl.UncheckSelected();
        }
        /// <summary>
        /// GetDataForExport runs twice here, once as the guard and once for the argument, so row
        /// selection and print options are applied again on the second call; telemetry is sent only
        /// when the guard passes.
        /// </summary>
        private void btnExportDocHealth_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (GetDataForExport() != null)
            {
                Export export = new Export();

                Telemetry.Instance.FeatureClick(TelemetryStrings.HealthTab, TelemetryStrings.ExportHealthCheckToDoc);

                export.ExportActivities(GetDataForExport(), Resources.DOCFiles, Resources.HealthCheck);
            }
        }

        /// <summary>
        /// The export format comes from the prefix of the clicked item's caption, so the three
        /// buttons can share this handler. Telemetry and the export title both use m_selectedPage,
        /// which ChangePage sets only for the comparison and activities pages.
        /// </summary>
        private void exportActivities_click(object sender, ItemClickEventArgs e)
        {
            string buttonName = e.Item.Caption;
            string extention = string.Empty;

            if (buttonName.StartsWith("PDF"))
            {
                extention = Resources.PDFFiles;
            }
            if (buttonName.StartsWith("XLSX"))
            {
                extention = Resources.XLSXFiles;
            }
            if (buttonName.StartsWith("DOC"))
            {
                extention = Resources.DOCFiles;
            }
            if (GetDataForExport() != null)
            {
                Export export = new Export();

                Telemetry.Instance.FeatureClick(m_selectedPage, 
                    string.Format(TelemetryStrings.ExportTo, extention));

                export.ExportActivities(GetDataForExport(), extention, m_selectedPage);
            }
        }

        /// <summary>
        /// Telemetry is recorded after the export call here, so it is sent even when nothing is
        /// checked and no export happens.
        /// </summary>
        private void BtnExportInventoryPdf_ItemClick(object sender, ItemClickEventArgs e)
        {
            ExportInventoryInstance(Resources.PDFFiles);

            Telemetry.Instance.FeatureClick(TelemetryStrings.InventoryTab,
                   TelemetryStrings.ServerListExportPdf);
        }

        private void BtnExportInventoryXlsx_ItemClick(object sender, ItemClickEventArgs e)
        {
            ExportInventoryInstance(Resources.XLSXFiles);

            Telemetry.Instance.FeatureClick(TelemetryStrings.InventoryTab,
                   TelemetryStrings.ServerListExportXlsx);
        }

        /// <summary>
        /// Same flow as the DOC health export, with the PDF filter and the health check title.
        /// </summary>
        private void btnExportPdfHealth_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (GetDataForExport() != null)
            {
                Export export = new Export();

                Telemetry.Instance.FeatureClick(TelemetryStrings.HealthTab, TelemetryStrings.ExportHealthChecksToPdf);


                export.ExportActivities(GetDataForExport(), Resources.PDFFiles, Resources.HealthCheck);
            }
        }

        private void btnExportXlsxHealth_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (GetDataForExport() != null)
            {
                Export export = new Export();

                Telemetry.Instance.FeatureClick(TelemetryStrings.HealthTab, TelemetryStrings.ExportHealthChecksXlsx);


                export.ExportActivities(GetDataForExport(), Resources.XLSXFiles, Resources.HealthCheck);
            }
        }

        /// <summary>
        /// Dashboard exports log telemetry before the checked-rows guard, so a click is counted
        /// even when GetDataForExport reports that no rows are selected and returns null.
        /// </summary>
        private void btnHomeExportDocx_ItemClick(object sender, ItemClickEventArgs e)
        {
            Telemetry.Instance.FeatureClick(TelemetryStrings.Dashboard, TelemetryStrings.ExportDocx);

            if (GetDataForExport() != null)
            {
                Export export = new Export();

                export.ExportActivities(GetDataForExport(), Resources.DOCFiles, "Health check list");
            }
        }

        private void btnHomeExportPdf_ItemClick(object sender, ItemClickEventArgs e)
        {
            Telemetry.Instance.FeatureClick(TelemetryStrings.Dashboard, TelemetryStrings.ExportPdf);

            if (GetDataForExport() != null)
            {
                Export export = new Export();

                export.ExportActivities(GetDataForExport(), Resources.PDFFiles, "Health check list");
            }
        }

        private void btnHomeExportXlsx_ItemClick(object sender, ItemClickEventArgs e)
        {
            Telemetry.Instance.FeatureClick(TelemetryStrings.Dashboard, TelemetryStrings.ExportXlsx);

            if (GetDataForExport() != null)
            {
                Export export = new Export();

                export.ExportActivities(GetDataForExport(), Resources.XLSXFiles, "Health check list");
            }
        }
        #endregion
        #region fnc
        /// <summary>
        /// Each branch calls StartTransition before changing the panel, so the switch is animated.
        /// Event handlers are removed before being added again so that repeat visits to a page
        /// never subscribe the same handler twice. HideProgress runs after every branch, including
        /// the awaited refreshes of the inventory and tools pages.
        /// </summary>
        private async Task ChangePage(RibbonPage page)
        {
            if (page == rpHome)
            {
                // Check boxes in the server tree show only on the comparison and documentation
                // pages, where several servers can be picked at once.
                ServerExplorer.EnableCheckboxDisplay(false);

                transitionManager.StartTransition(scMain.Panel2);

                dashboardControl.BringToFront();
                scMain.PanelVisibility = SplitPanelVisibility.Both;

                ServerExplorer.SelectionChanged -= dashboardControl.ServerManager_SelectionChanged;
                ServerExplorer.SelectionChanged += dashboardControl.ServerManager_SelectionChanged;

                dashboardControl.DetailsClick -= HandleDashboardDetailsClick;
                dashboardControl.DetailsClick += HandleDashboardDetailsClick;
                dashboardControl.CommonInfoClick -= HandleDashboardCommonInfoClick;
                dashboardControl.CommonInfoClick += HandleDashboardCommonInfoClick;

                // The dashboard gets the explorer's current server list on every visit, so servers
                // added while another page was open appear here.
                dashboardControl.LoadedServers = ServerExplorer.LoadedServers;

            }
            else if (page == rpInventory)
            {
                ServerExplorer.EnableCheckboxDisplay(false);

                scMain.PanelVisibility = SplitPanelVisibility.Panel2;

                transitionManager.StartTransition(scMain.Panel2);

                inventoryGridControl.BringToFront();

                inventoryGridControl.GridView.DoubleClick -= InventoryGridControl_DoubleClick;
                inventoryGridControl.GridView.DoubleClick += InventoryGridControl_DoubleClick;

                // Awaiting the refresh means the Overview and Instance view toggles are set only
                // after the grid has reloaded; Overview down also makes exports use the inventory
                // grid and title.
                await inventoryGridControl.RefreshServers(false);

                bbiOverview.Down = true;
                bbiInstanceView.Down = false;

            }

            else if (page == rpHealth)
            {
                // The filter is applied, the selection handler is attached, and it is then called
                // once by hand with the focused row, so the health grid matches the tree on
                // arrival rather than waiting for the next selection change.
                healthControl.Filtering(bciPassedResults.Checked, bciIssuesResults.Checked, bciIgnoredResults.Checked);


                ServerExplorer.SelectionChanged -= healthControl.ServerManager_SelectionChanged;
                ServerExplorer.SelectionChanged += healthControl.ServerManager_SelectionChanged;

                healthControl.ServerManager_SelectionChanged(ServerExplorer.TreeList.GetFocusedRow());

                healthControl.ChangeSelectionOnServerExplorer();


                ServerExplorer.EnableCheckboxDisplay(false);

                scMain.PanelVisibility = SplitPanelVisibility.Both;

                transitionManager.StartTransition(scMain.Panel2);

                healthControl.BringToFront();

            }

            else if (page == rpComparation)
            {
                ServerExplorer.EnableCheckboxDisplay(true);

                transitionManager.StartTransition(scMain.Panel2);

                compareResultsControl.BringToFront();

                scMain.PanelVisibility = SplitPanelVisibility.Panel2;

                // Sets the page name that exportActivities_click later uses as its export title.
                m_selectedPage = Resources.Comparison;
            }
            else if (page == rpDocumentation)
            {
                transitionManager.StartTransition(scMain.Panel2);

                ServerExplorer.EnableCheckboxDisplay(true);

                documentationControl.LoadFilters();

                documentationControl.BringToFront();

                scMain.PanelVisibility = SplitPanelVisibility.Both;

            }
            else if (page == rpActivities)
            {
                transitionManager.StartTransition(scMain.Panel2);
                activityListControl.RefreshActivities();
                activityListControl.BringToFront();
                scMain.PanelVisibility = SplitPanelVisibility.Panel2;
                // This resource comes from the shared properties assembly, not the UI one that the
                // unqualified Resources alias points to.
                m_selectedPage = Shared.Properties.Resources.Activities;

            }

            else if (page == rpSchedules)
            {
                transitionManager.StartTransition(scMain.Panel2);
                schedulesControl.BringToFront();
                scMain.PanelVisibility = SplitPanelVisibility.Panel2;
                schedulesControl.RefreshData();
            }
            else if (page == rpTools)
            {
                // The tools page reuses the inventory grid in a two-panel layout; here the
                // double-click handler is only removed, not added again, and the grid follows tree
                // selection instead.
                ServerExplorer.EnableCheckboxDisplay(false);

                scMain.PanelVisibility = SplitPanelVisibility.Both;

                transitionManager.StartTransition(scMain.Panel2);

                inventoryGridControl.BringToFront();

                inventoryGridControl.GridView.DoubleClick -= InventoryGridControl_DoubleClick;

                await inventoryGridControl.RefreshServers(false);

                ServerExplorer.SelectionChanged -= inventoryGridControl.gvInventoryGrid_SelectionChanged;
                ServerExplorer.SelectionChanged += inventoryGridControl.gvInventoryGrid_SelectionChanged;
            }

            HideProgress();
        }


        /// <summary>
        /// Sends one ping to a fixed public address and treats only a Success reply as online; any
        /// exception from Ping, such as a missing network, yields false.
        /// </summary>
        private bool CheckForInternetConnection()
        {
            try
            {
                Ping myPing = new Ping();
                String host = "8.8.8.8";
                PingReply reply = myPing.Send(host);
                return (reply.Status == IPStatus.Success);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns false only for an empty list.
        /// </summary>
        private bool CheckServers(List<SqlServerInfo> servers)
        {
            if (servers.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Mutates and returns the same instance. When credentials are required, CanConnect starts
        /// true; with a stored login and password a direct connect is tried, and on failure the
        /// error is logged and shown but Status stays unchanged. Without stored credentials the
        /// edit dialog decides: OK marks it online, cancel marks LoginError and blocks further
        /// connects only for SqlServer-type instances. When no credentials are asked for, the
        /// status is worked out from the passed exception instead.
        /// </summary>
        private ServerInstance ConectWithSql(ServerInstance instance, ServerInstanceException ex = null)
        {
            if (instance.AskForCredential)
            {
                instance.CanConnect = true;

                if ((!String.IsNullOrEmpty(instance.Login)) && (!String.IsNullOrEmpty(instance.Password)))
                {
                    try
                    {
                        ConnectionHelper.Connect(instance);
                        instance.Status = Shared.Enums.ServerStatus.Online;
                    }
                    catch (Exception e)
                    {
                        Logger.Exception(e);

                        Telemetry.Instance.Exception(e);

                        // Shows the inner exception's message; when there is no inner exception,
                        // the null-conditional passes null to the message box.
                        MetroMessage.Info(this, e.InnerException?.Message);
                    }

                }
                else
                {
                    EditSqlServerConnectionForm form = new EditSqlServerConnectionForm(instance);

                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        instance.Status = Shared.Enums.ServerStatus.Online;
                        instance.CanConnect = true;
                    }
                    else
                    {
                        instance.Status = Shared.Enums.ServerStatus.LoginError;

                        if (instance.Type == InstanceType.SqlServer)
                        {
                            instance.CanConnect = false;
                        }
                        else
                        {
                            instance.CanConnect = true;
                        }

                    }
                }
            }
            else
            {
                Logger.Exception(ex);

                instance.Status = ServerInstanceHelper.GetServerStatus(ex);
            }

            return instance;
        }

        /// <summary>
        /// The method is async void, so callers continue as soon as the first await is reached. All
        /// tabs except the resources page are hidden while Start runs, so the user cannot navigate
        /// into pages whose data is not loaded yet.
        /// </summary>
        private async void Connect()
        {
            Application.DoEvents();

            Cursor = Cursors.WaitCursor;

            ribbon.SelectedPage = m_resourcesTab.ResourcePage;

            //disable navigation with tabs while server explorer list is updated
            rpHome.Visible = false;
            rpComparation.Visible = false;
            rpDocumentation.Visible = false;
            rpHealth.Visible = false;
            rpInventory.Visible = false;
            rpActivities.Visible = false;
            rpSchedules.Visible = false;
            rpConfiguration.Visible = false;
            rpTools.Visible = false;

            bool success = await Start();

            // Declining the agent steps or the upgrade closes the form: startup ends there.
            if (IsDisposed || Application.OpenForms.Count == 0)
            {
                return;
            }

            // On failure only the configuration page stays usable and is selected, so the user can
            // fix the repository connection.
            rpHome.Visible = success;
            rpComparation.Visible = success;
            rpDocumentation.Visible = success;
            rpHealth.Visible = success;
            rpInventory.Visible = success;
            rpActivities.Visible = success;
            rpSchedules.Visible = success;
            rpTools.Visible = success;

            rpConfiguration.Visible = true;
            ribbon.SelectedPage = success ? rpHome : rpConfiguration;

            // After a failure the options group keeps only the central repository button. A later
            // successful start finds exactly one link and adds back the other four; for example, 1
            // link becomes 5. When the group already holds all five, nothing is added.
            if (!success)
            {
                rpgOptions.ItemLinks.Clear();
                rpgOptions.ItemLinks.Add(bbiCentralRepository);
            }
            else if (rpgOptions.ItemLinks.Count == 1)
            {
                rpgOptions.ItemLinks.Add(bbiEmail);
                rpgOptions.ItemLinks.Add(bbiOptions);
                rpgOptions.ItemLinks.Add(bbiDefaults);
                rpgOptions.ItemLinks.Add(bbiCredentials);
            }

            UpdateStatus(SelsaRen.Manage.Shared.Properties.Resources.RefreshingServers);

            // Blocks the UI thread for one second before the explorer refresh starts.
            System.Threading.Thread.Sleep(1000);

            await ServerExplorer.RefreshObjects();

            // The dashboard is given its filters and server list before RefreshUI so that it
            // redraws with both for the folder selected in the explorer.
            dashboardControl.SetFilters(bciHighHome.Checked, bciMediumHome.Checked, bciLowHome.Checked, bciIgnoredHome.Checked);

            dashboardControl.LoadedServers = ServerExplorer.LoadedServers;

            dashboardControl.RefreshUI(ServerExplorer.SelectedFolder);

            UpdateStatus("");

            Cursor = Cursors.Default;

            CheckLicenses();
        }

        /// <summary>
        /// The export title follows the same Overview/Instance toggle that GetDataForExport uses to
        /// choose the grid, so the title and the data come from the same view.
        /// </summary>
        private void ExportInventoryInstance(string extention)
        {
            if (GetDataForExport() != null)
            {
                Export export = new Export();

                string selectedTab;
                if (bbiOverview.Down)
                {
                    selectedTab = Resources.Inventory;
                }
                else
                {
                    selectedTab = SelsaRen.Manage.UI.Properties.Resources.Instance;
                }
                export.ExportActivities(GetDataForExport(), extention, selectedTab);
            }

        }

        /// <summary>
        /// Returns null when the selected page has checked rows to report and none are checked.
        /// Pages not listed here return a new, empty GridView rather than null, so callers still go
        /// on to export. Checked row handles become the grid selection, and PrintSelectedRowsOnly
        /// limits output to those rows.
        /// </summary>
        private GridView GetDataForExport()
        {
            GridView gridView = new GridView();

            int[] checkedRows = { };
            if (ribbon.SelectedPage == rpInventory)
            {
                if (bbiOverview.Down)
                {

                    //check for selected 
                    bool selected = inventoryGridControl.CheckSelectedActivities();

                    if (selected)
                    {
                        gridView = inventoryGridControl.GridView;
                        checkedRows = inventoryGridControl.CheckedRows;
                    }
                    else return null;
                }
                else
                {
                    bool selected = instanceViewControl.CheckSelectedActivities();

                    if (selected)
                    {
                        gridView = instanceViewControl.GridView;
                        checkedRows = instanceViewControl.CheckedRows;
                    }
                    else return null;
                }

            }
            if (ribbon.SelectedPage == rpHealth)
            {
                //check for selected 
                bool selected = healthControl.CheckSelectedActivities() ;

                if (selected)
                {
                    gridView = healthControl.GridView;
                    checkedRows = healthControl.CheckedRows;
                }
                else return null;
            }

            if (ribbon.SelectedPage == rpActivities)
            {
                //check for selected 
                bool selected = activityListControl.CheckSelectedActivities();

                if (selected)
                {
                    gridView = activityListControl.GridView;
                    checkedRows = activityListControl.CheckedRows;
                }
                else return null;
            }

            if (ribbon.SelectedPage == rpComparation)
            {
                //check for selected 
                bool selected = compareResultsControl.CheckSelectedActivities();

                if (selected)
                {
                    gridView = compareResultsControl.GetGridView();
                    checkedRows = compareResultsControl.GetCheckedRows();
                }
                else return null;
            }

            if (ribbon.SelectedPage == rpHome)
            {
                // Unlike the other pages, the dashboard check is done here and shows its own
                // no-selection message before returning null.
                if (dashboardControl.GetCheckedRows().Length == 0)
                {
                    MetroMessage.Info(this, SelsaRen.Manage.UI.Properties.Resources.NoSelectedRows);

                    return null;
                }

                gridView = dashboardControl.GetGridView();
                checkedRows = dashboardControl.GetCheckedRows();
            }

            // Clearing first drops any rows the user had highlighted by hand, so only checked rows
            // end up selected. For example, checked rows {2, 5} with row 7 highlighted export rows
            // 2 and 5 only.
            if (gridView != null)
            {
                //select all checked rows and export them
                gridView.ClearSelection();
                foreach (int row in checkedRows.ToList())
                {
                    gridView.SelectRow(row);
                }

                //expand grid when export to document
                gridView.OptionsPrint.ExpandAllDetails = true;
                gridView.OptionsPrint.PrintSelectedRowsOnly = true;
            }

            return gridView;
        }

        /// <summary>
        /// Switches to inventory first; if no loaded server has the given id, only the page changes
        /// and no row is selected.
        /// </summary>
        private void HandleDashboardCommonInfoClick(int? serverId)
        {
            ribbon.SelectPage(rpInventory);

            var server = ServerExplorer.GetAllServers().FirstOrDefault(x => x.Id == serverId);

            if (server != null)
            {
                inventoryGridControl.SetSelecteddRow(server.Id);
            }

        }

        /// <summary>
        /// The server must be selected in the tree before the rule row is focused, because on the
        /// health page the tree selection drives which results the grid holds.
        /// </summary>
        private void HandleDashboardDetailsClick(int? serverId, int RuleId)
        {
            ribbon.SelectPage(rpHealth);

            var server = ServerExplorer.GetAllServers().FirstOrDefault(x => x.Id == serverId);

            if (server != null)
            {
                ServerExplorer.SelectServer(ServerExplorer.TreeList.Nodes, server);
                healthControl.SetFocusedRow(RuleId);
            }
        }

        /// <summary>
        /// Has no body; ChangePage calls it once at the end of every page switch.
        /// </summary>
        private void HideProgress()
        {
        }

        /// <summary>
        /// The presence of the connection file in the common data folder decides whether the dialog
        /// opens in edit mode or in new-connection mode. Any result other than Cancel updates the
        /// repository connection and restarts Connect; in edit mode the explorer refresh is started
        /// without being awaited, so Connect begins while it runs.
        /// </summary>
        private void InstalCRD()
        {
            bool isConnected = File.Exists(Path.Combine(SelsaRen.Manage.Shared.Classes.Utils.CommonDataFolder, "crdconnection.dat"));

            if (isConnected)
            {
                var addServerForm = new AddServerForm(SelsaRen.Manage.UI.Classes.Enums.ConnectionMode.EditCrd);
                addServerForm.ShowDialog();

                if (addServerForm.DialogResult != DialogResult.Cancel)
                {
                    XController.Instance.UpdateCrdConnection();

                    ServerExplorer.RefreshObjects();

                    Connect();

                }
            }
            else
            {
                var addServerForm = new AddServerForm(SelsaRen.Manage.UI.Classes.Enums.ConnectionMode.Crd);
                addServerForm.ShowDialog();

                if (addServerForm.DialogResult != DialogResult.Cancel)
                {
                    XController.Instance.UpdateCrdConnection();
                    Connect();
                }
            }
        }

        private void InstanceViewShow(string connectionString)
        {
            instanceViewControl.Connect(connectionString);
        }

        /// <summary>
        /// The version argument is replaced by the server's major version times ten, for example
        /// ServerVersion "15.0.2000" becomes 150, and that is compared with
        /// MIN_SUPPORTED_SQL_SERVER_VERSION. If opening or any query throws, the error is logged
        /// and the comparison uses the caller's value. Instances with no stored Version are
        /// reported as unsupported without connecting.
        /// </summary>
        private bool IsSupported(ServerInstance instance, int version)
        {
            if (!String.IsNullOrEmpty(instance.Version))
            {
                using (SqlConnection connection = new SqlConnection(ConnectionHelper.GetSqlConnectionString(instance)))
                {
                    try
                    {
                        connection.Open();

                        var serverVersion = new System.Version(connection.ServerVersion);

                        version = serverVersion.Major * 10;

                        SqlCommand command = connection.CreateCommand();
                        command.CommandType = CommandType.Text;
                        command.CommandText = "SELECT SERVERPROPERTY ('productlevel')";
                        productLevel = command.ExecuteScalar().ToString();

                        command.CommandText = "SELECT @@VERSION v";
                        var versionText = command.ExecuteScalar().ToString();
                        // Keeps the @@VERSION text before the first parenthesis as the display
                        // name, for example "Microsoft SQL Server 2019 (RTM)..." becomes
                        // "Microsoft SQL Server 2019". Text without a parenthesis makes IndexOf
                        // return -1, Substring then throws, and the catch logs it, so Edition is
                        // not read.
                        result = versionText.Substring(0, versionText.IndexOf('(')).Trim();
                        instance.VName = result;

                        command.CommandText = "SELECT SERVERPROPERTY('Edition')";
                        instance.ProductEdition = command.ExecuteScalar().ToString();
                    }
                    catch (Exception ex)
                    {
                        Logger.Exception(ex);
                    }
                }

                if (version >= MIN_SUPPORTED_SQL_SERVER_VERSION)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Without an earlier discovery scan the user is asked to run one; declining returns before
        /// the refresh and telemetry below. With results, the found servers are offered in the add
        /// dialog, and both folder choices are copied to fields before AddServers runs.
        /// </summary>
        private async void LastScan()
        {
            if (!DiscoveryController.Instance.IsScanned)
            {
                if (MetroMessage.Question(this, Resources.NotScannedDoYouWantToScan, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Scan();
                }
                else return;
            }
            else
            {
                AddConnection addConnection = new AddConnection(DiscoveryController.Instance.FoundServers.Select(i => new ServerInstance(i)).ToList());

                addConnection.InitGrid();

                if (addConnection.ShowDialog() == DialogResult.OK)
                {
                    List<ServerInstance> addedServers = addConnection.InstanceToAdd;

                    m_SQLFolder = addConnection.AddSQLConnectionFolder;
                    m_addSQLFolder = addConnection.AddSQLConnection;

                    AddServers(addConnection);

                    await ServerExplorer.RefreshObjects();
                }
            }

            // When quick health is enabled the explorer is refreshed again, also after the scan
            // branch, before telemetry records the current number of configured servers.
            if (SelsaRen.Manage.Shared.ManageOptions.Instance.GeneralSettings.runQuickHealth)
            {
                await ServerExplorer.RefreshObjects();
            }

            Telemetry.Instance.FeatureClick(TelemetryStrings.InventoryTab,
                SelsaRen.Manage.Shared.Properties.Resources.ServerAddedForLastScan,
                Utils.TelemetryAdditionalData("Number_of_configured_instances",
                ServerExplorer.GetAllServers().Count.ToString()));
        }

        private void lblStatus_ItemClick(object sender, ItemClickEventArgs e)
        {

        }

        private void MainForm_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs synchronously despite its name. Connect is async void, so the discovery schedule
        /// dialog can open while startup is still loading. The stored check flag is replaced with
        /// the result of the XML version check and saved, and rules are updated before Connect.
        /// </summary>
        private void MainForm_ShownAsync(object sender, EventArgs e)
        {
            if (m_settings.CheckAtStartupSQLVersionList)
            {
                 m_settings.CheckAtStartupSQLVersionList = UpdateXmlFile.CheckXmlVersion(true);
                m_settings.Save();
            }
            
            Shared.Classes.UpdateRules.Update();

            Connect();

            if(AuditExternalOptions != null)
            {
                NewDiscoveryScheduleForm scheduleForm = new NewDiscoveryScheduleForm(AuditExternalOptions);
                scheduleForm.ShowDialog();
            }
        }

        /// <summary>
        /// The quick health check and the quick snapshot are separate options; when both are
        /// enabled they run one after the other, each behind its own wait dialog that is
        /// initialized, shown and hidden around the call.
        /// </summary>
        private void QuickActionAfterAddServer(SqlServerInfo sqlServerInfo)
        {
            if (SelsaRen.Manage.Shared.ManageOptions.Instance.GeneralSettings.runQuickHealth)
            {
                SelsaRen.Common.UI.PleaseWait.Initialize(this);

                SelsaRen.Common.UI.PleaseWait.Show(Resources.PleaseWait, Resources.PerformingQuickHealthCheck);

                QuickActionsController.Instance.PerformQuicHealthCheck(sqlServerInfo, false);

                SelsaRen.Common.UI.PleaseWait.Hide();
            }

            if (SelsaRen.Manage.Shared.ManageOptions.Instance.GeneralSettings.createQuickSnapshot)
            {
                SelsaRen.Common.UI.PleaseWait.Initialize(this);

                SelsaRen.Common.UI.PleaseWait.Show(Resources.PleaseWait, SelsaRen.Manage.Shared.Properties.Resources.PerformingQuickSnapshot);

                QuickActionsController.Instance.PerformQuickSnapshot(sqlServerInfo, false);

                SelsaRen.Common.UI.PleaseWait.Hide();
            }
        }


        #endregion

    }
}
