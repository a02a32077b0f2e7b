/*
 * Handles the main window's ribbon buttons and check items. Each handler reads a selection from
 * the inventory grid or the server explorer and checks that a suitable number of servers is
 * chosen. It then opens a modal form or runs a quick action, records a telemetry feature click for
 * most actions, and reloads the server explorer's objects. Long-running quick actions initialize
 * the shared wait dialog with this form before each Show. The explorer reload is awaited in async
 * handlers and started without waiting in the others, so those return to the UI at once.
 */
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Properties;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Classes.Controller;
using SelsaRen.Manage.UI.Classes.Helpers;
using SelsaRen.Manage.UI.Forms;
using SelsaRen.Manage.UI.Forms.ModalForms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Resources = SelsaRen.Manage.UI.Properties.Resources;
using SharedResources = SelsaRen.Manage.Shared.Properties.Resources;

namespace SelsaRen.Manage.UI
{
    public partial class MainForm : RibbonForm
    {
        /// <summary>
        /// Brings the inventory grid in front and keeps the two view toggle buttons mutually
        /// exclusive, with Overview pressed.
        /// </summary>
        private void bbiOverview_ItemClick(object sender, ItemClickEventArgs e)
        {
            inventoryGridControl.BringToFront();
            bbiOverview.Down = true;
            bbiInstanceView.Down = false;
            Telemetry.Instance.FeatureClick(TelemetryStrings.InventoryTab, TelemetryStrings.SwitchedToOverview);
        }

        /// <summary>
        /// Opens the instance view for exactly one SQL Server instance, taken from the checked rows
        /// or, when none are checked, from the selected grid row. Every rejection path resets the
        /// toggles so Overview shows as pressed again.
        /// </summary>
        private void bbiInstanceView_ItemClick(object sender, ItemClickEventArgs e)
        {
            bbiOverview.Down = false;
            List<ServerInstance> selectedServers = inventoryGridControl.Checked.ToList();
            List<int> selectedRows = inventoryGridControl.GridView.GetSelectedRows().ToList();

            // With nothing checked and no row selected there is no instance to show, so the toggle
            // state is restored before informing the user.
            if (selectedServers.Count == 0 && selectedRows.Count == 0)
            {
                bbiInstanceView.Down = false;
                bbiOverview.Down = true;
                MetroMessage.Info(this, Resources.NoSelectedRows);
                return;
            }

            // More than one entry in either source is rejected. For example, one checked server
            // plus two selected rows still fails here, because the selected-row count is 2.
            if (selectedServers.Count > 1 || selectedRows.Count > 1)
            {

                bbiOverview.Down = true;
                bbiInstanceView.Down = false;
                MetroMessage.Info(this, Resources.MultipleRowsSelected);
                return;
            }

            // With no checked servers, the single selected grid row is used; otherwise the first
            // checked server is used even if a row is also selected. Either candidate becomes null
            // unless its Type is SqlServer. For example, one checked server of another type gives
            // null and the NoSQLServer message.
            ServerInstance serverInstance = selectedServers.Count == 0 && selectedRows.Count == 1 ? ((ServerInstance)inventoryGridControl.GridView.GetRow(selectedRows[0])).Type == InstanceType.SqlServer ? (ServerInstance)inventoryGridControl.GridView.GetRow(selectedRows[0]) : null : selectedServers[0].Type == InstanceType.SqlServer ? selectedServers[0] : null;
            if (serverInstance == null)
            {
                MetroMessage.Info(this, Resources.NoSQLServer);
                bbiOverview.Down = true;
                bbiInstanceView.Down = false;
            }
            else
            {
                // Constructing a SqlConnection parses the built string, so a malformed connection
                // string throws here before the view is shown.
                string connectionString = new SqlConnection(ConnectionHelper.GetSqlConnectionString(serverInstance)).ConnectionString;
                string serverName = serverInstance.ServerName;

                InstanceViewShow(connectionString);

                Telemetry.Instance.FeatureClick(TelemetryStrings.InventoryTab, TelemetryStrings.SwitchedToInstanceView);
            }
        }

        /// <summary>
        /// Imports a server list file chosen by the user and lets them pick which registered
        /// instances to add. The explorer is then reloaded whether or not the pick dialog was
        /// confirmed.
        /// </summary>
        private async void bbiImportFromFile_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The open dialog starts in a folder under the user's Personal folder, which is
            // created first if it does not exist.
            string defaultPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "SelsaRen\\SelsaRen Manage");
            if (!Directory.Exists(defaultPath)) Directory.CreateDirectory(defaultPath);

            string dialog = DialogHelper.ShowOpenFileDialog(this, "Import", Resources.DATFiles, "", defaultPath);
            // An empty path means the dialog was cancelled, so nothing is loaded.
            if (string.IsNullOrEmpty(dialog)) return;

            ServerList sl = new ServerList
            {
                ServersFile = dialog
            };
            // Load reads the chosen file, and its RegisteredInstances fill the selection grid,
            // which InitGrid prepares before the dialog is shown.
            AddConnection addConnection = new AddConnection(sl.Load().RegisteredInstances);

            addConnection.InitGrid();
            if (addConnection.ShowDialog() == DialogResult.OK)
            {
                // The dialog's folder choices are copied into this form's fields before AddServers
                // is called with the same dialog.
                m_SQLFolder = addConnection.AddSQLConnectionFolder;
                m_addSQLFolder = addConnection.AddSQLConnection;
                AddServers(addConnection);
            }

            // The refresh and the telemetry call also run when the pick dialog was not confirmed.
            await ServerExplorer.RefreshObjects();

            Telemetry.Instance.FeatureClick(TelemetryStrings.InventoryTab, TelemetryStrings.ServersImported);
        }

        /// <summary>
        /// Opens the logins form for exactly one checked server, but only after confirming that its
        /// connection works.
        /// </summary>
        private async void bbiLogins_ItemClick(object sender, ItemClickEventArgs e)
        {
            List<ServerInstance> selectedServers = inventoryGridControl.Checked.ToList();
            // The list is taken before the refresh below is awaited, and the lookup searches this
            // earlier list.
            List<SqlServerInfo> servers = ServerExplorer.GetAllServers();
            if (selectedServers.Count > 1 || selectedServers.Count == 0)
            {
                MetroMessage.Info(this, SharedResources.SelectOneRow);
                return;
            }
            await ServerExplorer.RefreshObjects();

            // An inventory row is linked to an explorer server when its ParameterID equals the
            // server's Id. If nothing matches, the handler ends without a message.
            SqlServerInfo server = servers.FirstOrDefault(x => x.Id == selectedServers[0].ParameterID);
            if (server == null)
                return;

            // A server without connection details gets them built from its discovery instance,
            // including the connection string, so the test below has something to use.
            if (server.ConnectionInfo == null)
            {
                server.ConnectionInfo = ObjectConverterHelper.instanceToInfo(server.DiscoveryParams.ServerInstance);
                server.ConnectionInfo.ConnectionString = ConnectionHelper.GetSqlConnectionString(server.DiscoveryParams.ServerInstance);

            }

            // A failed connection test stops here with a hint to check the agent, and the logins
            // form is not opened.
            if (!XController.Instance.TestConnection(server.ConnectionInfo))
            {
                MetroMessage.Info(this, Resources.VerifyAgentRunning);
                return;
            }
            LoginsForm loginsForm = new LoginsForm(server);
            loginsForm.ShowDialog();
        }

        /// <summary>
        /// Uses the same one-server rule as the logins handler. Here the server is looked up in the
        /// repository rather than the explorer, and no connection test is made.
        /// </summary>
        private void bbiMaintenance_ItemClick(object sender, ItemClickEventArgs e)
        {
            List<ServerInstance> selectedServers = inventoryGridControl.Checked.ToList();
            
            if (selectedServers.Count > 1 || selectedServers.Count == 0)
            {
                MetroMessage.Info(this, SharedResources.SelectOneRow);
                return;
            }

            List<SqlServerInfo> servers = XController.Repository.GetAllServers();
            SqlServerInfo server = servers.FirstOrDefault(x => x.Id == selectedServers[0].ParameterID);

            if (server != null)
            {
                MaintenanceForm maintenance = new MaintenanceForm(server);
                maintenance.ShowDialog();
                // Only an OK result from the maintenance form starts the explorer reload and
                // refreshes the grid.
                if (maintenance.DialogResult == DialogResult.OK)
                {
                    _ = ServerExplorer.RefreshObjects();
                    inventoryGridControl.RefreshDataSource();
                }
            }
        }

        /// <summary>
        /// The explorer reload starts after the options dialog closes, whatever its result, and is
        /// not awaited.
        /// </summary>
        private void bbiOptions_ItemClick(object sender, ItemClickEventArgs e)
        {
            OptionsForm optionsForm = new OptionsForm();
            optionsForm.ShowDialog();
            _ = ServerExplorer.RefreshObjects();
        }

        private void BbiRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            _ = ServerExplorer.RefreshObjects();
            inventoryGridControl.RefreshDataSource();
        }

        /// <summary>
        /// Removes either the server selected in the explorer or the checked inventory rows,
        /// depending on which form raised the click.
        /// </summary>
        private void BbiRemoveInstance_ItemClick(object sender, ItemClickEventArgs e)
        {
            List<ServerInstance> servers = new List<ServerInstance>();

            // The sender is treated as a BarManager. When its Form is named ServerExplorer, the
            // explorer's selected server is the only one removed and the grid's checked rows are
            // ignored.
            if (((BarManager)sender).Form.Name != "ServerExplorer")
            {
                if (inventoryGridControl.Checked.Count() < 1)
                {
                    MetroMessage.Info(this, Resources.NotSelectedRow);
                    return;
                }
                servers = inventoryGridControl.Checked.ToList();
            }
            else
            {
                servers.Add(ServerExplorer.SelectedServer.DiscoveryParams.ServerInstance);
            }

            // Servers are deleted only after an explicit Yes; any other answer returns without
            // changes or telemetry.
            DialogResult answer = MetroMessage.Question(this, Resources.DeleteSelectedServers, MessageBoxButtons.YesNo);
            if (answer != DialogResult.Yes)
                return;

            inventoryGridControl.DeleteServers(servers);
            _ = ServerExplorer.RefreshObjects();

            Telemetry.Instance.FeatureClick(TelemetryStrings.InventoryTab, TelemetryStrings.ServerRemoved);
        }

        /// <summary>
        /// objectLocker guards against reentry, so a second click while a scan is running returns
        /// at once. The counter goes back down after both the success path and the catch path.
        /// </summary>
        private async void bbiQScan_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (objectLocker > 0)
                return;
            objectLocker++;

            PleaseWait.Initialize(this);
            PleaseWait.Show(Resources.PleaseWait, Resources.PerformingQuickScan);
            try
            {
                // The boolean result decides whether LastScan runs once the wait dialog has been
                // hidden.
                bool answer = await QuickActionsController.Instance.PerformQuickScan();

                // Telemetry records how many servers the discovery controller now holds as text,
                // for example "12" after twelve were found.
                Dictionary<string, string> additionalData = new()
                {
                    { TelemetryStrings.NumberOfDiscoveredServers, DiscoveryController.Instance.FoundServers.Count().ToString()
                    }
                };
                Telemetry.Instance.FeatureClick(TelemetryStrings.Dashboard, TelemetryStrings.QuickScan, additionalData);
                PleaseWait.Hide();

                if (answer)
                {
                    LastScan();
                }
            }
            catch (Exception ex)
            {
                // An exception hides the wait dialog and shows its message, and execution
                // continues so the lock below is still released.
                PleaseWait.Hide();
                MetroMessage.Info(this, ex.Message);
            }
            objectLocker--;

        }

        private void bbiQScan_ItemDoubleClick(object sender, ItemClickEventArgs e)
        {

        }

        private void bbiRefreshComparison_ItemClick(object sender, ItemClickEventArgs e)
        {
            RefreshComparisonGrid();
        }

        private void bbiRefreshSchedule_ItemClick(object sender, ItemClickEventArgs e)
        {
            schedulesControl.RefreshData();
        }

        /// <summary>
        /// Runs a comparison for the selected explorer server, refreshes the comparison grid,
        /// switches the ribbon to the comparison page and ends the transition before hiding the
        /// wait dialog.
        /// </summary>
        private async void bbiQCompare_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Telemetry is sent before the selection check, so a click with no selected server is
            // still counted.
            Telemetry.Instance.FeatureClick(TelemetryStrings.Dashboard, TelemetryStrings.QuickCompare);
            if (ServerExplorer.SelectedServer != null)
            {
                PleaseWait.Initialize(this);
                PleaseWait.Show(Resources.PleaseWait, Resources.PerformingQuickCompare);
                try
                {
                    await QuickActionsController.Instance.PerformQuickComparison(ServerExplorer.SelectedServer);
                    RefreshComparisonGrid();
                    ribbon.SelectedPage = rpComparation;
                    transitionManager.EndTransition();
                    PleaseWait.Hide();
                }
                catch (Exception ex)
                {
                    PleaseWait.Hide();
                    MetroMessage.Info(this, ex.Message);
                }
            }
            else
            {
                MetroMessage.Info(this, Resources.SelectServerOrSnapshot);
            }
        }

        /// <summary>
        /// The wait dialog is shown before the selection is checked, so the rejection path has to
        /// hide it again.
        /// </summary>
        private async void bbiQHealthCheck_ItemClick(object sender, ItemClickEventArgs e)
        {
            Telemetry.Instance.FeatureClick(TelemetryStrings.Dashboard, Resources.QuickHealthCheck);

            PleaseWait.Initialize(this);
            PleaseWait.Show(Resources.PleaseWait, Resources.PerformingQuickHealthCheck);

            // The server is captured before the refresh so the same server can be selected again
            // in the tree afterwards.
            SqlServerInfo targetServer = ServerExplorer.SelectedServer;
            // Only a selected server whose IsSnapshot is false can be health-checked; a snapshot
            // or an empty selection is rejected.
            if (ServerExplorer.SelectedServer != null && !ServerExplorer.SelectedServer.IsSnapshot)
            {
                await QuickActionsController.Instance.PerformQuicHealthCheck(ServerExplorer.SelectedServer, true);
            }
            else
            {
                PleaseWait.Hide();
                MetroMessage.Info(this, Resources.SelectServerFromExplirer);
                return;
            }

            await ServerExplorer.RefreshObjects();
            ServerExplorer.SelectServer(ServerExplorer.TreeList.Nodes, targetServer);
        }

        private async void bbiQSnapshot_ItemClick(object sender, ItemClickEventArgs e)
        {
            Telemetry.Instance.FeatureClick(TelemetryStrings.Dashboard, "Quick snapshot");

            // Accepts only a selected server whose IsSnapshot is false. PerformQuickSnapshot is
            // called without await, and the explorer refresh that follows is awaited.
            if (ServerExplorer.SelectedServer != null && !ServerExplorer.SelectedServer.IsSnapshot)
            {
                PleaseWait.Initialize(this);
                PleaseWait.Show(Resources.PleaseWait, SharedResources.PerformingQuickSnapshot);
                QuickActionsController.Instance.PerformQuickSnapshot(ServerExplorer.SelectedServer, true);
                await ServerExplorer.RefreshObjects();
            }
            else
            {
                MetroMessage.Info(this, SharedResources.SelectServerToPerformQuickSnapshot);
            }
        }

        private async void bbiQDocument_ItemClick(object sender, ItemClickEventArgs e)
        {
            Telemetry.Instance.FeatureClick(TelemetryStrings.Dashboard, Resources.QuickDoc);

            // After documentation finishes, the user is asked whether to open the file at the
            // controller's FilePath. A Yes passes that path to Process.Start.
            if (ServerExplorer.SelectedServer != null)
            {
                PleaseWait.Initialize(this);
                PleaseWait.Show(Resources.PleaseWait, Resources.QuickDoc);
                await QuickActionsController.Instance.PerformQuickDocumentation(ServerExplorer.SelectedServer);
                PleaseWait.Hide();

                string defaultFilename = string.Format(ManageOptions.Instance.QuickDocumentationOptions.FolderName, "");
                if (MetroMessage.Question(null, string.Format(Resources.OpenFile, Resources.QuickDoc, QuickActionsController.Instance.FilePath), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    Process.Start(QuickActionsController.Instance.FilePath);
                }
            }
            else
            {
                MetroMessage.Info(this, Resources.PerformQuickDocumentation);
            }
        }

        private void bbiRuleManagement_ItemClick(object sender, ItemClickEventArgs e)
        {
            ManagementRuleForm managementRuleForm = new ManagementRuleForm();
            Telemetry.Instance.FeatureClick(TelemetryStrings.HealthTab, TelemetryStrings.ManageRules);
            managementRuleForm.ShowDialog();
        }

        /// <summary>
        /// Starts the installed masking tool for exactly one checked server and passes its
        /// connection string as a /manage: argument. When the registry does not report the tool as
        /// installed, it offers to open the download page instead.
        /// </summary>
        private void bbiMask_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (inventoryGridControl.Checked.Count() > 1)
            {
                MetroMessage.Info(this, Resources.MultipleRowsSelected);
                return;
            }
            if (inventoryGridControl.Checked.Count() < 1)
            {
                MetroMessage.Info(this, Resources.NotSelectedRow);
                return;
            }

            if (RegistryHelpers.IsSoftwareInstalled("SelsaRen Mask"))
            {
                // The install path read from the registry is joined to the executable name by
                // plain concatenation, with no separator added.
                string appPath = RegistryHelpers.GetInstalledApplicationPath("SelsaRen Mask") + "SelsaRenMask.exe";
                string connectionString = new SqlConnection(ConnectionHelper.GetSqlConnectionString(inventoryGridControl.Checked.FirstOrDefault())).ConnectionString;

                // The connection string is quoted so its spaces and semicolons reach the tool as
                // one argument.
                string args = "/manage:" + QuoteArgument(connectionString);
                Process.Start(appPath, args);
            }
            else
            {
                var answer = MetroMessage.Question(this, Resources.MaskNotInstalled, MessageBoxButtons.YesNo);
                if (answer == DialogResult.Yes)
                {
                    Process.Start("https://www.toolvendor.example/Download.aspx");
                }
            }
        }

        /// <summary>
        /// Quotes a value for a Windows command line: each run of backslashes before a double quote
        /// is doubled and the quote is escaped, and trailing backslashes are doubled so they do not
        /// escape the closing quote. For example, a"b becomes "a\"b", x\ becomes "x\\", and null
        /// becomes "".
        /// </summary>
        private static string QuoteArgument(string value)
        {
            string escaped = Regex.Replace(value ?? string.Empty, @"(\\*)""", @"$1$1\""");
            return "\"" + Regex.Replace(escaped, @"(\\+)$", "$1$1") + "\"";
        }

        private async void bbiScan_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Scan is not awaited; the telemetry count is read from FoundServers right after the
            // call returns, before the explorer refresh is awaited.
            Scan();
            Dictionary<string, string> additionalData = new ()
            {
                { TelemetryStrings.NumberOfDiscoveredServers, DiscoveryController.Instance.FoundServers.Count().ToString() }
            };
            Telemetry.Instance.FeatureClick(TelemetryStrings.InventoryTab, TelemetryStrings.Scan,  additionalData);

            await ServerExplorer.RefreshObjects();
        }

        private void bbiRunSchedule_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Runs the schedules and then starts an explorer reload without waiting for it.
            schedulesControl.RunSchedules();
            _ = ServerExplorer.RefreshObjects();
        }

        private void bbiSaveSnapshot_ItemClick(object sender, ItemClickEventArgs e)
        {
            Telemetry.Instance.FeatureClick(TelemetryStrings.ComparisonTab, TelemetryStrings.ExportSnapshot);
            var selectionForm = new SelectSnapshotForm();
            selectionForm.ShowDialog();
        }

        private void bbiOpenSnapshot_ItemClick(object sender, ItemClickEventArgs e)
        {
            Telemetry.Instance.FeatureClick(TelemetryStrings.ComparisonTab, TelemetryStrings.ImportSnapshot);
            // Adds a snapshot through SnapshotUtils and then starts an explorer reload without
            // waiting for it.
            new SnapshotUtils().AddSnapshot();
            _ = ServerExplorer.RefreshObjects();
        }

        private void bbiNewSnapshot_ItemClick(object sender, ItemClickEventArgs e)
        {
            Telemetry.Instance.FeatureClick(TelemetryStrings.ComparisonTab, TelemetryStrings.NewSnapshot);

            NewSnapshotForm form = new NewSnapshotForm();
            // SetupNoScheduleDisplay configures the form before it is shown modally; the explorer
            // reload starts whatever the result.
            form.SetupNoScheduleDisplay();
            form.ShowDialog();
            _ = ServerExplorer.RefreshObjects();
        }

        private void bbiSelectAllComparison_ItemClick(object sender, ItemClickEventArgs e)
        {
            Telemetry.Instance.FeatureClick(TelemetryStrings.ComparisonTab, TelemetryStrings.SelectAll);
            compareResultsControl.compareResultDetailsControl.SelectAll();
        }

        private void bciHighHome_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // Each home filter handler passes the checked state of all four home items, so the
            // dashboard receives the full filter set instead of only the item that changed.
            dashboardControl.SetFilters(bciHighHome.Checked, bciMediumHome.Checked, bciLowHome.Checked, bciIgnoredHome.Checked);
        }

        private void bciLowHome_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            dashboardControl.SetFilters(bciHighHome.Checked, bciMediumHome.Checked, bciLowHome.Checked, bciIgnoredHome.Checked);
        }

        private void bciIgnoredHome_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            dashboardControl.SetFilters(bciHighHome.Checked, bciMediumHome.Checked, bciLowHome.Checked, bciIgnoredHome.Checked);
        }

        private void bciIssuesResults_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // As with the home filters, both health handlers pass all three result check states
            // together on every change.
            healthControl.Filtering(bciPassedResults.Checked, bciIssuesResults.Checked, bciIgnoredResults.Checked);
        }

        private void bciIgnoredResults_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            healthControl.Filtering(bciPassedResults.Checked, bciIssuesResults.Checked, bciIgnoredResults.Checked);
        }

        private void bbiIgnoreResult_ItemClick(object sender, ItemClickEventArgs e)
        {
            Telemetry.Instance.FeatureClick(TelemetryStrings.HealthTab, TelemetryStrings.IgnoreRUle);
            // Marks the health control's current results as ignored; the reassess button below
            // calls the same method with false to undo it.
            healthControl.SetIgnore(true);
        }

        private void bbiReassessResult_ItemClick(object sender, ItemClickEventArgs e)
        {
            Telemetry.Instance.FeatureClick(TelemetryStrings.HealthTab, TelemetryStrings.ReasessRule);
            healthControl.SetIgnore(false);
        }

        private async void bbiRunHealthCheck_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The scheduling form receives every server together with its folders. Only an OK
            // result syncs the explorer selection, while telemetry and the awaited refresh run
            // either way.
            var servers = ServerExplorer.GetAllServerWithFolders();
            var healthCheckForm = new NewHealthCheckFormSchedule(servers);
            healthCheckForm.SetupQuickActionDisplay();
            if (healthCheckForm.ShowDialog() == DialogResult.OK)
            {
                healthControl.ChangeSelectionOnServerExplorer();
            }
            Telemetry.Instance.FeatureClick(TelemetryStrings.HealthTab, TelemetryStrings.RunRules);

            await ServerExplorer.RefreshObjects();
        }
    }
}
