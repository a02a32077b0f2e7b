using SelsaRen.Common.Logging;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.MsSQL.UI.FormResult;
using SelsaRen.Common.ProductSpecific;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared.Activities;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Injections.Contracts;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Classes.Controller;
using SelsaRen.Manage.UI.Controls;
using SelsaRen.Manage.UI.Forms;
using SelsaRen.Manage.UI.Properties;
using SelsaRen.Manage.UI.Upgrade;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Microsoft.Data.SqlClient;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SelsaRen.Manage.UI
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Start up method
        /// </summary>
        private async Task<bool> Start()
        {
            //update the status
            UpdateStatus(Resources.ConnectingToCrd);
            //if  CRD isn't installed
            if (await Task.Run(() => !XController.IsCrdExist()))
            {
                // update the status
                UpdateStatus(Resources.InstallingCrd);
                //installing CRD form
                AddServerForm crdInstaller = new AddServerForm(Classes.Enums.ConnectionMode.Crd, null);
                if (crdInstaller.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    //update the status
                    UpdateStatus(Resources.CRDConnectFail);
                    return false;
                }
                //upgrade CRD if needed
                Upgrade();

                //update the connection to CRD
                XController.Instance.UpdateCrdConnection();
            }

            // Runs again even when the installer path above already upgraded; with the version
            // already at 4 the loop does nothing.
            Upgrade();

            bool needUpgrade = false;

            try
            {
                // If this check throws, needUpgrade stays false and the repository upgrade is not
                // forced below.
                needUpgrade = await Task.Run(() => UpgradableCentralRepository.NeedUpgrade());
            }
            catch
            {
                //Show warning if CRD is not available to upgrade CRD
                MetroMessage.Info(this, Resources.CrdUnavailable);
                InstalCRD();
            }

            bool agentInstalled = await Task.Run(() =>
            {
                try
                {
                    //Check was the service already running
                    ServiceController[] services = ServiceController.GetServices(Environment.MachineName);
                    // The service is looked up by exact name; any failure while listing services
                    // counts as not installed, which leads to the install prompt.
                    ServiceController service = services.FirstOrDefault(s => s.ServiceName == "SelsaRenManageAgent");


                    return service != null;
                }
                catch
                {
                    return false;
                }
            });


            if (!agentInstalled)
            {
                InstallAgentForm installAgentLocally = new InstallAgentForm(Environment.MachineName);
                if (installAgentLocally.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    MetroMessage.Warning(this, Shared.Properties.Resources.AgentNotInstalled, MessageBoxButtons.OK);
                    // Application.Exit does not return from this method, so startup returns here
                    // after the user declines.
                    Application.Exit();
                    return false;
                }
            }

            //Get the service controller reference, so you will be able to start the agent if it is stopped
            ServiceController sc = new ServiceController("SelsaRenManageAgent");
            UpdateStatus(Shared.Properties.Resources.CheckingAgentRunning);


            bool agentRunning = false;
            agentRunning = await Task.Run(() =>
            {
                try
                {
                    // Reading Status throws when the service does not exist, and that is treated
                    // as not running.
                    return sc.Status == ServiceControllerStatus.Running;
                }
                catch (Exception e)
                {
                    return false;
                }
            });
            //Try to start it, if it was already running then nothing can be done
            if (!agentRunning)
            {
                bool res = MetroMessage.Question(this, Shared.Properties.Resources.AgentNotStarted, MessageBoxButtons.YesNo) == DialogResult.Yes;
                if (res)
                {
                    try
                    {
                        // Start only sends the request and does not wait for the Running state.
                        sc.Start();
                    }
                    catch
                    {
                        MetroMessage.Warning(this, Shared.Properties.Resources.AgentCannotBeStarted, MessageBoxButtons.OK);
                        Application.Exit();
                        return false;
                    }
                }
                else
                {
                    Application.Exit();
                    return false;
                }
            }

            bool agentNeedUpgrade = await Task.Run(() =>
            {
                try
                {
                    Version localVer = XController.Instance.GetVersion(Environment.MachineName);
                    Version remoteVer = Assembly.GetExecutingAssembly().GetName().Version;

                    // The agent counts as outdated when its reported version is lower than this
                    // assembly's version; if the version cannot be read, an upgrade is assumed.
                    return localVer < remoteVer;
                }
                catch (Exception e)
                {
                    return true;
                }
            });

            // Non-short-circuit OR; both flags are already computed, so the result is the same as
            // with ||.
            if(agentNeedUpgrade | needUpgrade)
            {
                UpdateStatus(Shared.Properties.Resources.Upgrading);
                UpdateRules.UpgradeRules();
                AutomaticUpgradeForm autoUpgrade = new AutomaticUpgradeForm();
                if (autoUpgrade.ShowDialog() != DialogResult.OK)
                {
                    // A cancelled upgrade closes the form and ends startup.
                    Close();
                    return false;
                }
            }

            try
            {
                // Any updater process left running is ended after the upgrade step; an error is
                // only shown and startup goes on.
                foreach (Process proc in Process.GetProcessesByName("SelsaRen.Manage.AgentUpdater"))
                {
                    proc.Kill();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

            UpdateStatus(Shared.Properties.Resources.ConnectingToCrd);

            // The connection is checked before the agent is given the repository connection; if
            // either step fails, startup returns false.
            try
            {
                await Task.Run(() =>
                {
                    XController.Instance.CheckConnectionCRD();
                });
            }
            catch
            {
                UpdateStatus(Resources.FailedToConnectToCRD);
                return false;
            }
            try
            {
                await Task.Run(() =>
                {
                    XController.Instance.SaveAgentCrdConnection();
                });
            }
            catch
            {
                UpdateStatus(Resources.FailedToConnectToCRD);
                return false;
            }
            //update the status
            UpdateStatus(Resources.DownloadingData);

            //alert monitor
            AlertMonitor.Instance.Start();
            //UI service
            try
            {
                // The guard keeps the listener from being started a second time when Start runs
                // again.
                if (!UIService.Instance.ListenerStarted)
                {
                    //Once agent has confirmed that he received connections we can start UI service
                    UIService.Instance.StartListener(UIService.UIServiceHandler.Instance);
                }
            }
            catch (Exception ex)
            {
                // A listener failure is logged and reported but does not stop startup, which still
                // returns true.
                Logger.Error(Shared.Properties.Resources.CannotStartUiServer);
                Logger.Exception(ex);
                Telemetry.Instance.Exception(ex);
            }

            // An empty text resets the status bar to the ready text.
            UpdateStatus("");
            return true;
        }

        /// <summary>
        /// Raises the DataSourceChanged event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void TreeList_DataSourceChanged(object sender, EventArgs e)
        {
            // Snapshot entries are left out of all three counts; any status other than Running or
            // Stopped, such as StartPending or Paused, counts as Unknown.
            bsiServerStatus.Caption = "Online: " + ServerExplorer.m_servers.Count(x => x.ServerStatus == ServiceControllerStatus.Running && !x.IsSnapshot);
            bsiServerOfflineStatus.Caption = "Offline: " + ServerExplorer.m_servers.Count(x => x.ServerStatus == ServiceControllerStatus.Stopped && !x.IsSnapshot);
            bsiServerUnknownStatus.Caption = "Unknown: " + ServerExplorer.m_servers.Count(x => (x.ServerStatus != ServiceControllerStatus.Stopped && x.ServerStatus != ServiceControllerStatus.Running) && !x.IsSnapshot);
        }

        /// <summary>
        /// Updates the status.
        /// </summary>
        /// <param name="text">The text.</param>
        private void UpdateStatus(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                text = Resources.StatusReady;
            }

            lblStatus.Caption = text;
            // Processes pending window messages so the new caption is drawn while the startup
            // steps block the UI thread.
            System.Windows.Forms.Application.DoEvents();
        }
        /// <summary>
        /// Upgrade the CRD
        /// </summary>
        private void Upgrade()
        {
            //check for version table, if not we need to add it
            if (!XController.CheckCRDVersion())
            {
                // A failure here is only logged, so the version read below still runs against
                // whatever state the repository is in.
                try
                {
                    XController.AddCRDColumn("UpgradeCRD_1");
                    XController.SetDefaultCRDVersion();
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                    Telemetry.Instance.Exception(e);
                }
                
            }
            //read CRD version
            int current_ver = XController.ReturnVersion();
            //if current version is upper version we need to upgrade 
            if (4 > current_ver)
            {
                // Each step from the stored version plus one up to 4 runs its own resource
                // statement in order, e.g. stored version 2 runs UpgradeCRD_3 then UpgradeCRD_4; a
                // stored version of 4 or more runs nothing.
                for (int i = current_ver+1; i <= 4; i++)
                {
                    //create name of upgrade_CRD statement which is in resource file for particular version
                    string UpgradString = "UpgradeCRD_" + i;
                    //upgrade crd
                    XController.AddCRDColumn(UpgradString);
                }
                // The version is raised only after every step has run; if a step throws, the
                // exception leaves this method and the stored version stays as it was.
                XController.IncreseCRDVersion(4);
            }
        }

        #region External Options
        /// <summary>
        /// extract external options from file that contains them
        /// </summary>
        /// <param name="path">path to file that contains options</param>
        /// <returns></returns>
        public SelsaRenManageExternalOptions ExtractAudit(string path)
        {
            //if path is empty return null
            if (string.IsNullOrEmpty(path))
                return null;
            //if file doesn't exists return null
            if (!File.Exists(path))
                return null;
            //try to deserialzie
            try
            {
                SelsaRenManageExternalOptions options = new SelsaRenManageExternalOptions();
                // Returns null for a missing path, a missing file or any deserialization error, so
                // callers must check for null.
                return SelsaRenManageExternalOptions.Deserialize(path);
            }
            catch
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Handles ManageToJob button click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        private void bbiJob_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Exactly one checked server is required; zero and several each show their own
            // message.
            if (inventoryGridControl.Checked.Count() > 1)
            {
                MetroMessage.Info(this, Resources.MultipleRowsSelected);
            }

            else if (inventoryGridControl.Checked.Count() < 1)
            {
                MetroMessage.Info(this, Resources.NotSelectedRow);
            }

            else if (RegistryHelpers.IsSoftwareInstalled("SelsaRen Job"))
            {
                // The installed job tool must pass the version check against this fixed version
                // string before it is launched.
                if (RegistryHelpers.IsVersionOk("SelsaRen Job", "2019.02.0094"))
                {
                    string jobPath = RegistryHelpers.GetInstalledApplicationPath("SelsaRen Job") + "SelsaRen.Job.UI.exe";

                    ManageToJobParameters parameter = new ManageToJobParameters();
                    // Building the connection string through SqlConnection parses it, so a
                    // malformed string throws here before anything is launched.
                    parameter.ConnectionString = new SqlConnection(ConnectionHelper.GetSqlConnectionString(inventoryGridControl.Checked.FirstOrDefault())).ConnectionString;
                    parameter.IsUI = true;
                    // Express edition servers are refused for job hand-off.
                    if (inventoryGridControl.Checked.FirstOrDefault().ProductEdition.Contains("Express"))
                    {
                        MetroMessage.Info(this, Resources.ManageToJobServerExpressVersion);
                    }
                    else
                    {
                        ManageToJobForm manageToJob = new ManageToJobForm(parameter, inventoryGridControl.Checked.FirstOrDefault().ServerName);
                        if (manageToJob.ShowDialog() == DialogResult.OK)
                        {
                            string serialized = ManageToJobSerialize.SerializeObject(parameter);
                            // Quotes inside the serialized text are doubled and the whole value is
                            // wrapped in quotes, so it reaches the job tool as a single /job:
                            // argument.
                            string manageToJobParameters = "/job:\"" + serialized.Replace("\"", "\"\"") + "\"";
                            Process.Start(jobPath, manageToJobParameters);
                        }
                    }
                }
                else
                {
                    DialogResult res = MetroMessage.Question(this, Resources.JobNotGoodVersion, MessageBoxButtons.YesNo);
                    if (res == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Opens the download page in the default browser when the user agrees.
                        Process.Start("https://www.vendor.example/Download.aspx");
                    }
                }

            }

            //If SelsaRen Job is not installed show question and if user confirm it open web page for downloading SelsaRen Job
            else
            {
                DialogResult res = MetroMessage.Question(this, Resources.JobNotInstalled, MessageBoxButtons.YesNo);
                if (res == DialogResult.Yes)
                {
                    Process.Start("https://www.vendor.example/Download.aspx");
                }
            }
        }
        /// <summary>
        /// Gets the activities grid filter.
        /// </summary>
        /// <returns></returns>
        private GridFilter GetActivitiesGridFilter()
        {
            // Argument order must match the GridFilter constructor. The two date values are
            // nullable, so an empty date editor means no bound on that side.
            return new GridFilter(
                bciActivitiesSucceeded.Checked,
                bciActivitiesWarning.Checked,
                bciActivitiesFailed.Checked,
                bciActivitiesServerDiscovery.Checked,
                bciActivitiesHealthCheck.Checked,
                bciActivitiesComparison.Checked,
                bciActivitiesSnapshot.Checked,
                bciActivitiesDocumentation.Checked, 
                bciActivitiesFixSql.Checked,
                (DateTime?)beiDateFrom.EditValue,
                (DateTime?)beiDateTo.EditValue
                );
        }

        /// <summary>
        /// Refresh activities
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        private void bbiActivitiesRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Refresh reuses the filter handler, so the list is rebuilt from the current check
            // boxes and dates.
            ActivitiesCheckedChanged(sender, EventArgs.Empty);
        }
        /// <summary>
        /// Grid type of activities
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ActivitiesCheckedChanged(object sender, EventArgs e)
        {
            activityListControl.RefreshActivities(GetActivitiesGridFilter());
        }

        /// <summary>
        /// Removes activities
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DevExpress.XtraBars.ItemClickEventArgs"/> instance containing the event data.</param>
        private void bbiActivitiesDelete_ItemClick(object sender, ItemClickEventArgs e)
        {
            activityListControl.RemoveActivities();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
