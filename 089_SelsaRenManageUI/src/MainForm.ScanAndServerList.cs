/*
 * Adds the main form's handlers for refreshing the comparison tab, switching ribbon pages,
 * scanning for SQL Server instances, adding servers and updating the dashboard from Server
 * Explorer clicks. The scan wizard and schedule handler both hand their instances to an
 * AddConnection dialog. On OK, they copy its folder choices into m_SQLFolder and m_addSQLFolder
 * and then call AddServers. SaveServerList writes instances straight to XController.Repository and
 * refreshes the inventory grid if one exists.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

using SelsaRen.Manage.UI.Forms;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared.Comparison;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Properties;
using SelsaRen.Manage.UI.Classes.Controller;
using SelsaRen.Common.ReactiveTelemetry;
using ScanWizard = SelsaRen.Discover.UI.Forms.ScanWizard;

namespace SelsaRen.Manage.UI
{
    public partial class MainForm : RibbonForm
    {
        /// <summary>
        /// Refresh data grid on compare tab
        /// </summary>
        private void RefreshComparisonGrid()
        {
            // Every refresh is logged as a feature click and then recomputes the whole comparison.
            // Exceptions from comparing or redrawing are caught and discarded here.
            Telemetry.Instance.FeatureClick(TelemetryStrings.ComparisonTab,
                TelemetryStrings.Refresh);
            try
            {
                compareResultsControl.SetComparisonResults(ComparisonUtils.Instance.Compare());
                compareResultsControl.RefreshGrid();
            }
            catch(Exception)
            {

            }    
        }

        /// <summary>
        /// Event that is invoked when the selected ribbon page is about to be changed
        /// </summary>
        /// <param name="sender">Object that invoked the event</param>
        /// <param name="e"><see cref="RibbonPageChangingEventArgs"/></param>
        private async void ribbon_SelectedPageChangingAsync(object sender, RibbonPageChangingEventArgs e)
        {
            // Ends any running transition animation before the page change starts.
            if (transitionManager.IsTransition)
            {
                transitionManager.EndTransition();
            }

            try
            {
                // If ChangePage throws, the user sees the message, the exception goes to
                // telemetry, and e.Cancel is set to keep the current page.
                await ChangePage(e.Page);
            }
            catch (Exception ex)
            {
                MetroMessage.Info(this, ex.Message);
                Telemetry.Instance.Exception(ex);
                e.Cancel = true;
            }
            finally
            {
                // Runs whether ChangePage succeeded or threw.
                transitionManager.EndTransition();
            }
        }

        private void SaveServerList(List<ServerInstance> Instances)
        {
            foreach (ServerInstance Instance in Instances)
            {
                // Each instance becomes a SqlServerInfo built from its server and instance names,
                // carrying its discovery parameters and folder, and is passed to
                // AddOrUpdateInstance.
                SqlInstanceAddressInfo address = new SqlInstanceAddressInfo(Instance.Server, Instance.Instance, 0);
                SqlServerInfo ServerInfo = new SqlServerInfo(address);
                ServerInfo.DiscoveryParams = new SelsaRen.Manage.Shared.Discovery.DiscoveryParams(Instance);
                ServerInfo.Folder = new FolderInfo(Instance.Folder);
                XController.Repository.AddOrUpdateInstance(ServerInfo);
            }

            // The inventory grid may not exist yet, so it is refreshed only when present.
            if (inventoryGridControl != null)
            {
                inventoryGridControl.RefreshDataSource();
            }
        }

        private void Scan()
        {
            // Hides the notification and schedule tabs and opens the wizard on its scan options.
            ScanWizard dialog = new ScanWizard();
            dialog.HideNotificationTab();
            dialog.HideScheduleTab();
            dialog.SetScanOptionsTab();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Wraps each found instance in a ServerInstance so the AddConnection grid can list
                // it; InitGrid runs before the dialog is shown.
                Forms.AddConnection addConnectionDialog = new Forms.AddConnection(dialog.FoundInstances.Select(i => new ServerInstance(i)).ToList());
                addConnectionDialog.InitGrid();
                if (addConnectionDialog.ShowDialog() == DialogResult.OK)
                {
                    // The folder choices are stored on the form before AddServers runs.
                    m_SQLFolder = addConnectionDialog.AddSQLConnectionFolder;
                    m_addSQLFolder = addConnectionDialog.AddSQLConnection;
                    AddServers(addConnectionDialog);
                }
            }
        }

        private async void SchedulesControl_AddServersSchedule(object sender, List<ServerInstance> e, string folder)
        {
            AddConnection addConnection = new AddConnection(e);
            addConnection.InitGrid();
            // A non-empty folder from the schedule preselects the custom folder option in the
            // dialog.
            if (!string.IsNullOrEmpty(folder))
            {
                addConnection.SQLConnectionFolderCustom = folder;
                addConnection.SQLConnectionFolder = true;
            }

            if (addConnection.ShowDialog() == DialogResult.OK)
            {
                m_SQLFolder = addConnection.AddSQLConnectionFolder;
                m_addSQLFolder = addConnection.AddSQLConnection;
                AddServers(addConnection);
            }
            // The explorer is refreshed even when the dialog was cancelled.
            await ServerExplorer.RefreshObjects();
        }

        private void serverExplorer_MouseClick(object sender, MouseEventArgs e)
        {
            SqlServerInfo selectedItem = ServerExplorer.SelectedServer;
            
            
            // A selected server puts only that server on the dashboard. A selected folder that is
            // not a snapshot shows the loaded servers in that folder. Any other selection leaves
            // the dashboard unchanged.
            if (selectedItem != null)
            {
                dashboardControl.RefreshUI(new List<SqlServerInfo>() { selectedItem });
            }
            else if (ServerExplorer.SelectedFolder is FolderInfo selectedFolder && !selectedFolder.IsSnapShot)
            {
                // Servers are matched to the folder through FolderInfo.Equals.
                List<SqlServerInfo> serversWithFolder = ServerExplorer.LoadedServers.Where(loadedServer =>
                    loadedServer.Folder.Equals(selectedFolder)).ToList();
                dashboardControl.RefreshUI(serversWithFolder);
            }
        }
    }
}
