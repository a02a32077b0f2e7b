/*
 * Startup logic for the main ribbon form. When the form is shown, most of the UI is hidden while
 * the repository settings and database are verified. The agent Windows service is then checked,
 * started if needed and version-matched, and the health handlers start before the UI is revealed.
 * After that the license is checked, which can force the user to remove servers over the allowed
 * count, and license validity is pushed to the agent. Ribbon groups are then enabled or hidden and
 * the object tree is loaded. Health handlers swap status-bar icons and super tips on the UI
 * thread, while theme changes remap those icons between two parallel image sets.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Data;
using System.Data.Entity;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.ServiceModel.PeerResolvers;
using DevExpress.Data.Helpers;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraReports.Native.ImportWizard;
using SelsaRen.Activation;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Extensions;
using SelsaRen.Defrag.Shared.Data.Logging;
using SelsaRen.Defrag.Shared.Properties;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Defrag.Shared.Data.Exceptions;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Exceptions;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Helpers;
using SelsaRen.Defrag.UI.ViewModels;
using Resources = SelsaRen.Defrag.UI.Properties.Resources;

namespace SelsaRen.Defrag.UI
{
	public partial class MainForm :  DevExpress.XtraBars.Ribbon.RibbonForm
	{
		/// <summary>
		/// Applies the stored skin and then remaps status-bar image indices between two parallel
		/// icon sets. The Blue skin uses the lower set (for example, agent 13 becomes 8), and every
		/// other skin uses the higher set (8 becomes 13). Only an index matching one of the listed
		/// values changes, so agent indices 0, 1 and 2 and repository index 3 are left alone.
		/// </summary>
		private void SetupStartTheme()
		{
			var currentTheme = defaultLookAndFeel2.LookAndFeel;
			currentTheme.UseWindowsXPTheme = false;
			currentTheme.Style = LookAndFeelStyle.Skin;
			// An empty or null stored skin falls back to the Dark skin name.
			currentTheme.SkinName = string.IsNullOrEmpty(m_settings.Skin) ? "Visual Studio 2013 Dark" : m_settings.Skin;

			if (currentTheme.SkinName.Equals("Visual Studio 2013 Blue"))
			{
				// These checks run one after another on the value that may already have been
				// updated. No target index equals a later source index, so each item changes at
				// most once per call.
				if (btnAgentStatus.ImageIndex == 13)
				{
					btnAgentStatus.ImageIndex = 8;
				}
				if (btnAgentStatus.ImageIndex == 12)
				{
					btnAgentStatus.ImageIndex = 7;
				}
				if (btnAgentStatus.ImageIndex == 14)
				{
					btnAgentStatus.ImageIndex = 9;
				}
				if (btnRepositoryStatus.ImageIndex == 11)
				{
					btnRepositoryStatus.ImageIndex = 6;
				}
				if (btnRepositoryStatus.ImageIndex == 10)
				{
					btnRepositoryStatus.ImageIndex = 5;
				}
				if (barServerCount.ImageIndex == 18)
				{
					barServerCount.ImageIndex = 17;
				}
				if (barDatabaseCount.ImageIndex == 16)
				{
					barDatabaseCount.ImageIndex = 15;
				}
			}
			else
			{
				if (btnAgentStatus.ImageIndex == 8)
				{
					btnAgentStatus.ImageIndex = 13;
				}
				if (btnAgentStatus.ImageIndex == 7)
				{
					btnAgentStatus.ImageIndex = 12;
				}
				if (btnAgentStatus.ImageIndex == 9)
				{
					btnAgentStatus.ImageIndex = 14;
				}
				if (btnRepositoryStatus.ImageIndex == 6)
				{
					btnRepositoryStatus.ImageIndex = 11;
				}
				if (btnRepositoryStatus.ImageIndex == 5)
				{
					btnRepositoryStatus.ImageIndex = 10;
				}
				if (barServerCount.ImageIndex == 17)
				{
					barServerCount.ImageIndex = 18;
				}
				if (barDatabaseCount.ImageIndex == 15)
				{
					barDatabaseCount.ImageIndex = 16;
				}
			}
		}

		/// <summary>
		/// Resets the page-count spin editor. With ShowPages on, both its minimum and its value
		/// become PagesAbove; otherwise both become 0. For example, with PagesAbove 1000 and
		/// ShowPages off, the editor shows 0 with minimum 0, yet numberOfPages is still 1000.
		/// </summary>
		private void ClearFragmentationSelection()
		{
			if (m_settings.ShowPages)
			{
				this.repositoryItemSpinEdit1.MinValue = (decimal)this.m_settings.PagesAbove;
				this.spedPageNumbers.EditValue = this.m_settings.PagesAbove;
			}
			else
			{
				this.repositoryItemSpinEdit1.MinValue = 0;
				this.spedPageNumbers.EditValue = 0;
			}
			this.repositoryItemSpinEdit1.MaxValue = int.MaxValue;
			this.numberOfPages = this.m_settings.PagesAbove;
		}


		/// <summary>
		/// Re-applies theme, icons and page selection whenever settings change. The view is
		/// reloaded only when the fragmentation view is the active one. Because this is async void,
		/// an exception from the refresh is not returned to the event raiser.
		/// </summary>
		private async void SettingsOnChanged(object sender, EventArgs eventArgs)
		{
			SetupStartTheme();
			Theming.ApplyThemes(m_settings);
			ClearFragmentationSelection();
			if (m_selectedView is FragmentationView)
			{
				await RefreshViewAsync(ScanDensityType);
			}
		}
		/// <summary>
		/// Evaluation state counts as valid and lifts the server limit to int.MaxValue; otherwise
		/// the limit is NumberOfLicenses. For example, Evaluation with an invalid code gives
		/// IsValid true, IsTrial true and ServersAllowed int.MaxValue.
		/// </summary>
		private LicenseInfo GetLicense()
		{
			var activation = ActivationManager.Instance((string) null);
			bool licenseIsValid = activation.ActivationCodeIsValid || activation.State == ActivationState.Evaluation;
			bool isTrial = activation.State == ActivationState.Evaluation;
			int serversAllowed = isTrial ? int.MaxValue : activation.NumberOfLicenses;
			return new LicenseInfo
			{
				IsValid = licenseIsValid,
				IsTrial = isTrial,
				ServersAllowed = serversAllowed
			};
		}

		/// <summary>
		/// Marshals the tooltip update onto the UI thread with the blocking Invoke when needed.
		/// Every exception, from the setup or from Invoke itself, is swallowed, so a failed tooltip
		/// update never reaches the caller.
		/// </summary>
		private void SetupSuperTip(BarStaticItem item, string title, string contents)
		{
			Action setup = () =>
			{
				try
				{
					// Reuses the item's existing SuperTip object; Setup overwrites its title and
					// contents.
					var toolTip = item.SuperTip;
					SuperToolTipSetupArgs toolTipSetupArgs = new SuperToolTipSetupArgs();
					toolTipSetupArgs.Title.Text = title;
					toolTipSetupArgs.Contents.Text = contents;
					toolTip.Setup(toolTipSetupArgs);
				}
				catch
				{

				}
			};
			if (InvokeRequired)
			{
				try
				{
					Invoke(setup);
				}
				catch
				{

				}
			}
			else
			{
				setup();
			}
		}

		/// <summary>
		/// Picks the blackWhite index for "Office 2013" and the Dark skin, and the colorful index
		/// for "Office 2016 Colorful". Any other skin name leaves ImageIndex unchanged.
		/// </summary>
		private void SwithcStatusBarIcons(string s, int blackWhite, int colorful, BarStaticItem ctrl)
		{
			if (s == "Office 2013" || s == "Visual Studio 2013 Dark")
			{
				ctrl.ImageIndex = blackWhite;
			}
			else if (s == "Office 2016 Colorful")
			{
				ctrl.ImageIndex = colorful;
			}
		}

		/// <summary>
		/// Index 5 is the lower-set disconnected image; the next SetupStartTheme call under a
		/// non-Blue skin maps it to 10.
		/// </summary>
		private void OnRepositoryExceptionHandlerOnDisconnected(object sender, CrdExceptionEventArgs args)
		{
			objectTreeView1.crdState = false;
			btnRepositoryStatus.ImageIndex = 5;
			SetupSuperTip(btnRepositoryStatus, Resources.RepositoryHealthStateToolTipTitle, Resources.RepositoryHealthStateToolTipTextDisconnected);
		}

		/// <summary>
		/// Index 3 is not in SetupStartTheme's remapping lists, so the connected image stays the
		/// same under every skin.
		/// </summary>
		private void OnRepositoryExceptionHandlerOnConnected(object sender, EventArgs args)
		{
			objectTreeView1.crdState = true;
			btnRepositoryStatus.ImageIndex = 3; 
			SetupSuperTip(btnRepositoryStatus, Resources.RepositoryHealthStateToolTipTitle, Resources.RepositoryHealthStateToolTipTextConnected);
		}

		/// <summary>
		/// Agent indices 2, 0 and 1 (disconnected, connected, repository error) are outside
		/// SetupStartTheme's remapping lists.
		/// </summary>
		private void OnAgentHealthHandlerOnDisconnected(object sender, EventArgs args)
		{
			btnAgentStatus.ImageIndex = 2;
			SetupSuperTip(btnAgentStatus, Resources.AgentHealthStateToolTipTitle, Resources.AgentHealthStateToolTipTextDisconnected);
		}

		private void OnAgentHealthHandlerOnConnected(object sender, EventArgs args)
		{
			btnAgentStatus.ImageIndex = 0;
			SetupSuperTip(btnAgentStatus, Resources.AgentHealthStateToolTipTitle, Resources.AgentHealthStateToolTipTextConnected);
		}

		private void OnAgentHealthHandlerOnRepositoryError(object sender, EventArgs args)
		{
			btnAgentStatus.ImageIndex = 1;
			SetupSuperTip(btnAgentStatus, Resources.AgentHealthStateToolTipTitle, Resources.AgentHealthStateToolTipTextRepositoryError);
		}
		
		/// <summary>
		/// Triggered when new agent event is recieved
		/// </summary>
		private void AgentHealthHandlerOnNewLogEntry(object sender, AgentLogEntryEventArgs eventArgs)
		{
			// The tip is built before switching threads. The entry's Level is cast to int and used
			// as an index into logLevelImageCollection, so every level value needs an image at
			// that position.
			var args = new ToolTipControllerShowEventArgs();
			var superToolTip = new SuperToolTip();
			superToolTip.Setup(new SuperToolTipSetupArgs()
			{
				Title =
				{
					Text = Resources.NewAgentEvent,
					Image = logLevelImageCollection.Images[(int)eventArgs.Entry.Level]
				},
				Contents =
				{
					Text = eventArgs.Entry.Message
				}
			});
			args.SuperTip = superToolTip;
			args.ToolTipType = ToolTipType.SuperTip;

			Action showTooltip = () =>
			{
				// While the form is visible, the hint is anchored at the agent status button's
				// first link. When minimized, it is placed at the bottom-right of the primary
				// screen's working area, offset by the size in args.ObjectBounds.
				Point p = new Point(0, 0);
				if (WindowState != FormWindowState.Minimized)
				{
					p = btnAgentStatus.Links[0].ScreenBounds.Location;
				}
				else
				{
					var workingArea = Screen.PrimaryScreen.WorkingArea;
					var hintBounds = args.ObjectBounds;
					p = new Point(workingArea.Right - hintBounds.Width, workingArea.Bottom - hintBounds.Height);
				}
				// Hides any hint already shown, so a new log entry replaces the previous one.
				m_toolTipController.HideHint();
				m_toolTipController.ShowHint(args, p);
			};
			// Unlike SetupSuperTip, this Invoke is not wrapped, so a failure here reaches whoever
			// raised the event.
			if (InvokeRequired)
			{
				Invoke(showTooltip);
			}
			else
			{
				showTooltip();
			}
		}

		/// <summary>
		/// Checks run in order: connection string, agent endpoint, database existence, schema
		/// validity, then up-to-date state. The outdated case throws OutdatedRepositoryException,
		/// which Start's general catch logs and absorbs rather than passing on.
		/// </summary>
		private void VerifyAppConfiguration()
		{
			// First checks that all properties required to start app are in place
			if (string.IsNullOrEmpty(m_repositoryConnection.ConnectionString))
				throw new ApplicationInitializationException();
			if (string.IsNullOrEmpty(m_repositoryConnection.AgentEndpointAddress))
				throw new ApplicationInitializationException();

			// Verifies crd
			using (var dataContext = (DataContext)m_dataContextFactory.Create())
			{
				if (!dataContext.Database.Exists())
				{
					Logger.Error(Resources.CRDDoesntExist);
					throw new ApplicationInitializationException(Resources.CentralRepositoryDatabaseIsNotFound);
				}
				if (!dataContext.IsValid())
				{
					Logger.Error(Resources.CRDIsInvalid);
					throw new ApplicationInitializationException(Resources.CRDIsInvalid);
				}
				if (!dataContext.IsUpToDate())
				{
					Logger.Info("CRD is outdated");
					throw new OutdatedRepositoryException();
				}
			}
		}

		/// <summary>
		/// Load event handler
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			// Only defers to the base class; all startup work happens in OnShown.
			base.OnLoad(e);
		}

		/// <summary>
		/// ServerState becomes true only after every step succeeds. The fixed two-second delay runs
		/// on every path that does not rethrow, before the result is read.
		/// </summary>
		private async Task<bool> Start()
		{
			// Any other exception from verification, the agent check or the health handlers is
			// logged and swallowed here, so the caller only sees ServerState; an
			// ApplicationInitializationException other than an outdated repository is passed on to
			// the catch in OnShown.
			try
			{
				VerifyAppConfiguration();
				// Must be assigned before CheckAgent, which creates a management service from this
				// factory.
				m_managementServiceFactory = Program.Services.ManagementServiceFactory.Create();
				// CheckAgent returns true when the agent is unusable, so true here aborts startup
				// through the general catch below.
				if (CheckAgent())
				{
					throw new Exception("Agent service is not installed");
				}
				Program.Services.AgentHealthHandler.Start();
				Program.Services.RepositoryExceptionHandler.Start();
				ServerState = true;
				
			}
			catch (ApplicationInitializationException ex) when (!(ex is OutdatedRepositoryException))
			{
				throw;
			}
			catch (Exception ex)
			{
				// After logging, ServerState is forced false for two recognised cases: a message
				// about unrecognised credentials, or a TargetInvocationException whose inner
				// exception's inner exception is EndpointNotFoundException. Any other exception
				// leaves ServerState as it was.
				Logger.Exception(ex);

				//Forcing agent reinstall
				if (ex.Message.Contains("The credentials supplied to the package were not recognized."))
					ServerState = false;

				//Not installed Agent
				if (ex is TargetInvocationException && ex.InnerException != null &&
				    ex.InnerException.InnerException != null && ex.InnerException.InnerException is EndpointNotFoundException)
					ServerState = false;
				
			}
			await Task.Delay(2000);
			return ServerState;
		}

		/// <summary>
		/// Starts the service and waits up to 30 seconds for Running; WaitForStatus throws a
		/// timeout exception if that state isn't reached.
		/// </summary>
		private void TryStartAgent()
		{
			var serviceController = new ServiceController("SelsaRenDefragAgent");
			if (serviceController != null)
			{
				serviceController.Start();
				serviceController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
			}
			else
			{
				throw new Exception("SelsaRen Defrag agent service is not installed");
			}
		}

		/// <summary>
		/// Returns false only when the service is installed, its configuration steps succeed, and
		/// its reported version equals m_programVersion. A missing service, any exception, or any
		/// version difference returns true.
		/// </summary>
		private bool CheckAgent()
		{
			if (ServiceHelper.IsServiceInstalled("SelsaRenDefragAgent"))
			{
				var serviceController = new ServiceController("SelsaRenDefragAgent");
				try
				{
					// A stopped or paused agent is started before it is queried.
					if (serviceController.Status != ServiceControllerStatus.Running)
					{
						TryStartAgent();
					}
					int agentVersion = 0;
					using (var configurationService = Program.Services.ConfigurationServiceFactory.Create())
					{
						// .Result blocks synchronously until the asynchronous configuration check
						// completes.
						if ((configurationService.CheckConfigurationAsync().Result) == AgentConfigurationError.ConnectionStringNotSet)
						{
							// Supplies the app's own repository connection string when the agent
							// reports none.
							configurationService.SetRepositoryConnectionString(m_repositoryConnection.ConnectionString);
						}

						// A faulted communication channel is answered by restarting the agent's
						// management service.
						if (configurationService.GetCommunicationState() == CommunicationState.Faulted)
						{
							configurationService.RestartManagementService();
						}
					}
					using (var managementService = m_managementServiceFactory.Create())
					{
						agentVersion = managementService.ReturnAgnetVersion();
					}

					// The comparison is exact, so an older or a newer agent both count as failure.
					if(agentVersion != m_programVersion)
						return true;
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
					return true;
				}

			}
			else
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Async void override that hides the icon, switches to the start layout, and pumps
		/// messages so the hidden state paints before the slow startup. If Start returns false the
		/// start layout remains, leaving only the central repository button.
		/// </summary>
		protected override async void OnShown(EventArgs e)
		{
			base.OnShown(e);
			ShowIcon = false;
			SetUIStart();
			Application.DoEvents();

			try
			{
				if (await Start())
				{
					SetUIReady();
				}
				else
				{
					ServerState = false;
				}
			}
			catch (ApplicationInitializationException ex)
			{
				// A configuration or database failure is logged, the progress indicator is hidden,
				// and a status message is shown instead of the ready UI.
				Logger.Error(ex.Message);
				ServerState = false;
				HideProgress();
				ShowStatus("Failed to connect to the central repository database");
			}

			// Subscribed after startup whatever the outcome, so object tooltips are wired even
			// when startup failed.
			objectTreeView1.ObjectViewTooltipController.GetActiveObjectInfo += objectTreeView1.ToolTipControllerOnGetActiveObjectInfo;
			try
			{
				// Sends the small and large Defrag icon handles to the main window with flags 0
				// and 1. Any failure is ignored.
				var hWnd = Process.GetCurrentProcess().MainWindowHandle;
				SendMessage(hWnd, 0x0080, 0, Icons.Defrag.Small().GetHicon());
				SendMessage(hWnd, 0x0080, 1, Icons.Defrag.Large().GetHicon());
				Application.DoEvents();
			}
			catch { }
		}

		/// <summary>
		/// Hides every ribbon page, status item and the tree, keeping only the Central Repository
		/// button, and clears the status text.
		/// </summary>
		private void SetUIStart()
		{
			btnAgentStatus.SetVisibility(false);
			btnRepositoryStatus.SetVisibility(false);
			biReady.SetVisibility(false);
			barDatabaseCount.SetVisibility(false);
			barServerCount.SetVisibility(false);
			rpFragmentation.Visible = false;
			rbPolices.Visible = false;
			rbActivities.Visible = false;
			rbAlerts.Visible = false;
			rpReports.Visible = false;
			btnEmailConfiguration.SetVisibility(false);
			btnOptions.SetVisibility(false);
			btnCentralRepository.SetVisibility(true);
			rpHome.Visible = false;
			objectTreeView1.Visible = false;
			ShowStatus("");
		}

		/// <summary>
		/// Reverses SetUIStart, then awaits the license check before the status-bar counts. The
		/// resources tab is generated only while the ribbon has fewer than 8 pages. As async void,
		/// its exceptions are not returned to OnShown.
		/// </summary>
		private async void SetUIReady()
		{
			ShowStatus("Ready");
			btnAgentStatus.SetVisibility(true);
			btnRepositoryStatus.SetVisibility(true);
			biReady.SetVisibility(true);
			barDatabaseCount.SetVisibility(true);
			barServerCount.SetVisibility(true);
			rpFragmentation.Visible = true;
			rbPolices.Visible = true;
			rbActivities.Visible = true;
			rbAlerts.Visible = true;
			rpReports.Visible = true;
			if (ribbon.Pages.Count < 8)
			{
				m_resourcesTab.GenerateResourcesTab(false);
			}


			btnEmailConfiguration.SetVisibility(true);
			btnOptions.SetVisibility(true);
				

			rpHome.Visible = true; 
			objectTreeView1.Visible = true;
			ribbon.SelectedPage = rpFragmentation;
			Application.DoEvents();
			
			await CheckLicenseAsync(ScanDensityType);
			await checkStatusbarItems();
		}

		/// <summary>
		/// Counts servers and databases through one data context. Only DataException is caught and
		/// logged, leaving the previous captions in place; any other exception propagates.
		/// </summary>
		private async Task checkStatusbarItems()
		{
			try
			{
				using (var db = m_dataContextFactory.Create())
				{
					int serverCount = await db.Servers.CountAsync();
					int databaseCount = await db.Databases.CountAsync();
					barServerCount.Caption = $"Instances: {serverCount}";
					barDatabaseCount.Caption = $"Databases: {databaseCount}";
				}
			}
			catch (DataException e)
			{
				Logger.Exception(e);
			}
		}
		/// <summary>
		/// License check
		/// </summary>
		/// <param name="scanDensity"></param>
		/// <returns></returns>
		private async Task CheckLicenseAsync(ScanDensity scanDensity)
		{

			// When the stored server count exceeds the licensed count, the user must choose
			// servers to remove. For example, 5 servers with 3 licenses opens the dialog;
			// cancelling exits the application. An Evaluation limit of int.MaxValue never triggers
			// it.
			ShowProgress("Checking license infomation...");

			LicenseInfo license = GetLicense();
			try
			{
				using (var db = m_dataContextFactory.Create())
				{
					string[] serverNames = await db.Servers.Select(s => s.Name).ToArrayAsync();
					if (serverNames.Length > license.ServersAllowed)
					{
						using (var serverListForm = new ServerListManagementForm())
						{
							serverListForm.Servers = serverNames;
							serverListForm.ServersAllowed = license.ServersAllowed;
							if (serverListForm.ShowDialog(this) == DialogResult.OK)
							{
								var serversToRemove = serverListForm.ServersToRemove.ToList();
								// The chosen names are resolved to Ids, each is removed by Id, and
								// all removals are committed in one SaveChangesAsync.
								int[] servers = await db.Servers.Where(s => serversToRemove.Contains(s.Name)).Select(s => s.Id).ToArrayAsync();

								foreach (var server in servers)
								{
									db.Servers.RemoveById(server);
								}

								try
								{
									await db.SaveChangesAsync();
								}
								catch (DataException e)
								{
									Logger.Exception(e);
									MetroMessage.Warning(this, e.Message.RemoveLastDot(), MessageBoxButtons.OK);
									// Application.Exit does not stop this method; execution
									// continues through the steps below.
									Application.Exit();
								}
							}
							else
							{
								Application.Exit();
							}
						}
					}
				}
			}
			catch (DataException e)
			{
				// A DataException while reading or removing servers is only logged; the license
				// push and UI update still run.
				Logger.Exception(e);
			}


			try
			{
				// Pushes license validity to the agent; a failure is logged and does not stop the
				// UI update.
				using (var managementService = Program.Services.ConfigurationServiceFactory.Create())
				{
					managementService.UpdateLicenseInfo(license.IsValid);
				}
			}
			catch (Exception exception)
			{
				Logger.Exception(exception);
			}

			// Every group on every page except the one titled "Resources" follows license
			// validity, as does the object tree.
			foreach (DevExpress.XtraBars.Ribbon.RibbonPage page in ribbon.Pages)
			{
				if (page.Text != "Resources")
				{
					foreach (DevExpress.XtraBars.Ribbon.RibbonPageGroup group in page.Groups)
					{
						group.Enabled = license.IsValid;
					}
				}
			}
			objectTreeView1.Enabled = license.IsValid;
			
			if (!license.IsValid)
			{

				SetInvalidLicense();
				
				if (!license.IsTrial)
				{
					lblTrialExpired.Visibility = BarItemVisibility.Always;
					lblLicenseExpired.Visibility = BarItemVisibility.Never;
				}
				else
				{
					lblLicenseExpired.Visibility = BarItemVisibility.Always;
					lblTrialExpired.Visibility = BarItemVisibility.Never;
				}

				btnRepositoryStatus.Visibility = BarItemVisibility.Never;
				btnAgentStatus.Visibility = BarItemVisibility.Never;
			}
			else
			{
				// For a valid license, the tree is loaded, the fragmentation page is opened if no
				// view is selected yet, and the indices of the focused SQL object are loaded into
				// the fragmentation view.
				ShowProgress("Downloading data...");
				lblLicenseExpired.Visibility = BarItemVisibility.Never;
				lblTrialExpired.Visibility = BarItemVisibility.Never;
				btnRepositoryStatus.Visibility = BarItemVisibility.Always;
				btnAgentStatus.Visibility = BarItemVisibility.Always;

				await objectTreeView1.InitializeAsync();

				if (m_selectedView == null)
				{
					await ClickNavigationBarItemAsync(rpFragmentation);
				}

				// A null focused node, or a tag that is not a SqlObjectInfo, skips the index load.
				var objectViewType = objectTreeView1.FocusedNode?.Tag as SqlObjectInfo;
				if (objectViewType != null)
				{
					var fragmentationView = m_selectedView as FragmentationView;
					if (fragmentationView != null)
					{
						var viewModels = await GetIndicesForSelectedObject(objectViewType);
						await fragmentationView.FragmentationControl.UpdateDatasourceAsync(viewModels, CancellationToken.None);
						HideProgress();
					}
				}
			}
		}

		/// <summary>
		/// Collapses the split container to Panel2, hides the counts and the ready label, and hides
		/// every ribbon page except "Resources".
		/// </summary>
		private void SetInvalidLicense()
		{
			HideProgress();
			splitContainerControl1.PanelVisibility =  DevExpress.XtraEditors.SplitPanelVisibility.Panel2;
			barServerCount.Visibility = BarItemVisibility.Never;
			barDatabaseCount.Visibility = BarItemVisibility.Never;
			biReady.Visibility = BarItemVisibility.Never;

			foreach (DevExpress.XtraBars.Ribbon.RibbonPage page in ribbon.Pages)
			{
				if (page.Text != "Resources")
				{
					page.Visible = false;
				}
			}
		}

		#region AddServerClick

		/// <summary>
		/// Add server button click event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private async void btnAddServer_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Telemetry records the feature on entry. The exit at the end carries the added
			// server's name, or an empty string when none was added.
			var addServerFeature = Telemetry.Instance.FeatureEnter(TelemetryStrings.CategoryHome, TelemetryStrings.FeatureServerAdd);
			string serverName = string.Empty;
			using (ConnectionDialog connectionDialog = new ConnectionDialog())
			{
				// GetLicense runs on the thread pool before the dialog is considered.
				var license = await Task.Run(() => GetLicense());
				try
				{
					using (var db = (IDataContext)m_dataContextFactory.Create())
					{
						int count = await db.Servers.CountAsync();
						// Trial licenses skip the count limit. Otherwise the count must be below
						// ServersAllowed: with 3 licenses and 3 servers, the warning is shown.
						if (license.IsTrial || count < license.ServersAllowed)
						{
							// Cancelling returns here, before the status-bar refresh and the
							// telemetry exit at the end.
							if (connectionDialog.ShowDialog(this) != DialogResult.OK)
								return;


							var server = new SelsaRen.Defrag.Shared.Data.Server
							{
								Name = connectionDialog.ServerName,
								ConnectionString = connectionDialog.ConnectionString,
								ExecutionTimeout = connectionDialog.ExecutionTimeout,
								RememberPassword = connectionDialog.RememberPassword
							};

							// The server is saved before it is added to the tree. A duplicate key
							// raises InsertDuplicateKeyRowException and shows the
							// already-connected warning.
							db.Servers.Add(server);
							await db.SaveChangesAsync();
							objectTreeView1.AddServer(server, ScanDensityType);
							serverName = server.Name;
						}
						else
						{
							MetroMessage.Warning(this, Resources.AllAicensesAreAlreadyInUse.RemoveLastDot(), MessageBoxButtons.OK);
						}
					}
				}
				catch (InsertDuplicateKeyRowException)
				{
					MetroMessage.Warning(this, Resources.ServerAsAlreadyConnected.RemoveLastDot(), MessageBoxButtons.OK);
				}
				catch (Exception exception)
				{
					// Other failures are wrapped to give a user-facing message, while the original
					// exception is what gets logged.
					var wrappedException = exception.WrapFrameworkException();
					Logger.Exception(exception);
					MetroMessage.Warning(this, wrappedException.Message.RemoveLastDot(), MessageBoxButtons.OK);
				}
			}

			// Refreshes the instance and database counts after the dialog closes, whether or not a
			// server was added.
			await checkStatusbarItems();
			Telemetry.Instance.FeatureExit(addServerFeature,Utils.TelemetryAdditionalData("ServerName", serverName));
		}

		#endregion
	}
}
