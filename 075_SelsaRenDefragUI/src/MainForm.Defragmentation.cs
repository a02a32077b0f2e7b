/*
 * Runs index maintenance actions from the main window, and handles the agent log popup, the
 * options dialog, help and log sending. DefragIndicesAsync gets the indices under a tree object
 * from GetIndicesForSelectedObject and shows them in the fragmentation view. It then makes sure
 * the agent runs and has XController rebuild, reorganize or analyze them, wrapping each action in
 * a Telemetry enter and exit. Afterwards it refreshes the views and tree icons. The log popup
 * loads unseen service log entries under a cancellation source that its CloseUp handler cancels,
 * and the acknowledge button marks the listed entries as seen. SendLogsClicked pings before
 * opening the send-logs dialog, whose callback zips the agent log folder into a new temporary
 * directory.
 */
using SelsaRen.Common.Activation;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Shared.Extensions;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Enums;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Helpers;
using SelsaRen.Defrag.Shared.Models;
using SelsaRen.Defrag.UI.Exceptions;
using SelsaRen.Defrag.UI.Extensions;
using SelsaRen.Defrag.UI.Properties;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Defrag.Shared.Properties;
using SelsaRen.Defrag.UI.Forms;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Defrag.UI.Clients;
using SelsaRen.Defrag.UI.Controls;
using SelsaRen.Defrag.UI.Controls.Views;
using Microsoft.Win32;
using SelsaRen.Common;
using ServiceLogEntry = SelsaRen.Defrag.Shared.Data.ServiceLogEntry;
using DevExpress.XtraBars;
using SelsaRen.Defrag.UI.Controls.Views.Fragmentation;
using SelsaRen.Defrag.UI.Controls.Views.Databases;

namespace SelsaRen.Defrag.UI
{
	public partial class MainForm : RibbonForm
	{
		/// <summary>
		/// Applies action to the indices that GetIndicesForSelectedObject finds under targetObject.
		/// A null or empty result skips both the action and RefreshViewAsync, but UpdateTreeIcons
		/// and the activities refresh still run. An action value outside the six cases does no work
		/// but still hides progress and refreshes the view.
		/// </summary>
		private async Task DefragIndicesAsync(SqlObjectInfo targetObject, IndexStatus action)
		{
			var indices = await GetIndicesForSelectedObject(targetObject);

			FragmentationView fragmentationView = m_selectedView as FragmentationView;

			if (fragmentationView != null)
			{
				// The indices go to the fragmentation view before any work starts, so it lists
				// what is about to be processed; a new default CancellationToken can never be
				// cancelled.
				await fragmentationView.FragmentationControl.UpdateDatasourceAsync(indices, new CancellationToken());
			}

			if (indices != null && indices.Length > 0)
			{
				try
				{
					// Every case follows one pattern. It shows progress and checks the agent. If
					// the agent is stopped, it hides progress and asks the user: Yes tries to
					// start the agent and shows progress again, while No returns at once and skips
					// telemetry, refresh, tree icons and the activities view.
					switch (action)
					{
						case IndexStatus.Rebuilding:
							{
								ShowProgress(Resources.Rebuilding);

								if (!XController.Instance.IsAgentRunning())
								{
									HideProgress();

									// The action name put into the question is the wording the
									// user sees for this case.
									if (MetroMessage.Question(this, string.Format(Resources.AgentNotRunningJobNotExecuted, "Rebuild"), MessageBoxButtons.YesNo) == DialogResult.Yes)
									{
										TryStartAgent();

										ShowProgress(Resources.Rebuilding);
									}
									else
									{
										return;
									}
								}
								// FeatureEnter returns a Guid that the matching FeatureExit takes;
								// if the controller call throws, control jumps to the catch and no
								// FeatureExit is recorded.
								Guid rebuildOffline = Telemetry.Instance.FeatureEnter(TelemetryStrings.RebuildOfflineStart, null);
								// The plain offline rebuild passes only the indices and the scan
								// density type.
								await XController.Instance.RebuildIndices(indices, ScanDensityType);
								Dictionary<string, string> properties = new Dictionary<string, string> {
								{ TelemetryStrings.IndexesNumber, indices.Length.ToString()}
									};
								Telemetry.Instance.FeatureExit(rebuildOffline, properties);
							}
							break;
						case IndexStatus.IndexRebuildWithFillFactor:
							{
								ShowProgress(Resources.Rebuilding);
								if (!XController.Instance.IsAgentRunning())
								{
									HideProgress();

									if (MetroMessage.Question(this, string.Format(Resources.AgentNotRunningJobNotExecuted, "Rebuild"), MessageBoxButtons.YesNo) == DialogResult.Yes)
									{
										TryStartAgent();

										ShowProgress(Resources.Rebuilding);
									}
									else
									{
										return;
									}
								}
								Guid rebuildOffline = Telemetry.Instance.FeatureEnter(TelemetryStrings.RebuildOfflineWithFillFactorStart, null);
								// The two extra arguments, false and true, are all that tell this
								// call apart from the plain rebuild above.
								await XController.Instance.RebuildIndices(indices, ScanDensityType, false, true);
								Dictionary<string, string> properties = new Dictionary<string, string>
								{
									{ TelemetryStrings.IndexesNumber, indices.Length.ToString()}
								};
								Telemetry.Instance.FeatureExit(rebuildOffline, properties);
							}
							break;
						case IndexStatus.IndexRebuildOnlineWithFillFactor:
							{
								ShowProgress(Resources.Rebuilding);
								if (!XController.Instance.IsAgentRunning())
								{
									HideProgress();

									if (MetroMessage.Question(this, string.Format(Resources.AgentNotRunningJobNotExecuted, "Rebuild"), MessageBoxButtons.YesNo) == DialogResult.Yes)
									{
										TryStartAgent();

										ShowProgress(Resources.Rebuilding);
									}
									else
									{
										return;
									}
								}
								Guid rebuildOffline = Telemetry.Instance.FeatureEnter(TelemetryStrings.RebuildOnlineWithFillFactorStart, null);
								// This is the online rebuild with the same false and true
								// arguments as the fill-factor offline case.
								await XController.Instance.RebuildOnlineIndices(indices, ScanDensityType, false, true);
								Dictionary<string, string> properties = new Dictionary<string, string>
								{
									{ TelemetryStrings.IndexesNumber, indices.Length.ToString()}
								};
								Telemetry.Instance.FeatureExit(rebuildOffline, properties);
							}
							break;
						case IndexStatus.RebuildingOnline:
							{
								ShowProgress(Resources.Rebuilding);
								if (!XController.Instance.IsAgentRunning())
								{
									HideProgress();

									if (MetroMessage.Question(this, string.Format(Resources.AgentNotRunningJobNotExecuted, "Rebuild online"), MessageBoxButtons.YesNo) == DialogResult.Yes)
									{
										TryStartAgent();

										ShowProgress(Resources.Rebuilding);
									}
									else
									{
										return;
									}
								}
								Guid rebuildOffline = Telemetry.Instance.FeatureEnter(TelemetryStrings.RebuildOnlineStart, null);
								// This online rebuild passes no extra arguments, like the plain
								// offline case.
								await XController.Instance.RebuildOnlineIndices(indices, ScanDensityType);
								Dictionary<string, string> properties = new Dictionary<string, string>
								{
									{ TelemetryStrings.IndexesNumber, indices.Length.ToString()}
								};
								Telemetry.Instance.FeatureExit(rebuildOffline, properties);
							}

							break;
						case IndexStatus.Analyzing:
							{
								ShowProgress(Resources.Analyzing);
								if (!XController.Instance.IsAgentRunning())
								{
									HideProgress();

									if (MetroMessage.Question(this, string.Format(Resources.AgentNotRunningJobNotExecuted, "Deep analyze"), MessageBoxButtons.YesNo) == DialogResult.Yes)
									{
										TryStartAgent();

										ShowProgress(Resources.Analyzing);
									}
									else
									{
										return;
									}
								}
								Guid rebuildOffline = Telemetry.Instance.FeatureEnter(TelemetryStrings.DeepAnalyzeStart, null);
								// Analyze is the one action that also takes the tree control,
								// objectTreeView1, besides the indices.
								await XController.Instance.AnalyzeToolstrip(objectTreeView1, indices, ScanDensityType);
								Dictionary<string, string> properties = new Dictionary<string, string>
								{
									{ TelemetryStrings.IndexesNumber, indices.Length.ToString()}
								};
								Telemetry.Instance.FeatureExit(rebuildOffline, properties);
							}
							break;
						case IndexStatus.Reorganizing:
							{
								ShowProgress(Resources.Reorganizing);
								if (!XController.Instance.IsAgentRunning())
								{
									HideProgress();

									if (MetroMessage.Question(this, string.Format(Resources.AgentNotRunningJobNotExecuted, "Reorganize"), MessageBoxButtons.YesNo) == DialogResult.Yes)
									{
										TryStartAgent();

										ShowProgress(Resources.Reorganizing);
									}
									else
									{
										return;
									}
								}
								Guid rebuildOffline = Telemetry.Instance.FeatureEnter(TelemetryStrings.ReorganizeStart, null);
								await XController.Instance.ReorganizeIndices(indices, ScanDensityType);
								Dictionary<string, string> properties = new Dictionary<string, string>
								{
									{ TelemetryStrings.IndexesNumber, indices.Length.ToString()}
								};
								Telemetry.Instance.FeatureExit(rebuildOffline, properties);
							}
							break;
					}
				}
				catch (Exception ex)
				{
					// Progress is hidden before the error dialog so the message is not covered.
					// Execution then falls through to the refresh below, so the view shows
					// whatever state the failed action left.
					HideProgress();
					ExceptionUIHandler.HandleException(this, ex);
				}
				// Reached after success or after a handled error, so both paths end with the
				// indicator hidden.
				HideProgress();
				// Reloads the view so index status and fragmentation show the result of the
				// action.
				await RefreshViewAsync(ScanDensityType);
			}
			// Passes the array read before the action, which may be null when targetObject was
			// null or of another type.
			await UpdateTreeIcons(indices);

			ActivitiesView activitiesView = m_selectedView as ActivitiesView;
			if (activitiesView != null)
			{
				await activitiesView.RefreshAsync(ScanDensityType);
			}
		}

		/// <summary>
		/// Maps the chosen tree object to index rows. Root takes every index. Server filters on the
		/// table's database ServerId, Database on the table's DatabaseId, Table on TableId, and
		/// Index on the index's own Id. A null target or any other type returns null rather than an
		/// empty array. Each branch creates and disposes its own context, and the projection sits
		/// inside the query so the related table, database and server names are read in the same
		/// query.
		/// </summary>
		private async Task<IndexViewModel[]> GetIndicesForSelectedObject(SqlObjectInfo targetObject)
		{
			IndexViewModel[] indices = null;

			if (targetObject != null)
			{
				switch (targetObject.Type)
				{
					case SqlObjectType.Root:
						using (IDataContext dataContext = m_dataContextFactory.Create())
						{
							indices = await dataContext.Indices.Select(index => new IndexViewModel
							{
								DatabaseId = index.Table.DatabaseId,
								DatabaseSqlId = index.Table.Database.SqlId,
								Database = index.Table.Database.Name,
								FillFactor = index.FillFactor,
								Fragmentation = index.Fragmentation,
								Id = index.Id,
								IndexSize = index.IndexSize,
								IndexStatus = index.IndexStatus,
								IndexType = index.IndexType,
								Name = index.Name,
								SqlId = index.SqlId,
								Server = index.Table.Database.Server.Name,
								ServerId = index.Table.Database.ServerId,
								Schema = index.Table.SchemaName,
								TableId = index.TableId,
								TableSqlId = index.Table.SqlId,
								Table = index.Table.Name,
								Progress = index.PercentComplete,
								Pages = index.Pages,
								IsDuplicate = index.IsDuplicate,
								IsUnused = index.IsUnused,
								CanDrop = index.CanDrop,
								OriginalId = index.OriginalId,
								Fragments = index.Fragments,
								IsPadded = index.IsPadded
							}).ToArrayAsync();
						}
						break;
					case SqlObjectType.Server:
						using (IDataContext dataContext = m_dataContextFactory.Create())
						{
							// Here targetObject.Id is matched as a server id; the branches below
							// match it as a database, table or index id.
							indices = await dataContext.Indices.Where(i => i.Table.Database.ServerId == targetObject.Id).Select(index => new IndexViewModel
							{
								DatabaseId = index.Table.DatabaseId,
								DatabaseSqlId = index.Table.Database.SqlId,
								Database = index.Table.Database.Name,
								FillFactor = index.FillFactor,
								Fragmentation = index.Fragmentation,
								Id = index.Id,
								IndexSize = index.IndexSize,
								IndexStatus = index.IndexStatus,
								IndexType = index.IndexType,
								Name = index.Name,
								SqlId = index.SqlId,
								Server = index.Table.Database.Server.Name,
								ServerId = index.Table.Database.ServerId,
								Schema = index.Table.SchemaName,
								TableId = index.TableId,
								TableSqlId = index.Table.SqlId,
								Table = index.Table.Name,
								Progress = index.PercentComplete,
								Pages = index.Pages,
								IsDuplicate = index.IsDuplicate,
								IsUnused = index.IsUnused,
								CanDrop = index.CanDrop,
								OriginalId = index.OriginalId,
								Fragments = index.Fragments,
								IsPadded = index.IsPadded
							}).ToArrayAsync();
						}
						break;
					case SqlObjectType.Database:
						using (IDataContext dataContext = m_dataContextFactory.Create())
						{
							indices = await dataContext.Indices.Where(i => i.Table.DatabaseId == targetObject.Id).Select(index => new IndexViewModel
							{
								DatabaseId = index.Table.DatabaseId,
								DatabaseSqlId = index.Table.Database.SqlId,
								Database = index.Table.Database.Name,
								FillFactor = index.FillFactor,
								Fragmentation = index.Fragmentation,
								Id = index.Id,
								IndexSize = index.IndexSize,
								IndexStatus = index.IndexStatus,
								IndexType = index.IndexType,
								Name = index.Name,
								SqlId = index.SqlId,
								Server = index.Table.Database.Server.Name,
								ServerId = index.Table.Database.ServerId,
								Schema = index.Table.SchemaName,
								TableId = index.TableId,
								TableSqlId = index.Table.SqlId,
								Table = index.Table.Name,
								Progress = index.PercentComplete,
								Pages = index.Pages,
								IsDuplicate = index.IsDuplicate,
								IsUnused = index.IsUnused,
								CanDrop = index.CanDrop,
								OriginalId = index.OriginalId,
								Fragments = index.Fragments,
								IsPadded = index.IsPadded
							}).ToArrayAsync();
						}
						break;
					case SqlObjectType.Table:
						using (IDataContext dataContext = m_dataContextFactory.Create())
						{
							indices = await dataContext.Indices.Where(i => i.TableId == targetObject.Id).Select(index => new IndexViewModel
							{
								DatabaseId = index.Table.DatabaseId,
								DatabaseSqlId = index.Table.Database.SqlId,
								Database = index.Table.Database.Name,
								FillFactor = index.FillFactor,
								Fragmentation = index.Fragmentation,
								Id = index.Id,
								IndexSize = index.IndexSize,
								IndexStatus = index.IndexStatus,
								IndexType = index.IndexType,
								Name = index.Name,
								SqlId = index.SqlId,
								Server = index.Table.Database.Server.Name,
								ServerId = index.Table.Database.ServerId,
								Schema = index.Table.SchemaName,
								TableId = index.TableId,
								TableSqlId = index.Table.SqlId,
								Table = index.Table.Name,
								Progress = index.PercentComplete,
								Pages = index.Pages,
								IsDuplicate = index.IsDuplicate,
								IsUnused = index.IsUnused,
								CanDrop = index.CanDrop,
								OriginalId = index.OriginalId,
								Fragments = index.Fragments,
								IsPadded = index.IsPadded
							}).ToArrayAsync();
						}
						break;
					case SqlObjectType.Index:
						using (IDataContext dataContext = m_dataContextFactory.Create())
						{
							indices = await dataContext.Indices.Where(i => i.Id == targetObject.Id).Select(index => new IndexViewModel
							{
								DatabaseId = index.Table.DatabaseId,
								DatabaseSqlId = index.Table.Database.SqlId,
								Database = index.Table.Database.Name,
								FillFactor = index.FillFactor,
								Fragmentation = index.Fragmentation,
								Id = index.Id,
								IndexSize = index.IndexSize,
								IndexStatus = index.IndexStatus,
								IndexType = index.IndexType,
								Name = index.Name,
								SqlId = index.SqlId,
								Server = index.Table.Database.Server.Name,
								ServerId = index.Table.Database.ServerId,
								Schema = index.Table.SchemaName,
								TableId = index.TableId,
								TableSqlId = index.Table.SqlId,
								Table = index.Table.Name,
								Progress = index.PercentComplete,
								Pages = index.Pages,
								IsDuplicate = index.IsDuplicate,
								IsUnused = index.IsUnused,
								CanDrop = index.CanDrop,
								OriginalId = index.OriginalId,
								Fragments = index.Fragments,
								IsPadded = index.IsPadded
							}).ToArrayAsync();
						}
						break;
				}
			}

			// Still null when targetObject was null or its Type matched no case.
			return indices;
		}

		/// <summary>
		/// Runs on every popup opening. A new cancellation source is stored for the CloseUp handler
		/// to cancel. The list is cleared so old entries do not show while loading. One query takes
		/// the ids of unseen entries, and a second reads the details of those ids.
		/// </summary>
		private async void agentLogEntriesPopup_Popup(object sender, EventArgs args)
		{
			try
			{
				m_ctsAgentLogLoader = new CancellationTokenSource();

				agentLogEntries.DataSource = null;

				int[] ids;
				using (IDataContext db = m_dataContextFactory.Create())
				{
					ids = await db.ServiceLogEntries
						.Where(e => e.Seen == false)
						.Select(e => e.Id)
						.ToArrayAsync(m_ctsAgentLogLoader.Token);
				}

				// With no unseen entries, the list shows a message in place of data and the second
				// query is skipped.
				if (ids.Length == 0)
				{
					agentLogEntries.ShowLoadDataError(SelsaRen.Defrag.UI.Properties.Resources.AgentLogEntriesNoEntries);
					return;
				}

				ServiceLogEntryState[] agentLogEntryStates;
				using (IDataContext db = m_dataContextFactory.Create())
				{
					// The ids from the first query bound this query, so rows that arrive between
					// the two reads are not shown. Newest entries come first and at most 20 are
					// listed.
					agentLogEntryStates = await db.ServiceLogEntries
					.Where(e => ids.Contains(e.Id))
					.OrderByDescending(e => e.DateTime)
					.Take(20)
					.Select(e => new ServiceLogEntryState
					{
						EventId = e.Id,
						Severity = e.Level,
						Message = e.Message,
						Timestamp = e.DateTime
					})
					.ToArrayAsync(m_ctsAgentLogLoader.Token);
				}

				// The second read can still come back empty if the rows were removed between the
				// two queries.
				if (agentLogEntryStates.Length == 0)
				{
					agentLogEntries.ShowLoadDataError(SelsaRen.Defrag.UI.Properties.Resources.AgentLogEntriesNoEntries);
					return;
				}

				agentLogEntries.DataSource = agentLogEntryStates.ToList();
			}
			catch (OperationCanceledException)
			{
				// A cancel from closing the popup is only logged at debug level; the user sees
				// nothing.
				Logger.Debug("Loading of Agent log entries has been canceled.");
			}
			catch (Exception ex)
			{
				// Other errors are wrapped and shown as a warning, with the trailing period
				// removed from the message.
				Exception wrappedException = ex.WrapFrameworkException();
				MetroMessage.Warning(this, wrappedException.Message.RemoveLastDot(), MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Stops a load still running for the popup. Any exception from Cancel is discarded, so
		/// closing the popup never shows an error.
		/// </summary>
		private void agentLogEntriesPopup_CloseUp(object sender, EventArgs e)
		{
			try
			{
				m_ctsAgentLogLoader.Cancel();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Marks every entry now in the list as seen, saves, and clears the list. Those entries
		/// then no longer match the popup's Seen == false query the next time it opens.
		/// </summary>
		private async void btnAcknowledgeAgentLogEntries_Click(object sender, EventArgs args)
		{
			try
			{
				using (IDataContext db = m_dataContextFactory.Create())
				{
					// Each item value is cast to int as an entry id. A value that is not a boxed
					// int throws InvalidCastException, which ends in the warning below.
					int[] ids = Enumerable.Range(0, agentLogEntries.ItemCount).Select(i => agentLogEntries.GetItemValue(i)).Cast<int>().ToArray();

					Array.ForEach(
						await db.ServiceLogEntries.Where(e => ids.Contains(e.Id)).ToArrayAsync(),
						e => { e.Seen = true; });

					await db.SaveChangesAsync();

					agentLogEntries.DataSource = null;
				}
			}
			catch (Exception ex)
			{
				Exception wrappedException = ex.WrapFrameworkException();
				MetroMessage.Warning(this, wrappedException.Message.RemoveLastDot(), MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// The tree is refreshed only when the options dialog closes with OK; Cancel leaves it
		/// unchanged.
		/// </summary>
		private async void btnOptions_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			using (OptionsForm optionsForm = new OptionsForm())
			{
				if (optionsForm.ShowDialog(this) == DialogResult.OK)
				{
					await objectTreeView1.RefreshAsync(ScanDensityType);
				}
			}
		}

		private void MainForm_Deactivate(object sender, EventArgs e)
		{
			// Hides the log popup when the main window loses focus.
			agentLogEntriesPopup.HidePopup();
		}

		private void btnHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// Opens the help topic KnowledgeBase through Help.ShowHelp, with this form as parent.
			Help.ShowHelp(this, HelpTopics.KnowledgeBase);
		}

		private void SendLogsClicked()
		{
			// Without a ping reply, only an informational message is shown and the dialog does not
			// open.
			if (CheckForInternetConnection())
			{
				try
				{
					using (SendLogsForm sendLogs = new SendLogsForm(null))
					{
						// The handler is attached before ShowDialog so the dialog can call
						// OnCollectAdditionalLogs while it is open.
						sendLogs.OnCollectAdditionalLogs += OnCollectAdditionalLogs;
						sendLogs.ShowDialog(this);
					}
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
					MetroMessage.Exception(this, ex);
				}
			}
			else
			{
				MetroMessage.Info(this, Resources.NoInternetConnection);
			}
		}

		/// <summary>
		/// Builds the extra attachments for the send-logs dialog: a zip of the agent log folder in
		/// a new temporary directory. It returns the paths of the files in that directory. It
		/// returns an empty list when they reach the size limit and the user chooses to open the
		/// log folder instead.
		/// </summary>
		private List<string> OnCollectAdditionalLogs(IProgressInfo arg)
		{
			List<string> additionalFiles = new List<string>();

			string directoryPath;
			long dirSize = 0;
			// The limit is 5 * 1024 * 1024 = 5,242,880 bytes.
			long dirSizeLimit = 5 * 1024 * 1024; //5MB - additional logs should not exceed 5MB

			// Keeps drawing GUID names under the temp path until one is free, so the zip goes into
			// a new, empty folder.
			do
			{
				directoryPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString());
			} while (Directory.Exists(directoryPath));

			Directory.CreateDirectory(directoryPath);

			// The app log folder is opened with Process.Start further down, so it is created here;
			// failing to create it gives only a warning.
			if (!Directory.Exists(Logger.LogFolder))
			{
				try
				{
					Directory.CreateDirectory(Logger.LogFolder);
				}
				catch (Exception)
				{
					MetroMessage.Warning(this, Resources.LogFolder, MessageBoxButtons.OK);
				}
			}

			// Built from Program.ProgramDataFolder; this is also the second folder named in both
			// warning messages below.
			var defragAgentlogFolder = $@"{Program.ProgramDataFolder}\Agent\Logs";
			// CreateFromDirectory throws when the agent log folder is missing; nothing in this
			// method catches that.
			ZipFile.CreateFromDirectory(defragAgentlogFolder, System.IO.Path.Combine(directoryPath, "SelsaRenDefragAgentLogs.zip"));

			// The temporary folder holds only the new zip, so dirSize ends up as the zip's length.
			string[] files = Directory.GetFiles(directoryPath);
			foreach (string file in files)
			{
				dirSize += new FileInfo(file).Length;
				additionalFiles.Add(new FileInfo(file).FullName);
			}

			// A total of zero gives a warning that names both log folders; OK tries to open the
			// app log folder, and the list is returned unchanged either way.
			if (dirSize == 0)
			{
				if (MetroMessage.Warning(this, string.Format(Resources.ZipLogFilesNull, Logger.LogFolder, defragAgentlogFolder, "bugs@vendor.example"), MessageBoxButtons.OKCancel) == DialogResult.OK)
				{
					try
					{
						Process.Start(Logger.LogFolder);
					}
					catch (Exception ex)
					{
						MetroMessage.Warning(this, ex.Message, MessageBoxButtons.OK);
					}
				}
			}
			else if (dirSize >= dirSizeLimit)
				if (MetroMessage.Warning(this, string.Format(Resources.FileIsLarger, Logger.LogFolder, defragAgentlogFolder, "bugs@vendor.example"), MessageBoxButtons.OKCancel) == DialogResult.OK)
				{
					// Reached when dirSize is at or above the limit, for example a 6,000,000-byte
					// zip against 5,242,880, and the user pressed OK. The folder is opened for the
					// user and nothing is attached; Cancel keeps the list.
					Process.Start(Logger.LogFolder);
					additionalFiles = new List<string>();
				}

			return additionalFiles;
		}

		/// <summary>
		/// Sends one ping to a fixed host with the default timeout. Only a Success status counts as
		/// connected, and any exception returns false.
		/// </summary>
		private bool CheckForInternetConnection()
		{
			try
			{
				Ping myPing = new Ping();
				String host = "8.8.8.8";
				PingReply reply = myPing.Send(host);
				return reply.Status == IPStatus.Success;
			}
			catch
			{
				return false;
			}
		}

		private bool CheckMailClient()
		{
			// Reads the default value of the mail client registry key under HKEY_LOCAL_MACHINE,
			// with "none" as the fallback. The ?. operator turns a missing key's null into a false
			// comparison, and the check against a fixed client name ignores case.
			return string.Equals(Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Clients\\Mail", "", "none")?.ToString(), "Microsoft Outlook", StringComparison.OrdinalIgnoreCase);
		}
	}
}
