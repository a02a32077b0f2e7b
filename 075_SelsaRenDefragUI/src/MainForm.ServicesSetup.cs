using System;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI.Clients;
using SelsaRen.Defrag.UI.Exceptions;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Helpers;
using SelsaRen.Defrag.UI.Properties;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;

namespace SelsaRen.Defrag.UI {
	public partial class MainForm : RibbonForm {
		#region Type Definitions
		// Custom image collection keys
		private enum StatusImageCollectionKeys {
			/// <summary>
			/// Enum values are used as indexes into the status image collection, so the order must
			/// match the order of the images in that collection.
			/// </summary>
			ServiceTick = 0,
			ServiceError,
			ServiceWarning,
			DatabaseTick,
			DatabaseError,
			DatabaseWarning,
			Server,
			Database
		}

		// Setting up the new app icon
		private struct IconHandler {
			/// <summary>
			/// Windows message used to set the window icon; IconSmall and IconBig are passed with
			/// it to pick which icon size is being replaced.
			/// </summary>
			internal const uint WmSeticon = 0x0080;
			// Define the two sizes of icon we are setting
			internal const int IconSmall = 0;
			internal const int IconBig = 1;
		}
		#endregion

		#region Startup

		/// <summary>
		/// Returns false when the repository check fails with an unexpected error or when the initial
		/// agent wizard is cancelled. A cancelled repository setup throws instead, and a cancelled
		/// agent wizard during the upgrade calls Application.Exit but still runs on to the end.
		/// </summary>
		public async Task<bool> StartServicesSetup() {
			//if the service is not installed
			if(!ServiceHelper.IsServiceInstalled("SelsaRenDefragAgent")) {
				AgentConnection ac = new AgentConnection(m_programVersion) {m_agentMissing = true};
				DialogResult result = ac.ShowDialog();
				if(result == DialogResult.Cancel) {//the user clicked cancel, close the app
					MetroMessage.Info(this, "SelsaRen Defrag will now close");
					System.Windows.Forms.Application.Exit();
					return false;
				}
			}

			ShowProgress("Connecting to central repository...");
			bool callUpdate = false;

			try {
				// The check runs off the UI thread so the form stays responsive; the exceptions it
				// throws are caught below after the await.
				await Task.Run(() => { 
						VerifyAppConfiguration(); 
					});
			}
			catch (OutdatedRepositoryException) {
				 HideProgress();

				 // An outdated repository is not treated as a failure: it is recorded so the agent
				 // upgrade below runs even when CheckAgent reports no upgrade.
				 callUpdate = true;
			}
			catch (ApplicationInitializationException ex) {
				HideProgress();

				// Show exception message
				if (!string.IsNullOrEmpty(ex.Message)) {
					MetroMessage.Warning(this, ex.Message.RemoveLastDot(),
						MessageBoxButtons.OK);
				}

				// Exception handler
				var connectionDialog = new ConnectionDialog(true);
				var result = connectionDialog.ShowDialog(this);
				if (result != DialogResult.OK) {
					// Rethrown so that the caller stops startup when the repository dialog is not
					// confirmed.
					throw new ApplicationInitializationException("User cancelled repository installation");
				}
			}
			catch (Exception exception) {
				HideProgress();

				ShowStatus("Failed to connect to the central repository database");
				Logger.Error(exception.Message);
				return false;
			}

			ShowProgress("Checking agent service...");
			// Created before CheckAgent, which runs against the agent's management service.
			m_managementServiceFactory = Program.Services.ManagementServiceFactory.Create();
			bool upgrade = CheckAgent();

			if(callUpdate || upgrade) {
				ShowProgress(Resources.Upgrading);

				AgentUpdateForm form = new AgentUpdateForm();
				DialogResult result = form.ShowDialog();

				//failed to upgrade to agent
				if(result == DialogResult.Abort) {
					HideProgress();
					ShowStatus("Error upgrading");
					
					//clicked yes, display wizard to create agent
					if(MetroMessage.Question(this
						, Resources.CannotUpgradeOpenWizard
						, MessageBoxButtons.YesNo) == DialogResult.Yes) {
						
						AgentConnection ac = new AgentConnection(m_programVersion);
						DialogResult drAc = ac.ShowDialog();
						if(drAc == DialogResult.Cancel) {//the user clicked cancel, close the app
							MetroMessage.Info(this, "SelsaRen Defrag will now close");
							System.Windows.Forms.Application.Exit();
						}
						 		
					}
					else {//the user clicked no, close the app
						System.Windows.Forms.Application.Exit();
					}	
				}
				else if(result == DialogResult.Cancel) {
					AgentConnection ac = new AgentConnection(m_programVersion);

					DialogResult drAc = ac.ShowDialog();
					if(drAc == DialogResult.Cancel) {//the user clicked cancel, close the app
						MetroMessage.Info(this, "SelsaRen Defrag will now close");
						System.Windows.Forms.Application.Exit();
					}
				}
			}

			// Reads the private static ImageList of TextEdit through reflection to swap the icons
			// of the editor context menu. Indexes 0 to 5 must match the order TextEdit uses, and a
			// null result here throws.
			var imgCollection = typeof(TextEdit).GetProperty("ImageList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null) as ImageCollection;

			// Undo
			imgCollection.Images[0] = Resources.Undo;
			// Redo
			imgCollection.Images[1] = Resources.Redo;
			// Cut
			imgCollection.Images[2] = Resources.Cut;
			// Copy
			imgCollection.Images[3] = Resources.Copy;
			// Paste	
			imgCollection.Images[4] = Resources.Paste;
			// Clear
			imgCollection.Images[5] = Resources.Cross;

			// Subscribed only after setup succeeds, so no activity events are handled while
			// startup can still return false.
			XController.Instance.ActivityStarted += XController_ActivityStarted;
			XController.Instance.ActivityFinished += XController_ActivityFinished;

			return true;
		}

		#endregion

		async void LoadAgentLog() {
			// Kept in a field so the load can be cancelled from elsewhere; the using disposes this
			// source once the load ends.
			m_ctsAgentLogLoader = new CancellationTokenSource();
			using(CancellationTokenSource cts = m_ctsAgentLogLoader) {
				try {
					using(IDataContext context = m_dataContextFactory.Create()) {
						// Newest unseen entries come first. Level is cast to int so it can index
						// the log image list.
						var entries = await context.ServiceLogEntries
							.Where(e => e.Seen == false)
							.OrderByDescending(e => e.DateTime)
							.Select(e => new { e.Id, ImageIndex = (int)e.Level, e.DateTime, e.Message })
							.ToArrayAsync(cts.Token);

						agentLogEntries.DataSource = entries.Select(x => new {
							x.Id,
							x.ImageIndex,
							Text = string.Join(" ", x.DateTime.ToLocalTime().DateTime, x.Message)
						}).ToArray();
					}
				}
				catch (System.Data.Entity.Core.EntityException) {}
				catch (OperationCanceledException) {}
			}
		}
	}
}
