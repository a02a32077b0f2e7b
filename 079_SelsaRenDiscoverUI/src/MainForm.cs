/*
 * Runs the main ribbon window of the discovery tool, which switches between three views:
 * registered servers, scheduled tasks and statistics. Scan, Add and the schedule grid's own
 * request all end in AddServers. AddServers checks each chosen instance's SQL Server version,
 * connects to it (asking for credentials if needed) and merges the accepted ones into the servers
 * grid. SaveServerList then writes that grid list to the ServerList singleton. Page changes go
 * through ChangePage, which brings one docked control to the front and refreshes it, and
 * UpdateStatusLine then rewrites the status bar counts for the page and reports them to telemetry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.Db;
using SelsaRen.Common.Discovery;
using SelsaRen.Common.Discovery.Enums;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Discover.UI.Forms;
using SelsaRen.Discover.UI.Classes;
using SelsaRen.Discover.UI.Enums;
using SelsaRen.Discover.UI.Extensions;
using SelsaRen.Discover.UI.Forms;
using SelsaRen.Discover.UI.Helpers;
using SelsaRen.Discover.UI.Properties;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraSplashScreen;
using DialogResult = System.Windows.Forms.DialogResult;

namespace SelsaRen.Discover.UI
{
	public partial class MainForm : RibbonForm
	{
		#region Fields

		/// <summary>
		/// Shared settings singleton. SetupStartupTheme reads the skin from it and MainForm_Shown
		/// reads and saves the XML-update flag.
		/// </summary>
		private readonly Settings m_settings;
		/// <summary>
		/// Adds a resources page to the ribbon. ChangePage and UpdateStatusLine treat that page the
		/// same way as the Home page.
		/// </summary>
		private ResourcesTab m_resourcesTab;

		/// <summary>
		/// Versions are compared as major version times ten, so 90 means major version 9. A server
		/// reporting "8.0" gives 80 and is rejected as too old, while "14.0.1000" gives 140 and
		/// passes.
		/// </summary>
		private const int MIN_SUPPORTED_SQL_SERVER_VERSION = 90;

		private string productLevel = "";
		private string versionName = "";
		private const string VERSIONS_LINK = "https://www.vendor.example/supported-software.aspx";

		/// <summary>
		/// Win32 SendMessage. MainForm_Shown uses it to set the window's small icon directly
		/// through the process's main window handle.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
		private static extern IntPtr SendMessage(IntPtr hWnd, uint msg, int wParam, IntPtr lParam);

		#endregion
		/// <summary>
		/// The order matters. InitializeComponent must run first so the ribbon and grids exist
		/// before the resources tab, the icons and the context menus are attached to them.
		/// m_settings must be assigned before SetupStartupTheme, which reads the skin from it.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();

			m_resourcesTab = new ResourcesTab(ribbon, this, HelpTopics.KnowledgeBase, HelpTopics.ProductPage);
			m_resourcesTab.GenerateResourcesTab();
			m_resourcesTab.AboutClicked += AboutClicked;
			m_resourcesTab.SendLogsClicked += SendLogsClicked;
			SetIcons();
			m_settings = Settings.Instance;
			SetupStartupTheme();
			MapServerExplorerContextMenu();
			MapScheduleContextMenu();

			// Lets the schedule grid ask for instances to be registered. The request goes through
			// the same AddConnection and AddServers path as the ribbon's Add button.
			schedulerGrid1.AddServersSchedule += SchedulerGrid1_AddServersSchedule;
		}

		/// <summary>
		/// Wraps each ServiceInstance from the schedule grid in a ServerInstance and shows the
		/// AddConnection picker. Only an OK result registers the picked instances.
		/// </summary>
		private void SchedulerGrid1_AddServersSchedule(object sender, List<ServiceInstance> e)
		{
			var ai = new AddConnection(e.Select(i => new ServerInstance(i)).ToList());
			ai.InitGrid();
			if (ai.ShowDialog() == DialogResult.OK)
			{
				AddServers(ai);
			}
		}

		/// <summary>
		/// Shows the activation About dialog for the ActivationManager singleton.
		/// </summary>
		private void AboutClicked()
		{
			ActivationManager am = ActivationManager.Instance(null);
			ActivationUI.ShowAbout(this, am, -1);
		}

		#region Methods

		/// <summary>
		/// Indicates is SQL Server supported
		/// </summary>
		/// <param name="instance">ServerInstance</param>
		/// <param name="version">Version of SQL Server</param>
		private Boolean IsSupported(ServerInstance instance, Int32 version)
		{
			// An instance with an empty or null Version is reported as unsupported at once,
			// without opening a connection.
			if (!string.IsNullOrEmpty(instance.Version))
			{
				using (var conn = new System.Data.SqlClient.SqlConnection(Helpers.ConnectionHelper.GetSqlConnectionString(instance)))
				{
					try
					{
						// If Open or any query throws, the exception is only logged. The check
						// below then uses the version value the caller passed in, because the
						// overwrite on the next lines never ran.
						conn.Open();
						// ServerVersion is a dotted string such as "15.00.2000". The major part,
						// 15, becomes 150 for the comparison against the minimum.
						Version SQLVersion = new Version(conn.ServerVersion);
						version = (SQLVersion.Major) * 10;

						System.Data.SqlClient.SqlCommand command;
						command = conn.CreateCommand();
						command.CommandType = System.Data.CommandType.Text;
						command.CommandText = "SELECT SERVERPROPERTY ('productlevel')";
						// The versionName and productLevel fields keep the text from the last server
						// checked. AddServers reads them afterwards to build the
						// unsupported-server message.
						productLevel = command.ExecuteScalar().ToString();

						command.CommandText = "SELECT @@VERSION v";
						var ver = command.ExecuteScalar().ToString();
						// Keeps the @@VERSION text before the first '(' and trims it, so
						// "Microsoft SQL Server 2019 (RTM) ..." becomes "Microsoft SQL Server
						// 2019". If there is no '(', Substring throws and the catch below logs it,
						// leaving VName and ProductEdition unchanged.
						versionName = ver.Substring(0, ver.IndexOf('(')).Trim();
						instance.VName = versionName;

						command.CommandText = "SELECT SERVERPROPERTY('Edition')";
						instance.ProductEdition = command.ExecuteScalar().ToString();
					}
					catch (Exception exception)
					{
						Logger.Exception(exception);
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
		/// Registers the instances picked in an AddConnection dialog, with a wait form shown. Each
		/// SQL Server instance is sorted into one of four outcomes: too old, failed to connect,
		/// unsupported, or accepted. Non-SQL instances are accepted without a version check.
		/// Collected messages are shown after the wait form closes, then the list is saved and
		/// refreshed. The method runs synchronously up to the await on RefreshServers, so callers
		/// that update the status line right after calling it already see the added rows.
		/// </summary>
		private async void AddServers(AddConnection addConnection)
		{
			var listToAdd = addConnection.InstanceToAdd;
			bool support = false;
			bool tooOld = false;
			var oldVersionCount = 0;
			var builder = new StringBuilder();
			// The lambda returns false for every item, so Any walks the whole list and clears
			// Checker on each instance.
			listToAdd.Any(i => i.Checker = false);

			// Accepted instances are appended to the grid's own Servers list and rebound later.
			// Removals and saves elsewhere in the form work on that same list.
			var registered = serversGrid1.Servers;
			var unsupported = new List<string>();
			var failed = new List<string>();

			#region "First loop"

			try
			{
				// Failures to show or close the wait form are swallowed on purpose, so they never
				// stop the add. ConectWithSql closes and reopens the same wait form around its
				// credential dialog.
				splashScreenManager1.ShowWaitForm();
			}
			catch (Exception) { }

			foreach (ServerInstance instance in listToAdd)
			{
				support = true;
				tooOld = false;
				ServerInstance newInstance = instance;
				var version = 0;

				if (newInstance.Type == InstanceType.SqlServer)
				{
					try
					{
						// Takes the leading number of the reported version and multiplies by ten.
						// A missing, null or non-numeric Version throws, is caught, and falls to
						// 0, so it counts as too old.
						version = (Convert.ToInt32(newInstance.Version.Split('.').First()) * 10);
					}
					catch (Exception)
					{
						version = 0;
					}
				}

				// A too-old SQL Server is listed once in the old-version message as "name -
				// version". It is never connected to, and it is never added to the failed list.
				if (version < MIN_SUPPORTED_SQL_SERVER_VERSION && newInstance.Type == InstanceType.SqlServer)
				{
					support = false;
					tooOld = true;
					builder.AppendLine(instance.ServerName + " - " + instance.Version);
					oldVersionCount++;
				}
				else
				{
					// Before any connection attempt, IsSupported may query the server with the
					// stored credentials. Non-SQL types are always treated as supported.
					support = newInstance.Type == InstanceType.SqlServer ? IsSupported(newInstance, version) : true;
				}

				try
				{
					// AutoLogin instances try a direct connection first. The others go straight to
					// ConectWithSql, which may prompt for SQL credentials. A
					// ServerInstanceException from TryConnect falls back to ConectWithSql, which
					// receives the exception and uses it to set the status.
					if (instance.AutoLogin && instance.Type == InstanceType.SqlServer && !tooOld)
					{
						newInstance = ConnectionHelper.TryConnect(instance);
					}
					else if (!instance.AutoLogin && instance.Type == InstanceType.SqlServer && !tooOld)
					{
						newInstance = ConectWithSql(instance);
					}
				}
				catch (ServerInstanceException ex)
				{
					if (instance.Type == InstanceType.SqlServer)
					{
						newInstance = ConectWithSql(instance, ex);
					}
				}
				finally
				{
					// The finally block runs whichever branch connected. A SQL Server is kept only
					// when CanConnect is true, while non-SQL instances are always kept.
					if (newInstance.CanConnect || (newInstance.Type != InstanceType.SqlServer))
					{
						if (!tooOld)
						{
							if (newInstance.Type == InstanceType.SqlServer)
							{
								// Support is checked again after connecting, because the
								// credentials entered in the dialog may now let the version
								// queries succeed.
								support = newInstance.Type == InstanceType.SqlServer ? IsSupported(newInstance, version) : true;
							}
							if (!support && !tooOld)
							{
								// Uses versionName and productLevel from the latest IsSupported
								// call. Identical texts are collected only once, for example
								// "Microsoft SQL Server 2005 - SP4".
								var supportText = versionName + " - " + productLevel;
								if (!unsupported.Contains(supportText))
								{
									unsupported.Add(supportText);
								}
							}
							// Skips an instance whose ServiceInstance equals one already
							// registered, so picking an existing server again never creates a
							// duplicate row.
							if (!registered.Any(i => i.ServiceInstance.Equals(newInstance.ServiceInstance)) && support)
							{
								registered.Add(newInstance);
							}
						}
					}
					else
					{
						// Records each unreachable, not-too-old SQL Server name once for the
						// connection-failure message.
						if (newInstance.Type == InstanceType.SqlServer && !tooOld && !failed.Contains(newInstance.ServerName))
						{
							failed.Add(newInstance.ServerName);
						}
					}

					// Rebinds the grid after every instance, so rows appear one by one while the
					// wait form is up.
					serversGrid1.SetDatasource(registered);
				}
			}
			try
			{
				splashScreenManager1.CloseWaitForm();
			}
			catch (Exception) { }
			#endregion
			#region "Second loop"
			if (oldVersionCount > 0)
			{
				MetroMessage.Info(this, String.Format(Properties.Resources.OldVerion, builder, VERSIONS_LINK));
			}
			if (failed.Count > 0)
			{
				var fail = "";
				foreach (var instance in failed)
				{
					fail += instance + ",\n";
				}
				// Drops the trailing ",\n" and frames the list with blank lines. For example,
				// failed {A, B} builds "A,\nB,\n", which becomes "\n\nA,\nB\n\n".
				fail = "\n\n" + fail.Substring(0, fail.Length - 2) + "\n\n";
				MetroMessage.Info(this, String.Format(Resources.FailedConnection, fail));
			}
			if (unsupported.Count > 0)
			{
				var instances = "";

				foreach (var productInstance in unsupported)
				{
					instances = instances + productInstance + ", ";
				}

				// Removes the trailing ", " after the last entry. For example, "X - SP1, Y - RTM,
				// " becomes "X - SP1, Y - RTM".
				instances = instances.Substring(0, instances.Length - 2);

				var message = new UnsupportedSqlServerException(instances).ConstructProductMessage();
				MetroMessage.Info(this, message);
			}
			#endregion
			SaveServerList();

			// Persists first, so the refresh and any later page change read the updated
			// ServerList. AskForCredential from the dialog is passed on to the refresh.
			await serversGrid1.RefreshServers(addConnection.AskForCredential);

			UpdateStatusLine(home);
		}

		/// <summary>
		/// Metod for changing Login from trusted to SQL server login.
		/// </summary>
		/// <param name="instance">Server instance.</param>
		/// <param name="ex">ServiceInstance exception.</param>
		/// <returns>Returns new ServerInstance</returns>
		private ServerInstance ConectWithSql(ServerInstance instance, ServerInstanceException ex = null)
		{
			// With AskForCredential set, the wait form is closed so the modal edit dialog is
			// visible. OK marks the instance Online. Cancel marks it LoginError, and for a SQL
			// Server also clears CanConnect, which makes AddServers count it as failed.
			if (instance.AskForCredential)
			{
				instance.CanConnect = true;
				try
				{
					splashScreenManager1.CloseWaitForm();
				}
				catch (Exception) { }
				if (new EditSqlServerConnectionForm(instance).ShowDialog(this) == DialogResult.OK)
				{
					instance.Status = ServerStatus.Online;
					instance.CanConnect = true;
				}
				else
				{
					instance.Status = ServerStatus.LoginError;
					if (instance.Type == InstanceType.SqlServer)
					{
						instance.CanConnect = false;
					}
					else
					{
						instance.CanConnect = true;
					}
				}
				try
				{
					splashScreenManager1.ShowWaitForm();
				}
				catch (Exception) { }
			}
			else
			{
				// Without a credential prompt, the exception is logged and mapped to a status by
				// ServerInstanceHelper. CanConnect is left as it was.
				Logger.Exception(ex);
				instance.Status = ServerInstanceHelper.GetServerStatus(ex);
			}

			return instance;
		}
		/// <summary>
		/// Copies the grid's server list into the ServerList singleton, or stores null when the
		/// grid has none. It then clears every Checker flag so no row stays checked, saves, and
		/// redraws the grid. It is also called when the form closes.
		/// </summary>
		private void SaveServerList()
		{
			var servers = serversGrid1.Servers;
			if (servers != null)
			{
				ServerList.Instance.RegisteredInstances = new List<ServerInstance>(servers);
			}
			else
			{
				ServerList.Instance.RegisteredInstances = null;
			}

			ServerList.Instance.RegisteredInstances?.ForEach(i => { i.Checker = false; });
			ServerList.Instance.Save();
			if (serversGrid1 != null)
			{
				serversGrid1.UpdateGrid();
			}
		}
		/// <summary>
		/// Rebuilds the status bar for the given page. Home and the resources page show per-type
		/// counts of registered servers. Statistics shows the statistics control's server count,
		/// and Schedules shows the number of schedules. The last two clear the SSRS, SSIS, SSAS and
		/// Unknown items. Each branch also sends its counts to telemetry under its own category.
		/// </summary>
		public void UpdateStatusLine(RibbonPage page)
		{
			var telemetryParams = new Dictionary<string, string>();
			int instances = 0;
			int ssrs = 0;
			int ssis = 0;
			int ssas = 0;
			int Unknown = 0;
			string onlyInstances = "";
			string onlySSRS = "";
			string onlySSIS = "";
			string onlySSAS = "";
			string onlyUnknown = "";

			if (page == home || page == m_resourcesTab.ResourcePage)
			{
				onlyInstances = "SQL Server: ";
				// Counts by InstanceType over the grid list. For example, two SQL Servers and one
				// SSRS give "SQL Server: 2" and "SSRS: 1".
				instances = serversGrid1.Servers.Where(x => x.Type == InstanceType.SqlServer).Count();
				statusInstances.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.Status_606.Status();

				onlySSRS = "SSRS: ";
				ssrs = serversGrid1.Servers.Where(x => x.Type == InstanceType.SSRS).Count();
				barStaticSSRS.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.Instance_SQL_Mask_1_652.Status();

				onlySSIS = "SSIS: ";
				ssis = serversGrid1.Servers.Where(x => x.Type == InstanceType.SSIS).Count(); ;
				barStaticSSIS.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.Instance_Master_Data_Services_EDS_1_649.Status();

				onlySSAS = "SSAS: ";
				ssas = serversGrid1.Servers.Where(x => x.Type == InstanceType.SSAS).Count();
				barStaticSSAS.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.Instance_Backup_Analyzer_FWD_1_646.Status();

				onlyUnknown = "Unknown: ";
				Unknown = serversGrid1.Servers.Where(x => x.Type == InstanceType.Undefined).Count(); ;

				barStaticSSRS.Caption = onlySSRS + ssrs.ToString();
				barStaticSSIS.Caption = onlySSIS + ssis.ToString();
				barStaticSSAS.Caption = onlySSAS + ssas.ToString();
				barStaticUnknown.Caption = onlyUnknown + Unknown.ToString();

				// Telemetry gets the SQL Server, SSRS, SSIS and SSAS counts. The Unknown count
				// appears only in the status bar.
				telemetryParams.Add(TelemetryStrings.NumOfServers, instances.ToString());
				telemetryParams.Add(TelemetryStrings.NumSSRS, ssrs.ToString());
				telemetryParams.Add(TelemetryStrings.NumSSIS, ssis.ToString());
				telemetryParams.Add(TelemetryStrings.NumSSAS, ssas.ToString());

				Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryHome, TelemetryStrings.StatusBarInfo, telemetryParams);
			}
			else if (page == statistics)
			{
				instances = statisticsControl.Servers;
				onlyInstances = "SQL Servers: ";
				statusInstances.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.Status_606.Status();
				changeIconsStatusBar();
				telemetryParams.Add(TelemetryStrings.NumOfServers, instances.ToString());

				Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryStatistics, TelemetryStrings.StatusBarInfo, telemetryParams);
			}
			else if (page == schedules)
			{
				instances = schedulerGrid1.Schedulers.Count;
				onlyInstances = "Schedules: ";
				statusInstances.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.Scheduler.Ribbon();
				changeIconsStatusBar();
				telemetryParams.Add(TelemetryStrings.NumOfSchedules, instances.ToString());

				Telemetry.Instance.FeatureClick(TelemetryStrings.CategorySchedules, TelemetryStrings.StatusBarInfo, telemetryParams);
			}
			// Written for every page. For a page that none of the branches handles, the prefix
			// stays empty and the caption is just "0".
			statusInstances.Caption = onlyInstances + instances;
		}
		/// <summary>
		/// Clear captions and icons on statusbar
		/// </summary>
		private void changeIconsStatusBar()
		{
			barStaticSSRS.Caption = "";
			barStaticSSIS.Caption = "";
			barStaticSSAS.Caption = "";
			barStaticUnknown.Caption = "";
			barStaticSSRS.ImageOptions.Image = null;
			barStaticSSIS.ImageOptions.Image = null;
			barStaticSSAS.ImageOptions.Image = null;
		}
		#endregion

		#region Ribbon events

		private void btnAddServer_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Without a prior discovery scan, the user can run one now. Declining returns before
			// the status line update.
			if (!DiscoveryController.Instance.IsScanned)
			{
				if (MetroMessage.Question(this, Resources.NotScannedDoYouWantToScan, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					Scan();
				}
				else
				{
					return;
				}
			}
			else
			{
				// Offers the servers found by the last scan, each wrapped in a new ServerInstance,
				// in the AddConnection picker.
				var addConnection = new AddConnection(DiscoveryController.Instance.FoundServers.Select(i => new ServerInstance(i)).ToList());
				addConnection.InitGrid();
				if (addConnection.ShowDialog() == DialogResult.OK)
				{
					AddServers(addConnection);
				}
			}
			UpdateStatusLine(home);
		}

		private async void btnEditServer_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Editing needs exactly one checked row. Both zero and more than one show a message
			// and stop.
			if (serversGrid1.Checked.Count() > 1)
			{
				MetroMessage.Info(this, Resources.MultipleRowsSelected);
				return;
			}
			if (serversGrid1.Checked.Count() < 1)
			{
				MetroMessage.Info(this, Resources.NotSelectedRow);
				return;
			}
			var addconn = new EditSqlServerConnectionForm(serversGrid1.Checked[0]);
			if (addconn.ShowDialog() == DialogResult.OK)
			{
				// The edit form changes the checked instance in place, so saving the list and
				// refreshing are enough to persist the new settings.
				SaveServerList();

				await serversGrid1.RefreshServers();
				UpdateStatusLine(home);
			}
		}

		private void btnExportReportCSV_ItemClick(object sender, ItemClickEventArgs e)
		{ ReportExportStatisticsTo(Enums.ExportFormat.Csv); }

		private void btnExportReportHTML_ItemClick(object sender, ItemClickEventArgs e)
		{ ReportExportStatisticsTo(Enums.ExportFormat.Html); }

		private void btnExportReportIMG_ItemClick(object sender, ItemClickEventArgs e)
		{ ReportExportStatisticsTo(Enums.ExportFormat.Image); }

		private void btnExportReportPDF_ItemClick(object sender, ItemClickEventArgs e)
		{ ReportExportStatisticsTo(Enums.ExportFormat.Pdf); }

		private void btnExportReportXML_ItemClick(object sender, ItemClickEventArgs e)
		{ ReportExportStatisticsTo(Enums.ExportFormat.Xls); }

		/// <summary>
		/// Servers are refreshed after the options dialog closes with OK, so new options take
		/// effect on the grid.
		/// </summary>
		private async void btnOptionsApp_ItemClick(object sender, ItemClickEventArgs e)
		{
			var options = new OptionsForm();
			if (options.ShowDialog() == DialogResult.OK)
			{
				await serversGrid1.RefreshServers();
			}
		}

		private async void btnRefreshServers_ItemClick(object sender, ItemClickEventArgs e)
		{ await serversGrid1.RefreshServers(); }

		private void btnRemoveServer_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Removes the checked instances from the grid's list after a Yes answer, then rebinds,
			// fits the columns, saves and recounts. With nothing checked, a message is shown and
			// nothing changes.
			var instances = serversGrid1.Checked;

			if (instances.Count() > 0)
			{
				if (MetroMessage.Question(this, Resources.RemoveServers, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					var registered = serversGrid1.Servers;
					foreach (var i in instances)
					{
						registered.Remove(i);
					}
					serversGrid1.SetDatasource(registered);
					serversGrid1.GridView.BestFitColumns();
					SaveServerList();
					UpdateStatusLine(home);
				}
			}
			else
			{
				MetroMessage.Info(this, Resources.NotSelectedRows);
			}
		}

		private void btnScan_ItemClick(object sender, ItemClickEventArgs e)
		{ Scan(); }

		#endregion

		#region Form Events

		/// <summary>
		/// Brings one docked control to the front and refreshes it. Leaving for Home or Schedules
		/// stops the statistics timer. Application.DoEvents lets the newly fronted control paint
		/// before the awaited refresh.
		/// </summary>
		private async Task ChangePage(RibbonPage page, RibbonPage currentPage = null)
		{
			if (page == home || page == m_resourcesTab.ResourcePage)
			{
				statisticsControl.StopTimerWork();
				serversGrid1.BringToFront();
				serversGrid1.InitGrid();
				UpdateStatusLine(page);
				Application.DoEvents();

				// Servers are refreshed only when arriving from a page other than Home or the
				// resources page. Because currentPage is null on the first call from
				// MainForm_Shown, startup always refreshes.
				if (currentPage != home && currentPage != m_resourcesTab.ResourcePage)
				{
					await serversGrid1.RefreshServers();
				}
			}
			else if (page == schedules)
			{
				statisticsControl.StopTimerWork();
				schedulerGrid1.BringToFront();
				schedulerGrid1.InitGrid();
				UpdateStatusLine(page);
				Application.DoEvents();
				await schedulerGrid1.RefreshScheduler();
			}
			else if (page == statistics)
			{
				statisticsControl.BringToFront();
				statisticsControl.InitServers();
				// The chart is drawn only when at least one SQL Server is registered. The server
				// list is refreshed first so the chart uses current statuses; otherwise the chart
				// is cleared.
				if (ServerList.Instance.RegisteredInstances.Any(x => x.Type == InstanceType.SqlServer))
				{
					await serversGrid1.RefreshServers();
					await statisticsControl.RefreshChart();
				}
				else
				{
					await statisticsControl.ClearChart();
				}
				UpdateStatusLine(page);
			}
		}

		/// <summary>
		/// Pings a fixed public host. Any exception, such as ping being blocked, is treated as no
		/// connection.
		/// </summary>
		private bool CheckForInternetConnection()
		{
			try
			{
				return new Ping().Send("8.8.8.8").Status == IPStatus.Success;
			}
			catch
			{
				return false;
			}
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{ SaveServerList(); }

		private async void MainForm_Shown(object sender, EventArgs e)
		{
			ShowIcon = false;
			// Hides the form's own icon and sets the window's small icon through WM_SETICON
			// instead.
			SendMessage(Process.GetCurrentProcess().MainWindowHandle, IconHandler.WmSeticon, IconHandler.IconSmall, Resources.Discover_White.Handle);
			if (m_settings.CheckXmlFileUpdateAtStartup)
			{
				// The return value of the XML version check is saved as the flag, so it decides
				// whether the check runs again at the next startup.
				m_settings.CheckXmlFileUpdateAtStartup = UpdateXmlFile.CheckXmlVersion(true);
				m_settings.Save();
			}
			// No current page is passed, so ChangePage treats this as arriving from elsewhere and
			// refreshes the server grid.
			await ChangePage(home);
		}

		/// <summary>
		/// Setups context menu for servers grid control
		/// </summary>
		private void MapServerExplorerContextMenu()
		{
			// Links each context menu item of the servers grid to its ribbon button, so the menu
			// and the ribbon run the same handlers.
			PopupMenuMapper.MapContextMenu(serversGrid1.PopupMenu, new Dictionary<BarItem, BarItem>
			{
				{ serversGrid1.BtnScan, btnScan },
				{ serversGrid1.BtnAddServers, btnAddServer },
				{ serversGrid1.BtnEditServers, btnEditServer },
				{ serversGrid1.BtnRemoveServers, btnRemoveServer },
				{ serversGrid1.BtnRefreshServers, btnRefreshServers },
			});
		}

		/// <summary>
		/// Setups context menu for scheduled task control
		/// </summary>
		private void MapScheduleContextMenu()
		{
			// Links each context menu item of the schedule grid to its ribbon counterpart, in the
			// same way as the server menu.
			PopupMenuMapper.MapContextMenu(schedulerGrid1.PopupMenuSchedule, new Dictionary<BarItem, BarItem>
			{
				{ schedulerGrid1.BtnNewSchedule, btnNewSchedule },
				{ schedulerGrid1.BtnRunSchedule, btnRunSchedule },
				{ schedulerGrid1.BtnEditSchedule, btnEditSchedule },
				{ schedulerGrid1.BtnDetailsSchedule, btnDetailsSchedule },
				{ schedulerGrid1.BtnDeleteSchedule, btnDeleteSchedule },
				{ schedulerGrid1.BtnEnableSchedule, btnEnableSchedule },
				{ schedulerGrid1.BtnDisableSchedule, btnDisableSchedule },
				{ schedulerGrid1.BtnRefreshSchedule, btnRefreshSchedule }
			});
		}

		/// <summary>
		/// Exports the statistics report in the chosen format. It refuses when no SQL Server is
		/// registered. Telemetry is sent only after the export call returns.
		/// </summary>
		private void ReportExportStatisticsTo(Enums.ExportFormat exportFormat)
		{
			var telemetryParams = new Dictionary<string, string>();
			if (!ServerList.Instance.RegisteredInstances.Any(x => x.Type == InstanceType.SqlServer))
			{
				MetroMessage.Info(this, Resources.MainForm_NoRegisteredInstanceForExport);
				return;
			}
			try
			{
				switch (exportFormat)
				{
					case ExportFormat.Pdf:
						statisticsControl.ExportToPdf();
						telemetryParams.Add(TelemetryStrings.ActivitiesExportType, ExportFormat.Pdf.ToString());
						break;
					case ExportFormat.Image:
						statisticsControl.ExportToImg();
						telemetryParams.Add(TelemetryStrings.ActivitiesExportType, ExportFormat.Image.ToString());
						break;
					case ExportFormat.Html:
						statisticsControl.ExportToHtml();
						telemetryParams.Add(TelemetryStrings.ActivitiesExportType, ExportFormat.Html.ToString());
						break;
					case ExportFormat.Csv:
						statisticsControl.ExportToCsv();
						telemetryParams.Add(TelemetryStrings.ActivitiesExportType, ExportFormat.Csv.ToString());
						break;
					case ExportFormat.Xls:
						statisticsControl.ExportToXls();
						telemetryParams.Add(TelemetryStrings.ActivitiesExportType, ExportFormat.Xls.ToString());
						break;
					// Any enum value without a case throws here. The catch below turns it into a
					// warning like any other export failure.
					default: throw new ArgumentOutOfRangeException(nameof(exportFormat), exportFormat, null);
				}

				Telemetry.Instance.FeatureClick(TelemetryStrings.CategoryStatistics, TelemetryStrings.ActivitiesExport, telemetryParams);
			}
			catch (Exception ex)
			{
				// The user sees the message, and then the exception is logged.
				MetroMessage.Warning(this, ex.Message.RemoveLastDot(), MessageBoxButtons.OK);
				Logger.Exception(ex);
			}
		}

		/// <summary>
		/// Runs while the page is still changing, so SelectedPage still holds the page being left
		/// and e.Page holds the target. ChangePage needs both to decide whether to refresh.
		/// </summary>
		private async void Ribbon_SelectedPageChangingAsync(object sender, RibbonPageChangingEventArgs e)
		{
			var currentPage = ((RibbonControl)sender).SelectedPage;
			await ChangePage(e.Page, currentPage);
		}

		private void Scan()
		{
			// Runs the scan wizard with its notification and schedule tabs hidden. Instances it
			// finds go through the AddConnection picker into AddServers.
			var scan = new ScanWizard();
			scan.HideNotificationTab();
			scan.HideScheduleTab();
			scan.SetScanOptionsTab();
			if (scan.ShowDialog() == DialogResult.OK)
			{
				var addConnection = new AddConnection(scan.FoundInstances.Select(i => new ServerInstance(i)).ToList());
				addConnection.InitGrid();
				if (addConnection.ShowDialog() == DialogResult.OK)
				{
					AddServers(addConnection);
				}
			}
		}

		/// <summary>
		/// Opens the send-logs form only when the ping succeeds. Errors from the form are shown as
		/// a warning.
		/// </summary>
		private void SendLogsClicked()
		{
			if (CheckForInternetConnection())
			{
				try
				{
					SendLogsForm.ShowSendLogsForm(this);
				}
				catch (Exception ex)
				{
					MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
				}
			}
			else
			{
				MetroMessage.Info(this, Resources.NoInternet);
			}
		}

		private void SetIcons()
		{
			statusInstances.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.Status_606.Status();
			btnScan.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.scan.Ribbon();
			btnAddServer.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.service_explorer.Ribbon();
			btnEditServer.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.edit_sqlserver_connection.Ribbon();
			btnRemoveServer.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.remove_ssis_package.Ribbon();
			btnRefreshServers.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.refresh.Ribbon();
			btnNewSchedule.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.new_scheduler.Ribbon();
			btnRunSchedule.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.run.Ribbon();
			btnEditSchedule.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.edit_new_scheduler.Ribbon();
			btnDeleteSchedule.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.delete.Ribbon();
			btnDetailsSchedule.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.details.Ribbon();
			btnEnableSchedule.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.enable.Ribbon();
			btnDisableSchedule.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.disable.Ribbon();
			btnRefreshSchedule.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.refresh_scheduler.Ribbon();
			// Statistics refresh reuses the same refresh_scheduler image as the schedules Refresh
			// button.
			btnRefreshStatistics.ImageOptions.Image =global::SelsaRen.Common.UI.Icons.refresh_scheduler.Ribbon();
			btnExportStatistics.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.local_scheduler.Ribbon();
			btnExportReportCSV.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.export_csv.Ribbon();
			btnExportReportHTML.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.export_html.Ribbon();
			btnExportReportIMG.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.export_img.Ribbon();
			btnExportReportPDF.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.Ribbon_Export_to_PDF.Ribbon();
			btnExportReportXML.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.Ribbon_Export_to_XLS.Ribbon();
			btnOptionsApp.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.settings.Ribbon();
			btnEmail.ImageOptions.Image = global::SelsaRen.Common.UI.Icons.mail_settings.Ribbon();
		}

		private void SetupStartupTheme()
		{
			var luk = defaultLookAndFeel1.LookAndFeel;
			luk.UseWindowsXPTheme = false;
			luk.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
			// An empty saved skin defaults to "Visual Studio 2013 Dark", which replaces the skin
			// set in the designer. Only that dark skin gets the white icon; every other skin gets
			// the dark one.
			luk.SkinName = String.IsNullOrEmpty(m_settings.Skin) ? "Visual Studio 2013 Dark" : m_settings.Skin;
			if (luk.SkinName == "Visual Studio 2013 Dark")
			{ Icon = global::SelsaRen.Discover.UI.Properties.Resources.Discover_White; }
			else { Icon = global::SelsaRen.Discover.UI.Properties.Resources.Discover_Dark; }
		}
		#endregion

		/// <summary>
		/// Stops each checked task. Every task has its own try, so one failure shows a warning and
		/// the loop goes on. The disabled message is shown after the loop even if some tasks
		/// failed.
		/// </summary>
		private void btnDisableSchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			var tasks = schedulerGrid1.Checked;
			if (tasks.Count() > 0)
			{
				foreach (var item in tasks)
				{
					try
					{
						TaskSchedulerClass taskScheduler = new TaskSchedulerClass();
						taskScheduler.StopScheduler(item.ID);
						schedulerGrid1.RefreshScheduler();
					}
					catch (Exception ex)
					{
						MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
					}
				}
				MetroMessage.Info(this, SelsaRen.Discover.UI.Properties.Resources.ScheduledDisabled);
			}
			else
			{
				MetroMessage.Info(this, SelsaRen.Discover.UI.Properties.Resources.NotSelectedRows);
			}
		}

		/// <summary>
		/// Starts each checked task, with the same per-task error handling and closing message as
		/// the disable handler.
		/// </summary>
		private void btnEnableSchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			var tasks = schedulerGrid1.Checked;
			if (tasks.Count() > 0)
			{
				foreach (var item in tasks)
				{
					try
					{
						TaskSchedulerClass taskScheduler = new TaskSchedulerClass();
						taskScheduler.StartScheduler(item.ID);
						schedulerGrid1.RefreshScheduler();
					}
					catch (Exception ex)
					{
						MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
					}
				}
				MetroMessage.Info(this, SelsaRen.Discover.UI.Properties.Resources.SchedulesEnabed);
			}
			else
			{
				MetroMessage.Info(this, SelsaRen.Discover.UI.Properties.Resources.NotSelectedRows);
			}
		}

		private void btnDeleteSchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			var tasks = schedulerGrid1.Checked;
			if (tasks.Count() > 0)
			{
				if (MetroMessage.Question(this, Resources.RemoveSchedules, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// A single try covers the whole loop, so the first failure stops the deletions
					// that follow. Each task is removed from the task scheduler before it is
					// removed from SchedulerList.
					try
					{
						foreach (var item in tasks)
						{
							TaskSchedulerClass taskScheduler = new TaskSchedulerClass();
							taskScheduler.DeleteScheduler(item.ID);
							SchedulerList.Instance.Delete(item);
						}
						schedulerGrid1.RefreshScheduler();
					}
					catch (Exception ex)
					{
						MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
					}
					MetroMessage.Info(this, SelsaRen.Discover.UI.Properties.Resources.SchedulesDeleted);
					UpdateStatusLine(schedules);
				}
			}
			else
			{
				MetroMessage.Info(this, SelsaRen.Discover.UI.Properties.Resources.NotSelectedRow);
			}
		}

		private async void btnRunSchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Telemetry is recorded on every click, before the selection is checked.
			Telemetry.Instance.FeatureClick(TelemetryStrings.CategorySchedules, TelemetryStrings.ScheduleRun);
			var tasks = schedulerGrid1.Checked;
			if (tasks.Count() > 0)
			{
				if (tasks.Count() > 1)
				{
					MetroMessage.Info(this, SelsaRen.Discover.UI.Properties.Resources.MultipleRowsSelected);
				}
				else
				{
					try
					{
						var task = tasks[0];

						// Status is compared as plain text. A disabled task is refused with a
						// message.
						if (task.Status == "Disabled")
						{
							MetroMessage.Info(this, "Task is disabled\n\nYou must first enable the task before you can run it");
							return;
						}

						// Shows "Running" in the grid at once, before awaiting the run. The
						// refresh afterwards replaces it with the real status.
						task.Status = "Running";

						schedulerGrid1.UpdateGrid();

						TaskSchedulerClass taskScheduler = new TaskSchedulerClass();
						await taskScheduler.RunScheduler(task.ID);
						await schedulerGrid1.RefreshScheduler();
					}
					catch (Exception ex)
					{
						MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
					}

				}
			}
			else
			{
				MetroMessage.Info(this, SelsaRen.Discover.UI.Properties.Resources.NotSelectedRow);
			}
		}

		/// <summary>
		/// Refreshes the schedules after a new schedule is saved. The status line is recounted
		/// whatever the dialog returned.
		/// </summary>
		private void BtnNewSchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			var addSchedule = new Forms.AddSchedule();
			if (addSchedule.ShowDialog() == DialogResult.OK)
			{
				schedulerGrid1.RefreshScheduler();
			}
			UpdateStatusLine(schedules);
		}

		private void btnEditSchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (schedulerGrid1.Checked.Count() > 1)
			{
				MetroMessage.Info(this, SelsaRen.Discover.UI.Properties.Resources.MultipleRowsSelected);
				return;
			}
			if (schedulerGrid1.Checked.Count() < 1)
			{
				MetroMessage.Info(this, SelsaRen.Discover.UI.Properties.Resources.NotSelectedRow);
				return;
			}
			// Opens the same AddSchedule form as New, but loaded with the one checked schedule.
			var addSchedule = new Forms.AddSchedule(schedulerGrid1.Checked[0]);
			if (addSchedule.ShowDialog() == DialogResult.OK)
			{
				schedulerGrid1.RefreshScheduler();
			}
		}

		private void btnEmail_ItemClick(object sender, ItemClickEventArgs e)
		{
			var settingsForm = new EmailConfigurationForm();
			settingsForm.ShowDialog();
		}

		private void btnRefreshStatistics_ItemClick(object sender, ItemClickEventArgs e)
		{
			statisticsControl.RefreshChart();
		}

		private void btnRefreshSchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			schedulerGrid1.RefreshScheduler();
		}
		/// <summary>
		/// Needs exactly one checked schedule. No dialog opens when CreateDetails returns null for
		/// it.
		/// </summary>
		private void btnDetailsSchedule_ItemClick(object sender, ItemClickEventArgs e)
		{
			var tasks = schedulerGrid1.Checked;
			if (tasks.Length > 1)
			{
				MetroMessage.Info(this, SelsaRen.Discover.UI.Properties.Resources.MultipleRowsSelected);
				return;
			}
			if (tasks.Length == 0)
			{
				MetroMessage.Info(this, SelsaRen.Discover.UI.Properties.Resources.NotSelectedRow);
				return;
			}
			var task = schedulerGrid1.Checked[0];
			CreateDetails createDetails = new CreateDetails();
			var details = createDetails.Create(task);
			if (details != null)
			{
				ScheduleDetails scheduleDetails = new ScheduleDetails(details);
				scheduleDetails.ShowDialog();
			}
		}

		/// <summary>
		/// Win32 values used with SendMessage. 128 is WM_SETICON, and 0 and 1 select the small and
		/// big icon.
		/// </summary>
		private struct IconHandler
		{
			internal const int IconBig = 1;
			internal const int IconSmall = 0;
			internal const uint WmSeticon = 128u;
		}
	}
}
