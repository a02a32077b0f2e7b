/*
 * Handles the main window's lifecycle and several ribbon actions for the index tool. On load it
 * restores window geometry and filter checkboxes from m_settings, loads the object tree, then
 * counts repository rows for a telemetry event. On close it writes those settings back, and it can
 * cancel the close while a job is running. The online rebuild and duplicate deletion handlers
 * first require at least one stored server through CheckServers and offer to start the agent. They
 * then call XController and refresh the tree or view. Duplicate deletion writes a SQL script
 * through AddScriptHeader and GetIndexDeletionScript and deletes only after that script is
 * executed in ScriptShower.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.Db;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Properties;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Defrag.UI.Clients;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Exceptions;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Properties;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraTreeList.Nodes;
using Server = SelsaRen.Defrag.Shared.Data.Server;
using DevExpress.Data.Extensions;
using Font = System.Drawing.Font;
using Image = System.Drawing.Image;

namespace SelsaRen.Defrag.UI
{
	public partial class MainForm : RibbonForm
	{
		/// <summary>
		/// The server count is read before the About dialog opens. Any failure from the count or
		/// the dialog is wrapped and shown as a warning, so no exception leaves this async void
		/// method.
		/// </summary>
		private async void AboutClicked()
		{
			try
			{
				int numberOfServers;

				using (var db = m_dataContextFactory.Create())
				{
					numberOfServers = await db.Servers.CountAsync();
				}

				var activation = ActivationManager.Instance();
				ActivationUI.ShowAbout(this, activation, numberOfServers);
			}
			catch (Exception exception)
			{
				var wrappedException = exception.WrapFrameworkException();
				MetroMessage.Warning(this, wrappedException.Message.RemoveLastDot(), MessageBoxButtons.OK);
			}
		}

		private async void ActivateClicked()
		{
			// The license is rechecked with the current ScanDensityType only when the activation
			// dialog returns true.
			if (ActivationUI.ShowActivation(this, ActivationManager.Instance(), false))
			{
				await CheckLicenseAsync(this.ScanDensityType);
			}
		}

		private void lblTrialExpired_ItemClick(object sender, ItemClickEventArgs e)
		{
			ActivateClicked();
		}

		private void lblLicenseExpired_ItemClick(object sender, ItemClickEventArgs e)
		{
			ActivateClicked();
		}

		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// These six checkbox states are read back by MainForm_Load, which restores them on the
			// next start.
			m_settings.LowChecked = chkLowFrag.Checked;
			m_settings.MedChecked = chkMedFrag.Checked;
			m_settings.HighChecked = chkHighFrag.Checked;

			m_settings.LowTreeChecked = chkServerLow.Checked;
			m_settings.MedTreeChecked = chkServerMedium.Checked;
			m_settings.HighTreeChecked = chkServerHigh.Checked;

			var screen = Screen.FromControl(this);
			// ScreenId is the index of the form's current screen in Screen.AllScreens. If no
			// screen matches, FindIndex gives -1, and MainForm_Load then centres the window.
			m_settings.ScreenId = Screen.AllScreens.FindIndex(s => Equals(s, screen));

			// Bounds are saved only in Normal state, so closing while maximized keeps the last
			// normal size and position. Closing while minimized leaves WindowState at its previous
			// saved value.
			if (WindowState == FormWindowState.Normal)
			{
				m_settings.StartPositionX = Location.X;
				m_settings.StartPositionY = Location.Y;
				m_settings.Width = Width;
				m_settings.Height = Height;
				m_settings.WindowState = WindowState;
			}
			else if (WindowState == FormWindowState.Maximized)
			{
				m_settings.WindowState = WindowState;
			}

			// A failed save is reported, but closing still continues.
			try
			{
				m_settings.Save(false);
			}
			catch (Exception exception)
			{
				MetroMessage.Warning(this, exception.Message.RemoveLastDot(), MessageBoxButtons.OK);
			}

			try
			{
				// While a job runs, this close is always cancelled. On Yes, WaitWindowForm is
				// shown, and Close is called again only if it returns OK. That second Close
				// re-enters this handler and saves the settings again.
				if (XController.Instance.JobAlreadyRunning)
				{
					if (MetroMessage.Question(this, Resources.CloseWhileActivityRunning, MessageBoxButtons.YesNo) == DialogResult.Yes)
					{
						e.Cancel = true;
						WaitWindowForm waitForm = new WaitWindowForm();
						if (waitForm.ShowDialog() == DialogResult.OK)
						{
							Close();
						}
					}
					else
					{
						e.Cancel = true;
					}
				}
			}
			catch (Exception) {}
		}
		
		private async void MainForm_Load(object sender, EventArgs e)
		{
			// The telemetry feature opened here is closed at the end of the method with the
			// repository counts.
			var featureGuid = Telemetry.Instance.FeatureEnter(TelemetryStrings.CategoryHome, TelemetryStrings.ApplicationLoaded);
			// Manual start position makes the Location assignments below take effect. The else
			// branch switches to CenterScreen instead.
			this.StartPosition = FormStartPosition.Manual;
			// Missing values become 0. A WindowState of 0 is FormWindowState.Normal.
			this.Width = m_settings.Width ?? 0;
			this.Height = m_settings.Height ?? 0;
			this.WindowState = m_settings.WindowState ?? 0;

			// The saved screen is used only if its index still exists, e.g. ScreenId 1 needs at
			// least two screens. A ScreenId of -1 (the screen was not found on close) fails this
			// check and the window is centred instead.
			if (m_settings.Width != null && m_settings.Height != null && m_settings.ScreenId >= 0 && Screen.AllScreens.Length >= m_settings.ScreenId + 1)
			{
				var screen = Screen.AllScreens[m_settings.ScreenId];
				// The saved point is kept only if it is non-negative and below Bounds plus the
				// working-area size. For example, a screen at X=1920 with a working width of 1920
				// accepts X up to 3839.
				if (m_settings.StartPositionX > -1 && m_settings.StartPositionY > -1 &&
					screen.Bounds.X + screen.WorkingArea.Width > m_settings.StartPositionX &&
					screen.Bounds.Y + screen.WorkingArea.Height > m_settings.StartPositionY)
				{
					this.Location = new Point(m_settings.StartPositionX, m_settings.StartPositionY);
				}
				else
				{
					// Otherwise the window is centred on the saved screen. For bounds 1920x1080 at
					// X=1920 and an 800x600 window, the location is (1920+560, 240).
					this.Location = new Point(screen.Bounds.X + (screen.Bounds.Width - this.Width) / 2, screen.Bounds.Y + (screen.Bounds.Height - this.Height) / 2);
				}
			}
			else
			{
				this.StartPosition = FormStartPosition.CenterScreen;
			}

			// The tree checkboxes are restored before ChangeThreshold and LoadTreeView so that the
			// first tree load uses the saved filter.
			chkServerHigh.Checked = m_settings.HighTreeChecked;
			chkServerMedium.Checked = m_settings.MedTreeChecked;
			chkServerLow.Checked = m_settings.LowTreeChecked;

			this.objectTreeView1.ChangeThreshold(chkServerHigh.Checked, chkServerMedium.Checked, chkServerLow.Checked, m_settings.HighFragmentationStart, m_settings.MediumFragmentationStart);
			objectTreeView1.LoadTreeView();

			chkHighFrag.Checked = m_settings.HighChecked;
			chkMedFrag.Checked = m_settings.MedChecked;
			chkLowFrag.Checked = m_settings.LowChecked;

			int numberOfServers;
			int numberOfDatabases;
			long numberOfIndexes;
			long numberOfHighFragmentedIndexes;
			int numberOfPolicies;

			// The counts are awaited one after another on a single context, because an Entity
			// Framework context does not allow overlapping async operations.
			using (var db = m_dataContextFactory.Create())
			{
				numberOfServers = await db.Servers.CountAsync();
				numberOfDatabases = await db.Databases.CountAsync();
				numberOfIndexes = await db.Indices.CountAsync();
				// This count uses a fixed threshold of 30, not m_settings.HighFragmentationStart.
				numberOfHighFragmentedIndexes = await db.Indices.Where(x => x.Fragmentation >= 30).CountAsync();
				numberOfPolicies = await db.Policies.CountAsync();
			}

			// Every count is sent to telemetry as a string value.
			var eventData = Utils.TelemetryAdditionalData(TelemetryStrings.ServersNumber, numberOfServers.ToString());
			eventData.Add(TelemetryStrings.DatabasesNumber, numberOfDatabases.ToString());
			eventData.Add(TelemetryStrings.IndexesNumber, numberOfIndexes.ToString());
			eventData.Add(TelemetryStrings.FragmentedIndexesNumber, numberOfHighFragmentedIndexes.ToString());
			eventData.Add(TelemetryStrings.PoliciesNumber, numberOfPolicies.ToString());

			Telemetry.Instance.FeatureExit(featureGuid, eventData);
		}

		private void ribbon_ShowCustomizationMenu(object sender, RibbonCustomizationMenuEventArgs e)
		{
			// The ribbon's customization menu is never shown.
			e.ShowCustomizationMenu = false;
		}

		private async void btnRefreshServersHome_ItemClick(object sender, ItemClickEventArgs e)
		{
			// When the root is focused, every server node is refreshed in turn. Otherwise only the
			// focused node is refreshed. The status bar is updated afterwards in both cases.
			if (objectTreeView1.FocusedNode == objectTreeView1.RootNode)
			{
				foreach (TreeListNode node in objectTreeView1.GetNodeList())
				{
					// The root is the only node without a parent, so this test skips it.
					if (node.ParentNode != null)
					{
						var nodeInfo = node.Tag as SqlObjectInfo;
						if (nodeInfo?.Type == SqlObjectType.Server)
						{
							await objectTreeView1.RefreshNodeAsync(node, ScanDensityType);
						}
					}
				}
			}
			else
			{
				await objectTreeView1.RefreshNodeAsync(objectTreeView1.FocusedNode, ScanDensityType);
			}

			await checkStatusbarItems();
		}

		private async void btnRebuildOnline_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (!CheckServers())
			{
				return;
			}

			// Nothing happens, and no message is shown, unless the current view supports selecting
			// several IndexViewModel items.
			var fragmentationView = m_selectedView as IMultiSelector<IndexViewModel>;
			if (fragmentationView != null)
			{
				var selected = fragmentationView.Selected;
				if (selected != null && selected.Length > 0)
				{
					Guid rebuildOnline = Telemetry.Instance.FeatureEnter(TelemetryStrings.FragmentationTab, TelemetryStrings.RebuildOnlineStart);
					this.ShowProgress(Resources.Rebuilding);
					try
					{
						// Progress is hidden while the question is asked. On Yes, the handler
						// tries to start the agent and shows progress again before continuing with
						// the rebuild.
						if (!XController.Instance.IsAgentRunning())
						{
							this.HideProgress();
							var result = MetroMessage.Question(this,
								String.Format(Resources.AgentNotRunningJobNotExecuted, "Rebuild online"),
								MessageBoxButtons.YesNo);

							if (result == DialogResult.Yes)
							{
								TryStartAgent();
								this.ShowProgress(Resources.Rebuilding);
							}
							else
							{
								return;
							}
						}

						// Columnstore indexes cannot be rebuilt online. For example, with five
						// selected indexes of which two are columnstore, OK leaves three, and
						// Cancel aborts the rebuild.
						if (selected.Any(x => x.IndexType == IndexType.ClusteredColumnstoreIndex || x.IndexType == IndexType.NonclusteredColumnstoreIndex))
						{
							if (MetroMessage.Warning(
									this,
									"Online rebuild is not possible for Columnstore indexes. Do you want to remove them from selection? Selecting Cancel will abort the operation",
									MessageBoxButtons.OKCancel) == DialogResult.OK)
							{
								selected = selected.Where(x => x.IndexType != IndexType.ClusteredColumnstoreIndex)
													.Where(x => x.IndexType != IndexType.NonclusteredColumnstoreIndex)
													.ToArray();
							}
							else
							{
								this.HideProgress();
								return;
							}
						}

						// If every selected index was columnstore, the filtered array is empty and
						// no rebuild call is made.
						if (selected.Length > 0)
						{
							await XController.Instance.RebuildOnlineIndices(selected, this.ScanDensityType, true, false);
							await this.UpdateTreeIcons(selected);
						}
					}
					catch (Exception exception)
					{
						// Errors are handled in the UI, and progress is still hidden afterwards.
						ExceptionUIHandler.HandleException(this, exception);
					}
					this.HideProgress();

					var dict = new Dictionary<string, string>();
					// The telemetry count is taken after columnstore indexes have been removed.
					dict.Add(TelemetryStrings.IndexesNumber, selected.Length.ToString());
					Telemetry.Instance.FeatureExit(rebuildOnline, dict);
				}
				else
				{
					MetroMessage.Info(this, Resources.NoSelectedIndexes);
				}
			}
		}

		private bool CheckServers()
		{
			// The count is synchronous. An empty server list produces a warning and a false
			// result, and callers then stop.
			using (var db = m_dataContextFactory.Create())
			{
				if (db.Servers.Count() == 0)
				{
					MetroMessage.Warning(this, "There are no servers in the server list. \r\nAdd server to the server list to be able to process index information", MessageBoxButtons.OK);
					return false;
				}
			}

			return true;
		}

		private async void btnDeleteDuplicate_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (!CheckServers())
			{
				return;
			}

			Telemetry.Instance.FeatureClick(TelemetryStrings.FragmentationTab, TelemetryStrings.DeleteDuplicate);
			var objectInfo = objectTreeView1.FocusedObjectInfo;
			// Tables and indexes are rejected without a message, so the search runs only on
			// higher-level tree objects.
			if (objectInfo.Type == SqlObjectType.Table || objectInfo.Type == SqlObjectType.Index)
			{
				return;
			}

			var view = m_selectedView as FragmentationView;
			objectTreeView1.GetAllCheckedNodes();
			if (view != null)
			{
				try
				{
					var form = new DuplicateIndexForm(objectInfo);
					if (!XController.Instance.IsAgentRunning())
					{
						var result = MetroMessage.Question(this,
						String.Format(Resources.AgentNotRunningJobNotExecuted, "Find duplicate indexes"),
						MessageBoxButtons.YesNo);

						if (result == DialogResult.Yes)
						{
							TryStartAgent();
						}
						else
						{
							this.HideProgress();
							return;
						}
					}

					if (form.ShowDialog() == DialogResult.OK)
					{
						SplashScreenManager.ShowDefaultWaitForm(this, true, true, Resources.PleaseWait, "Generating script...");

						// The server of the first duplicate index decides the connection for the
						// whole script.
						var first = form.DuplicateIndexes.FirstOrDefault();
						var server = objectTreeView1.GetServerInfo(first.Server);
						if (server == null)
						{
							SplashScreenManager.CloseDefaultWaitForm();
							MetroMessage.Warning(this, "SQL server is unaccessible", MessageBoxButtons.OK);
							return;
						}

						Server srv = null;
						using (var db = m_dataContextFactory.Create())
						{
							// The repository server is matched by name after loading every server
							// row into memory.
							foreach (var serv in db.Servers.AsEnumerable())
							{
								if (serv.Name == server.Name)
								{
									srv = serv;
									break;
								}
							}
						}

						// Credentials come from the stored connection string, and the session for
						// running the script opens on master.
						var builder = new SqlConnectionStringBuilder(srv.ConnectionString);
						var integrated = false;

						if (builder.IntegratedSecurity)
						{
							integrated = true;
						}

						var info = new CurrentSession(srv.Name, "master", integrated, builder.UserID, builder.Password);

						// The script path is fixed. A missing folder is created, and an existing
						// file is deleted so that AppendText starts with an empty file.
						var @file = Path.Combine(Program.DocumentsFolder, "DeleteScript.sql");
						var fileInfo = new FileInfo(@file);
						if (!fileInfo.Exists)
						{
							Directory.CreateDirectory(fileInfo.Directory.FullName);
						}
						else
						{
							File.Delete(@file);
						}

						var dbs = new List<string>();

						using (var tw = File.AppendText(@file))
						{
							// Only droppable selections count, and their databases are
							// deduplicated for the header.
							foreach (var selected in form.Selected)
							{
								if (selected.CanDrop)
								{
									dbs.Add(selected.Database);
								}
							}
							dbs = dbs.Distinct().ToList();
							this.AddScriptHeader(dbs, server.Name, tw);

							// The same CanDrop filter as the header is applied, so each database
							// listed in the header matches at least one drop block.
							foreach (var item in form.Selected)
							{
								if (item.CanDrop)
								{
									this.GetIndexDeletionScript(item, tw);
								}
							}
						}

						var viewer = new ScriptShower(@file, null, true, fileInfo.ToString(), true, true, info, null);
						SplashScreenManager.CloseDefaultWaitForm();
						viewer.ShowDialog();
						// The deletion is recorded through XController only if the script was
						// actually executed in the viewer.
						if (viewer.IsScriptExecuted)
						{
							await XController.Instance.DeleteDuplicateIndices(form.Selected, this.ScanDensityType, true);
							await this.RefreshViewAsync(this.ScanDensityType);
						}
					}
				}
				catch (Exception exception)
				{
					ExceptionUIHandler.HandleException(this, exception);
				}
			}
		}

		/// <summary>
		/// Writes four lines for each index from resource formats: a comment, a database switch,
		/// the drop statement and a batch separator.
		/// </summary>
		private void GetIndexDeletionScript(IndexViewModel index, StreamWriter file)
		{
			file.WriteLine(String.Format(Resources.DeletingIndexComment, index.OriginalIndexName));
			file.WriteLine(String.Format(Resources.DeletingIndexQueryDatabase, index.Database));
			file.WriteLine(String.Format(Resources.DeletingIndexQuery, index.Name, index.Schema, index.Table));
			file.WriteLine(Resources.DeletiongIndexQueryGo);
		}

		/// <summary>
		/// The header timestamp includes milliseconds. Databases are numbered from 1 only when
		/// there is more than one: ["A","B"] gives 1 A and 2 B, ["A"] gives an empty number, and an
		/// empty list writes no database lines.
		/// </summary>
		private void AddScriptHeader(List<string> databases, string serverName, StreamWriter file)
		{
			file.WriteLine(String.Format(Resources.ScriptHeader, Application.ProductName, Application.ProductVersion, DateTimeOffset.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
			file.WriteLine(String.Format(Resources.ScriptHeaderServer, serverName));
			var i = 1;
			foreach (var database in databases)
			{
				if (databases.Count == 1)
				{
					file.WriteLine(String.Format(Resources.ScriptHeaderDatabases, "", database));
				}
				else
				{
					file.WriteLine(String.Format(Resources.ScriptHeaderDatabases, i, database));
				}
				i++;
			}
			// WriteLine of Environment.NewLine ends the header with a blank line before the first
			// deletion block.
			file.WriteLine(Environment.NewLine);
		}

		private void repositoryItemSpinEdit1_EditValueChanged(object sender, EventArgs e)
		{
			// The page count is taken from the spin editor only while the fragmentation view is
			// active.
			if (m_selectedView is FragmentationView)
			{
				var item = sender as BaseEdit;
				numberOfPages = Convert.ToInt32(item.EditValue);
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// F1 opens help, but the key is still passed to the base class rather than being
			// consumed here.
			if (keyData == Keys.F1)
			{
				Help.ShowHelp(this, HelpTopics.KnowledgeBase);
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		private async void btnCentralRepository_ItemClick(object sender, ItemClickEventArgs e)
		{
			// With no connection string, or with ServerState false, a new-connection dialog opens.
			// Otherwise the current repository connection is edited.
			if (string.IsNullOrEmpty(Program.Services.RepositoryConnection.ConnectionString) || !ServerState)
			{
				try
				{
					var result = new ConnectionDialog(true).ShowDialog(this);
					if (result == DialogResult.OK)
					{
						// After a successful dialog, the factory and connection are reloaded from
						// Program.Services and stored settings.
						m_dataContextFactory = Program.Services.DataContextFactory;
						m_repositoryConnection = RepositoryConnection.Load();
						SetUIReady();
					}
				}
				catch (Exception exception)
				{
					Logger.Exception(exception);
					MetroMessage.Warning(this, exception.Message, MessageBoxButtons.OK);
				}
			}
			else
			{
				// The edit path starts from the live connection of a newly created data context.
				var connection = ((DataContext)m_dataContextFactory.Create()).Database.Connection;

				var builder = new SqlConnectionStringBuilder(connection.ConnectionString);
				// The initial catalog is cleared, so the dialog starts from a server-level
				// connection string.
				builder.InitialCatalog = "";

				ConnectionDialog connectionDialog = new ConnectionDialog(
						new Server {Name = connection.DataSource, ConnectionString = builder.ConnectionString }, true);
				connectionDialog.Text = "Edit central repository connection";
				var result = connectionDialog.ShowDialog();

				if (result == DialogResult.OK)
				{
					m_dataContextFactory = Program.Services.DataContextFactory;
					m_repositoryConnection = RepositoryConnection.Load();

					// The tree is reloaded and the start-up refresh is repeated. The fragmentation
					// page is then selected, and pending messages are processed.
					objectTreeView1.LoadTreeView();
					RefreshOnStart();
					objectTreeView1.ReFresh();
					ribbon.SelectedPage = rpFragmentation;
					Application.DoEvents();
				}
			}
		}

		private void btnEmailConfiguration_ItemClick(object sender, ItemClickEventArgs e)
		{
			EmailConfigurationForm emailConfigurationForm = new EmailConfigurationForm();
			emailConfigurationForm.ShowDialog();
		}

		internal static void managementServiceOnDispose()
		{
			// Replaces the static m_managementServiceFactory field with a new instance from
			// Program.Services.
			m_managementServiceFactory = Program.Services.ManagementServiceFactory.Create();
		}

		private void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
		{
			// Tooltips are suppressed for the biReady and biProgress status items.
			if (e.SelectedControl == ribbonStatusBar)
			{
				RibbonHitInfo hitInfo = ribbonStatusBar.CalcHitInfo(e.ControlMousePosition);
				if (hitInfo.InItem && hitInfo.Item is BarStaticItemLink)
				{
					var internalName = hitInfo.Item.Item.Name;
					if (internalName == "biReady" || internalName == "biProgress")
					{
						e.Info = null;
					}
				}
			}

			// Tooltips are also suppressed for check-item links whose hint is empty.
			var f = e.SelectedObject as BarCheckItemLink;
			if (f != null && ((BarBaseButtonItemLink)f).Item.Hint == String.Empty)
			{
				e.Info = null;
			}
		}
	}
}
