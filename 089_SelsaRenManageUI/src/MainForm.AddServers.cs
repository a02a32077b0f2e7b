/*
 * Handles the main form's ribbon commands for the server inventory, schedules, documentation,
 * comparison and health checks, mostly by opening a dialog and then refreshing the affected
 * control. The central routine, AddServers, takes a batch of instances from an AddConnection,
 * sorts out old, unsupported and unreachable SQL Server instances, and puts the rest on the
 * inventory grid and into the saved server list. It shares state with the rest of the form through
 * m_addSQLFolder and m_SQLFolder, a one-time folder override that AddServers clears after each
 * batch. Most handlers record a telemetry feature click, and several read servers from
 * ServerExplorer before they open a form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Classes.Helpers;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.ViewModels;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Classes.Controller;
using SelsaRen.Manage.UI.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

namespace SelsaRen.Manage.UI
{
    public partial class MainForm : RibbonForm
    {
        #region Methods

        /// <summary>
        /// Runs one batch through version check, connect, folder assignment and de-duplication. It
        /// then shows up to three summary messages (old, not connected, unsupported), saves and
        /// refreshes, and last of all runs the quick action for each newly added server.
        /// </summary>
        private async void AddServers(AddConnection addConnection)
        {
            List<ServerInstance> instancesToAdd = addConnection.InstanceToAdd;
            bool supported = false;
            bool oldVersion = false;
            int numberOfOld = 0;
            StringBuilder listOfOld = new StringBuilder();

            // The lambda assigns false and returns it, so Any never finds a match and visits every
            // element, which clears Checker on all instances to add.
            instancesToAdd.Any(i => i.Checker = false);

            // The grid list starts from the instances ServerExplorer already holds, so new
            // instances are compared against existing ones and against earlier ones from this
            // batch.
            List<SqlServerInfo> servers = ServerExplorer.GetAllServers();
            List<ServerInstance> serversOngrid = new List<ServerInstance>();
            foreach (var server in servers)
            {
                serversOngrid.Add(server.DiscoveryParams.ServerInstance);
            }

            List<string> unsupportedServers = new List<string>();
            List<string> notConnected = new List<string>();

            List<ServerInstance> Instances = new List<ServerInstance>();
            foreach (var instanceToAdd in instancesToAdd)
            {
                // These flags are reset for each instance, so one server's verdict doesn't carry
                // over to the next.
                supported = true;
                oldVersion = false;
                var instance = instanceToAdd;

                // Stays 0 for non-SQL Server types. For SQL Server a version string that can't be
                // parsed also falls back to 0, and that value then goes through the
                // minimum-version check below.
                int version = 0;

				//get version of SQL Server
				if (instance.Type == InstanceType.SqlServer) //SQL Server
                {
                    try
                    {
                        // Only the major part is used, scaled by ten. For example "9.00.1399"
                        // gives 9, so version is 90.
                        version = Convert.ToInt32(instance.Version.Split('.').First()) * 10;
                    }
                    catch (Exception ex)
                    {
                        Telemetry.Instance.Exception(ex);
                        version = 0;
                    }
                }

                //minimum supported version of SQL Server is 9.0
                if (version < MIN_SUPPORTED_SQL_SERVER_VERSION && instance.Type == InstanceType.SqlServer) //SQL Server
                {
                    supported = false;
                    oldVersion = true;
                    // Each old server adds one line of "name - version" to the old-version message
                    // shown after the loop.
                    listOfOld.AppendLine(instanceToAdd.ServerName + " - " + instanceToAdd.Version);
                    numberOfOld++;
                }
                else
                    supported = instance.Type == InstanceType.SqlServer ? IsSupported(instance, version) : true;

                //connect
                try
                {
                    // Old-version SQL Server instances are never connected. Auto-login instances
                    // go through ConnectionHelper.TryConnect, and the others go through
                    // ConectWithSql with no error.
                    if (instanceToAdd.AutoLogin && instanceToAdd.Type == InstanceType.SqlServer && !oldVersion)
                    {
                        instance = ConnectionHelper.TryConnect(instanceToAdd);
                    }
                    else if (!instanceToAdd.AutoLogin && instanceToAdd.Type == InstanceType.SqlServer && !oldVersion)
                    {
                        instance = ConectWithSql(instanceToAdd, null);
                    }
                }
                catch (ServerInstanceException ex)
                {
                    if (instanceToAdd.Type == InstanceType.SqlServer)
                    {
                        // When connecting raises ServerInstanceException, ConectWithSql gets that
                        // exception, and its returned instance replaces the one under test.
                        instance = ConectWithSql(instanceToAdd, ex);
                    }
                }

                finally
                {
                    //add instance to inventory
                    if ((instance.CanConnect || instance.Type != InstanceType.SqlServer) && !oldVersion)
                    {
                        if (instance.Type == InstanceType.SqlServer )
                        {
                            //check if supported SQL version
                            supported = instance.Type == InstanceType.SqlServer ? IsSupported(instance, version) : true;

                            //set Authentication
                            if (instance.Authentication == AuthenticationType.Windows)
                            {
                                instance.ServiceInstance.IsTrustedConnection = true;
                            }
                            else if (instance.Authentication == AuthenticationType.CustomCredential)
                            {
                                instance.ServiceInstance.IsTrustedConnection = false;
                            }
                        }

                        if (!supported && !oldVersion)
                        {
                            // The unsupported entry is built from the form fields result and
                            // productLevel. Equal texts are listed only once.
                            string temp = result + " - " + productLevel;
                            if (!unsupportedServers.Contains(temp))
                            {
                                unsupportedServers.Add(temp);
                            }
                            
                        }

                        //add to Instances list
                        if (!serversOngrid.Any(i => i.ServiceInstance.Equals(instance.ServiceInstance)) && supported)
                        {
                            if (string.IsNullOrEmpty(instance.Folder) && instance.Type == InstanceType.SqlServer)
                            {
                                // The one-time folder override takes precedence, then the general
                                // setting's server folder. Only if neither applies is the user
                                // asked.
                                if(m_addSQLFolder)
                                {
                                    instance.Folder = m_SQLFolder;
                                }
                                else if (ManageOptions.Instance.GeneralSettings.addSQLServerFolders == true)
                                {
                                    instance.Folder = ManageOptions.Instance.GeneralSettings.serverFolder;
                                }
                                else
                                {
                                    string[] availableFolder = ManageOptions.Instance.Folders.ToArray();
                                    bool answer = true;

                                    // The dialog reopens until it closes with OK, so a SQL Server
                                    // instance added through this branch always ends up with a
                                    // chosen folder.
                                    while (answer)
                                    {
                                        using (EditFolderNameForm newNameDialog = new EditFolderNameForm("Select the folder for " + instance.ServerName, "", availableFolder, null))
                                        {
                                            if (newNameDialog.ShowDialog() == DialogResult.OK)
                                            {
                                                instance.Folder = newNameDialog.SelectedFolder;
                                                answer = false;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The status is set to Online only on this path, where the
                                // instance already has a folder or is not SQL Server. Instances
                                // that just got a folder above keep their status.
                                instance.Status = Shared.Enums.ServerStatus.Online;
                            }

                            serversOngrid.Add(instance);
                            Instances.Add(instance);
                        }
                    }

                    else if (!instance.CanConnect && instance.Type == InstanceType.SqlServer && !oldVersion)
                    {
                        if (!notConnected.Contains(instance.ServerName))
                        {
                            notConnected.Add(instance.ServerName);
                        }
						
					}

                    // The grid's data source is reset after each instance, so the grid shows the
                    // batch as it grows.
                    inventoryGridControl.SetDatasource(serversOngrid);
                }
            }

            // Clears the one-time folder override so that a later batch asks or uses the settings
            // again.
            m_SQLFolder = "";
            m_addSQLFolder = false;
            
            if (numberOfOld > 0)
            {
                MetroMessage.Info(this, string.Format(Properties.Resources.OldVerion, listOfOld, VERSIONS_LINK));
            }

            if (notConnected.Count > 0)
            {
                string notConnectedText = "";

                foreach (string item in notConnected)
                {
                    notConnectedText += (item + ",\n");
                }
                // Drops the trailing ",\n" and puts blank lines around the list. For example, A
                // and B become "A,\nB,\n" and then "\n\nA,\nB\n\n".
                notConnectedText = "\n\n" + notConnectedText.Substring(0, notConnectedText.Length - 2) + "\n\n";
                MetroMessage.Info(this, string.Format(Properties.Resources.FailedConnection, notConnectedText));
            }

            if (unsupportedServers.Count > 0)
            {
                string unsuportedServersText = "";

                foreach (var item in unsupportedServers)
                {
                    unsuportedServersText += (item + ", ");
                }
                // Removes the final ", " separator. For example "X - SP1, Y - RTM, " becomes "X -
                // SP1, Y - RTM".
                unsuportedServersText = unsuportedServersText.Substring(0, unsuportedServersText.Length - 2);
                // The exception is not thrown. It is built only to get its product message, which
                // is then shown to the user.
                var exception = new UnsupportedSqlServerException(unsuportedServersText);
                var message = exception.ConstructProductMessage();
                MetroMessage.Info(this, message);
            }

            // Only instances that passed every check in this batch are saved, before the grid
            // refreshes them with the batch's credential choice.
            SaveServerList(Instances);
            await inventoryGridControl.RefreshServers(addConnection.AskForCredential);

            // Post Add Server Quick Action
            if (Instances.Count != 0)
            {
                foreach (var server in Instances)
                {
                    // Matching is done by ServerName against the refreshed explorer list, so every
                    // explorer entry with that name gets the quick action.
                    foreach (var serv in ServerExplorer.GetAllServers())
                    {
                        if (serv.DiscoveryParams.ServerInstance.ServerName == server.ServerName)
                        {
                            QuickActionAfterAddServer(serv);
                        }
                    }
                }
            }
        }

		private void bbiAddFromLastScan_ItemClick(object sender, ItemClickEventArgs e)
		{
            LastScan();
        }

		private async void bbiAddInstance_ItemClick(object sender, ItemClickEventArgs e)
		{
			var serverAddForm = new AddServerForm();
			if (serverAddForm.ShowDialog() == DialogResult.OK)
			{
				// The grid and the explorer are refreshed only when the add dialog closes with OK.
				inventoryGridControl.RefreshDataSource();
				await ServerExplorer.RefreshObjects();
			}
		}

        private async void bbiAddManualy_ItemClick(object sender, ItemClickEventArgs e)
        {
			// Each configured server uses one license. An activation state of None removes the
			// limit by treating the license count as Int32.MaxValue.
			int numberOfUsedLicenses = XController.Repository.GetAllServers().Count;			
			int numberOfLicenses = ActivationManager.Instance().NumberOfLicenses;
	        
	        if (ActivationManager.Instance().State == ActivationState.None)
	        {
		        numberOfLicenses = Int32.MaxValue;
	        }
	        
			// For example, with 5 licenses and 5 servers already configured, the user gets the
			// limit message and the add dialog doesn't open.
			if(numberOfUsedLicenses >= numberOfLicenses)
			{
				MetroMessage.Info(this, Shared.Properties.Resources.MaximumInstancesForLicenceReached);
				return;
			}
            var serverAddForm = new AddServerForm();               
			if (serverAddForm.ShowDialog() == DialogResult.OK)
			{
				inventoryGridControl.RefreshDataSource();
			}
			// The explorer is refreshed even if the dialog was cancelled. Telemetry then records
			// the server count after that refresh.
			await ServerExplorer.RefreshObjects();
			Telemetry.Instance.FeatureClick(Shared.Properties.TelemetryStrings.InventoryTab,
											Shared.Properties.Resources.ServerAddedManually,
											Shared.Classes.Utils.TelemetryAdditionalData("Number_of_configured_instances", ServerExplorer.GetAllServers().Count.ToString()));
        }

		private void bbiAddRule_ItemClick(object sender, ItemClickEventArgs e)
		{
			var form = new CreateNewRuleForm();
			// The dialog result is ignored, and nothing is refreshed afterwards.
			form.ShowDialog();
		}

		private void bbiAutoDiscovery_ItemClick(object sender, ItemClickEventArgs e)
		{
			var form = new NewDiscoveryScheduleForm();
			form.ShowDialog();
		}

        private void bbiCentralRepository_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.InstalCRD();
        }

		/// <summary>
		/// Comparison results are passed to the results control and its grid is redrawn only when
		/// the dialog returns OK.
		/// </summary>
		private void bbiCompare_ItemClick(object sender, ItemClickEventArgs e)
		{
			var form = new NewCompareForm();
			form.SetupQuickActionDisplay();
			Telemetry.Instance.FeatureClick(Shared.Properties.TelemetryStrings.ComparisonTab, Shared.Properties.TelemetryStrings.Compare);
			var dialogResult = form.ShowDialog();
			if (dialogResult == DialogResult.OK)
			{
				compareResultsControl.SetComparisonResults(form.ComparisonResults);
				compareResultsControl.RefreshGrid();
			}
		}

		private void bbiCreateComparisonSchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			var form = new NewCompareForm();
			form.Text = "Comparison";
			form.ShowDialog();
			// Schedules are reloaded whatever the dialog returned, so a saved comparison schedule
			// appears straight away.
			schedulesControl.RefreshData();
		}

		private void bbiCreateDiscoverySchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			var form = new NewDiscoveryScheduleForm();
            form.Text = "Server discovery";
			form.ShowDialog();
			schedulesControl.RefreshData();
		}

		private void bbiCreateDocumentationSchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The documentation form gets ServerExplorer's m_folders collection as its input.
			var snapshot = ServerExplorer.m_folders;
			var form = new NewDocumentationForm(snapshot);
			form.Text = "Documentation";
			form.ShowDialog();
			schedulesControl.RefreshData();
		}

		private void bbiCreateHealthCheckSchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The health check form gets the servers grouped with their folders from
			// ServerExplorer.
			var snapshot = ServerExplorer.GetAllServerWithFolders();
			var form = new NewHealthCheckFormSchedule(snapshot);
			form.Text = "Health check";
			form.ShowDialog();
			schedulesControl.RefreshData();
		}

		private void bbiCreateSnapshotSchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			var form = new NewSnapshotForm();
			form.Text = "SQL Server snapshot";
			form.ShowDialog();
			schedulesControl.RefreshData();
		}

		private void bbiCredentials_ItemClick(object sender, ItemClickEventArgs e)
		{
			var form = new AddCredentialForm();
			form.ShowDialog();
		}

		private void bbiDefaults_ItemClick(object sender, ItemClickEventArgs e)
		{
			var form = new QuickActionsOptionsForm();
			form.ShowDialog();
		}

		/// <summary>
		/// Does the same as bbiDefaults_ItemClick: both open the quick actions options dialog.
		/// </summary>
		private void bbiDefaults_ItemClick_1(object sender, ItemClickEventArgs e)
		{
			var form = new QuickActionsOptionsForm();
			form.ShowDialog();
		}

		private void bbiDeleteSchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			schedulesControl.RemoveSchedules();
		}

		private void bbiDetailsSchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			schedulesControl.ShowDetails();
		}

		private void bbiDisable_ItemClick(object sender, ItemClickEventArgs e)
		{
		}

		private void bbiDisableSchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			schedulesControl.DisableSchedule();
		}

		/// <summary>
		/// When CheckServers rejects the checked servers, the user gets a message. Otherwise the
		/// checked servers are given to the documentation control before it generates output. The
		/// Word, HTML and PDF handlers below differ only in their telemetry tag and format.
		/// </summary>
		private void BbiDocumentCompiledChm_ItemClick(object sender, ItemClickEventArgs e)
		{
			Telemetry.Instance.FeatureClick(Shared.Properties.TelemetryStrings.Documentation_tab, Shared.Properties.TelemetryStrings.DocumentChm);
			var servers = ServerExplorer.GetCheckedServers();
			if (!CheckServers(servers))
			{
				MetroMessage.Info(this, Properties.Resources.NoSelectedServers);
			}
			else
			{
				documentationControl.SetCheckedServers(servers);
				documentationControl.GenerateDocumentation(Shared.Enums.DocumentationFormat.CHM);
			}
		}

		private void BbiDocumentLinkedHtml_ItemClick(object sender, ItemClickEventArgs e)
		{
			Telemetry.Instance.FeatureClick(Shared.Properties.TelemetryStrings.Documentation_tab, Shared.Properties.TelemetryStrings.DocumentHtml);
			var servers = ServerExplorer.GetCheckedServers();
			if (!CheckServers(servers))
			{
				MetroMessage.Info(this, Properties.Resources.NoSelectedServers);
			}
			else
			{
				documentationControl.SetCheckedServers(servers);
				documentationControl.GenerateDocumentation(Shared.Enums.DocumentationFormat.HTML);
			}
		}

		private void bbiDocumentPdf_ItemClick(object sender, ItemClickEventArgs e)
		{
			Telemetry.Instance.FeatureClick(Shared.Properties.TelemetryStrings.Documentation_tab, Shared.Properties.TelemetryStrings.DocumentPdf);
			var servers = ServerExplorer.GetCheckedServers();
			if (!CheckServers(servers))
			{
				MetroMessage.Info(this, Properties.Resources.NoSelectedServers);
			}
			else
			{
				documentationControl.SetCheckedServers(servers);
				documentationControl.GenerateDocumentation(Shared.Enums.DocumentationFormat.PDF);
			}
		}

		private void BbiDocumentWord2007_ItemClick(object sender, ItemClickEventArgs e)
		{
			Telemetry.Instance.FeatureClick(Shared.Properties.TelemetryStrings.Documentation_tab, Shared.Properties.TelemetryStrings.DocumentDocx);
			var servers = ServerExplorer.GetCheckedServers();
			if (!CheckServers(servers))
			{
				MetroMessage.Info(this, Properties.Resources.NoSelectedServers);
			}
			else
			{
				documentationControl.SetCheckedServers(servers);
				documentationControl.GenerateDocumentation((Shared.Enums.DocumentationFormat.DOCX));
			}
		}

		private void BbiDocumentWord97_ItemClick(object sender, ItemClickEventArgs e)
		{
			Telemetry.Instance.FeatureClick(Shared.Properties.TelemetryStrings.Documentation_tab, Shared.Properties.TelemetryStrings.DocumentDoc);
			var servers = ServerExplorer.GetCheckedServers();
			if (!CheckServers(servers))
			{
				MetroMessage.Info(this, Properties.Resources.NoSelectedServers);
			}
			else
			{
				documentationControl.SetCheckedServers(servers);
				documentationControl.GenerateDocumentation(Shared.Enums.DocumentationFormat.DOC);
			}
		}

		private async void bbiEditInstance_ItemClick(object sender, ItemClickEventArgs e)
		{
			ServerInstance selectedServer;
			// The BarManager's form name shows where the click came from. Clicks from the explorer
			// edit its selected server, and all others need exactly one checked row on the
			// inventory grid.
			if (((BarManager)sender).Form.Name != "ServerExplorer")//if clicked from ribbon
			{
				if (inventoryGridControl.Checked.Count() > 1)
				{
					MetroMessage.Info(this, Properties.Resources.MultipleRowsSelected);
					return;
				}
				if (inventoryGridControl.Checked.Count() < 1)
				{
					MetroMessage.Info(this, Properties.Resources.NotSelectedRow);
					return;
				}
				selectedServer = inventoryGridControl.Checked[0];
			}
			else
			{
				selectedServer = ServerExplorer.SelectedServer.DiscoveryParams.ServerInstance;
			}

			EditSqlServerConnectionForm editConnection = new EditSqlServerConnectionForm(selectedServer);

			// The grid reloads only after a confirmed edit. The explorer refresh below runs either
			// way and is not awaited.
			if (editConnection.ShowDialog() == DialogResult.OK)
			{
				await inventoryGridControl.RefreshServers(false);
			}
			ServerExplorer.RefreshObjects();

			Telemetry.Instance.FeatureClick(Shared.Properties.TelemetryStrings.InventoryTab, Shared.Properties.TelemetryStrings.ServerEdited);
		}

		private void bbiEditSchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The folders and snapshots must be set on the schedules control before EditSchedule
			// runs, because the control receives them only through these properties.
			var folders = ServerExplorer.GetAllServerWithFolders();
			var snapshotServers = ServerExplorer.m_folders;
			schedulesControl.Folders = folders;
			schedulesControl.ServersSnapshots = snapshotServers;
			schedulesControl.EditSchedule();
		}

		private void bbiEmail_ItemClick(object sender, ItemClickEventArgs e)
		{
			var form = new EmailConfigurationForm();

			if (form.ShowDialog() == DialogResult.OK)
			{
				// The email configuration is stored only when the dialog returns OK, and it either
				// adds a new record or updates an existing one.
				XController.Repository.AddOrUpdateEmailConfiguration(form.EmailConfiguration);
			}
		}

		private void bbiEnableSchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			schedulesControl.EnableSchedule();
		}

		private void bbiExportHealthChecks_ItemClick(object sender, ItemClickEventArgs e)
		{
		}

		private void bbiExportInventory_ItemClick(object sender, ItemClickEventArgs e)
		{
		}

		private void BbiExportToFile_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Exports default to a SelsaRen Manage folder under the user's documents, created on
			// first use.
			var defaultPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
						 "SelsaRen\\SelsaRen Manage");

			if (!Directory.Exists(defaultPath))
			{
				Directory.CreateDirectory(defaultPath);
			}

			// An empty or null file name means the save dialog was cancelled, so nothing is
			// exported.
			string filename = DialogHelper.ShowSaveFileDialog(this, "Export", Properties.Resources.DATFiles, "ServerList", defaultPath);
			if (String.IsNullOrEmpty(filename))
			{
				return;
			}

			try
			{
				inventoryGridControl.SaveServerList(filename);
			}
			catch (Exception ex)
			{
				// A failed export is logged, shown and reported, but the feature click below is
				// still recorded.
				Logger.Exception(ex);
				MetroMessage.Exception(this.ParentForm, ex);
				Telemetry.Instance.Exception(ex);
			}
			Telemetry.Instance.FeatureClick(Shared.Properties.TelemetryStrings.InventoryTab,
											Shared.Properties.TelemetryStrings.ServersExported);
		}

		private void bbiFixSQL_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Fix SQL works on a single rule, so selecting more than one row stops here with a
			// message.
			if (healthControl.GetSelectedRowCount() > 1)
			{
				MetroMessage.Info(this, Shared.Properties.Resources.SelectOneRule);
				return;
			}

			// Null health data means no rule row is selected.
			var healthHridData = healthControl.GetHealthData();
			if (healthHridData == null)
			{ MetroMessage.Info(this, Shared.Properties.Resources.NoRuleSelected); return; }

			string fixSql = healthControl.GetFixSQL();
			string serverName = healthHridData.Server;

			List<SqlServerInfo> allServers = ServerExplorer.GetAllServers();

			// Item1 holds a message that is shown at the end when it is not empty. Item2 decides
			// whether a new health check run is offered for the server.
			Tuple<string, bool> executionResult = FixSQLController.Instance.PerformFixSql(allServers, serverName, fixSql);

			// This empty model is replaced with the stored health checks only when the user
			// answers Yes.
			var model = new HealthCheckViewModel();

			if (executionResult.Item2)
			{
				DialogResult result = MetroMessage.Question(this, string.Format(Properties.Resources.HealthCheckOnSelectedServer, serverName), MessageBoxButtons.YesNo);
				if (result == DialogResult.Yes)
				{
					model = XController.Repository.GetHealthChecks(healthHridData.ServerId);
					RunHealthCheckRules(model);
				}
			}
			Telemetry.Instance.FeatureClick(Shared.Properties.TelemetryStrings.HealthTab, Shared.Properties.TelemetryStrings.FixSQL);
			if (executionResult.Item1 != string.Empty)
			{
				MetroMessage.Info(this, executionResult.Item1);
			}
		}

		/// <summary>
		/// Opens the health check form with all folder-grouped servers, pre-checks the server whose
		/// Id matches the model's ServerId, and refreshes the explorer once the form closes.
		/// </summary>
		private async void RunHealthCheckRules(HealthCheckViewModel serversRules)
		{
			var servers = ServerExplorer.GetAllServerWithFolders();
			var checkedServer = ServerExplorer.GetAllServers().Where(x => x.Id == serversRules.ServerId).ToList();
			var healthCheckForm = new NewHealthCheckFormSchedule(servers, checkedServer, serversRules);
			healthCheckForm.SetupQuickActionDisplay();
			if (healthCheckForm.ShowDialog() == DialogResult.OK)
			{
				// The explorer selection changes only when the form returns OK. Telemetry and the
				// explorer refresh run either way.
				healthControl.ChangeSelectionOnServerExplorer();
			}

			Telemetry.Instance.FeatureClick(Shared.Properties.TelemetryStrings.HealthTab, Shared.Properties.TelemetryStrings.RunRules);

			await ServerExplorer.RefreshObjects();
		}

		private void bbiGenerateDocumentation_ItemClick(object sender, ItemClickEventArgs e)
		{
		}

        #endregion
    }
}
