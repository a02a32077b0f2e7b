/*
 * Drives the Action Center's differences grid, where row focus, clicks and context-menu actions
 * decide for each ActionCenterObject whether it goes to the database or to source control, and
 * whether it is checked for processing. FocusRow stores the focused object in m_aco and shows the
 * conflict panel for conflict rows. The conflict combo and ChooseObjectFrom then act on that
 * stored object through the merge/diff windows. Helpers turn grid objects into commit data by
 * mapping change types, splitting migration-script JSON into pre- and post-sync sets and filtering
 * paths, then commit through the source control driver. The status bar and the action icon
 * collection are filled from the linked database and connection info.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.MergeDiff;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;
using SelsaRen.Common.MsSQL;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Enums;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.ActionCenter;
using SelsaRen.SourceControl.Domain.Common;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Presentation.Database;
using SelsaRen.SourceControl.Presentation.Properties;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.Event;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using Newtonsoft.Json;
using SQLObject=SelsaRen.SourceControl.Domain.Common.SQLObject;

namespace SelsaRen.SourceControl.Presentation.ActionCenter.View
{
    #region Public Classes

	/// <summary>
	/// Action Center control
	/// </summary>
	public partial class ActionCenter
	{
        /// <summary>
        /// Marks every selected row for processing except static-data rows whose table is not
        /// linked and whose action is CommitToDatabase. Each such row shows its own info message
        /// and stays unchecked.
        /// </summary>
        private void CheckSelectedRowDifferencesForCommit(object sender, EventArgs e)
        {
            foreach (int rowHandle in gridViewDifferences.GetSelectedRows())
            {
                ActionCenterObject sqlObject = (ActionCenterObject) gridViewDifferences.GetRow(rowHandle);

                if (sqlObject.Type == SqlObjClass.StaticData &&
                    sqlObject.DatabaseColumn == GUIStrings.STATIC_DATA_TABLE_NOT_LINKED &&
                    sqlObject.ActionType == ActionType.CommitToDatabase)
                {
                    MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.STATIC_DATA_NOT_MAPPED_INFO);

                    continue;
                }

                ((ActionCenterObject) gridViewDifferences.GetRow(rowHandle)).CheckedForProcessing = true;
            }

            // The action arrow and comment panel are recomputed before the count label is updated;
            // RefreshData then makes the grid redraw the new CheckedForProcessing values.
            ApplyButtonActionArrowChange();
            EnableButtonsAndComment();
            lblChangesCount.Text = ActionCenterEventHelper.CountChanges(gridViewDifferences.RowCount, CheckedObjectsForActionCenter.Count());
            gridViewDifferences.RefreshData();
        }

		/// <summary>
		/// Resolves the conflict on m_aco, the object FocusRow last stored, so FocusRow must have
		/// run first. isLocal true keeps the database version by recording it as changed in the
		/// database and pushing it to source control. false takes the repository version and pushes
		/// it to the database. Exceptions are logged and rethrown.
		/// </summary>
		private void ChooseObjectFrom(bool isLocal)
		{
			try
			{
				if(isLocal)
				{
					m_aco.ChangeType = ChangeType.ChangedInDatabase;
					m_aco.ActionType = ActionType.CommitToSourceControl;
				}
				else
				{
					m_aco.ChangeType = ChangeType.ChangedOnRepository;
					m_aco.ActionType = ActionType.CommitToDatabase;
				}
                ChangeObjectDataAfterMerge(m_aco, isLocal);
				ManageMergeDiffWindows(true, true);
                CheckForProcessing();
			}
			catch(Exception ex)
			{
                AddinLogger.Instance.Exception(ex);
				throw;
			}
		}

		/// <summary>
		/// Forwards the selected branch text to ActiveBranchChanged subscribers. With no selected
		/// item the ToString call throws, and that exception is logged and rethrown.
		/// </summary>
		private void CmbActiveBranchSelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (ActiveBranchChanged != null)
				{
					ActiveBranchChanged(cmbActiveBranch.SelectedItem.ToString());
				}
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
				throw;
			}
		}

		/// <summary>
		/// Index 0 and index 1 each show one side of the merge/diff windows, and index 2 shows both
		/// for a merge. Any other index, including -1 after a reset, disables Resolve.
		/// </summary>
		private void CmbConflictSelectedItemChanged(object sender, EventArgs e)
		{
			try
			{
				switch (cmbConflict.SelectedIndex)
				{
					case 0://swap panels
						ManageMergeDiffWindows(true, false);
						btnResolve.Enabled = true;
						break;
					case 1://swap panels
						ManageMergeDiffWindows(false, true);
						btnResolve.Enabled = true;
						break;
					case 2://merge
						try
						{
							// Merge is refused as soon as any selected row is static data. The
							// combo is reset to its placeholder text and the method returns before
							// the windows change.
							foreach (int rowHandle in gridViewDifferences.GetSelectedRows())
							{
								SqlObjClass sqlObjectClass =
									((ActionCenterObject) gridViewDifferences.GetRow(rowHandle)).Type;
								if (sqlObjectClass == SqlObjClass.StaticData)
								{
									MetroMessage.Info(this, GUIStrings.MERGE_NOT_SUPPORTED);
									cmbConflict.SelectedIndex = -1;
									cmbConflict.Text = GUIStrings.CHOOSE_SOLUTION;
									btnResolve.Enabled = true;
									return;
								}
							}

							ManageMergeDiffWindows(true, true);
							btnResolve.Enabled = true;
							
							// Only the integrated tool has a merge panel to configure here.
							// ShowDiffAs equal to "Blocks" turns block mode on, and any other
							// value turns it off.
							if (Common.MergeDiff.Configuration.Configuration.INSTANCE.DefaultConflictResolutionTool == MergeTool.Integrated)
							{
								switch (ShowDiffAs)
								{
									case "Blocks":
										Common.MergeDiff.Configuration.Configuration.INSTANCE.UseBlocks = true;
										// In both branches, SetMergePanelSize is raised only while
										// the panel is forced visible and is lowered again
										// afterwards.
										MergeDiffTool.MergedSessionUI1.SetMergePanelSize = true;

										if (!Common.MergeDiff.Configuration.Configuration.INSTANCE.IsMergePanelVisible)
										{
											Common.MergeDiff.Configuration.Configuration.INSTANCE.IsMergePanelVisible = true;
										}

										MergeDiffTool.MergedSessionUI1.SetMergePanelSize = false;
										break;
									default:
										Common.MergeDiff.Configuration.Configuration.INSTANCE.UseBlocks = false;
										MergeDiffTool.MergedSessionUI1.SetMergePanelSize = true;

										if (!Common.MergeDiff.Configuration.Configuration.INSTANCE.IsMergePanelVisible)
										{
											Common.MergeDiff.Configuration.Configuration.INSTANCE.IsMergePanelVisible = true;
										}

										MergeDiffTool.MergedSessionUI1.SetMergePanelSize = false;
										break;
								}
							}
						}
						catch (Exception ex)
						{
							AddinLogger.Instance.Exception(ex);
							throw;
						}

						break;
					default:
						btnResolve.Enabled = false;
						break;
				}
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
				throw;
			}
		}

        /// <summary>
        /// Databases linked online commit through CommitChanges with the control's Comment value,
        /// while offline links use Commit with the comment argument. The boolean from InvokeSafe is
        /// the result.
        /// </summary>
        private bool CommitToSourceControl(List<CommitObject> changesForSC, String comment)
        {
            if (!LinkDatabaseInfo.IsLinkedInOffline)
            {
                return SourceControlDriver.Driver(LinkDatabaseInfo.SourceControlConnectionInfo).InvokeSafe(sc => sc.CommitChanges(changesForSC, Comment));
            }

            return SourceControlDriver.Driver(LinkDatabaseInfo.SourceControlConnectionInfo).InvokeSafe(sc => sc.Commit(changesForSC, comment));
        }
        
        /// <summary>
        /// Both items are tested independently. Errors are logged and not rethrown, so a failing
        /// action does not propagate out of the menu event.
        /// </summary>
        private void ContextMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			try
			{
				if(e.ClickedItem == contextChangeAction)
				{
					ChangeActionClick();
				}

                if(e.ClickedItem == contextAddMigrationScripts)
				{
                    AddMigrationScriptsClick(sender, e);
				}
				
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
			}
		}

        /// <summary>
        /// Can be called from another thread. When btnApply needs invoking, the call is re-posted
        /// on the UI thread with the same argument and the current call returns. true enables
        /// Resolve and the grid, false disables both.
        /// </summary>
        private void DisableControlsIfRefreshNeeded(bool enabled)
        {
            try
            {
                if (btnApply.InvokeRequired)
                {
                    btnApply.Invoke(new Action(() => { DisableControlsIfRefreshNeeded(enabled); }));
                    return;
                }

                btnResolve.Enabled = enabled;
                gridDifferences.Enabled = enabled;
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

		private void EnableButtonsAndComment()
		{
			try
			{
				// The comment panel shows only when ApplyButtonActionArrowChange returns true and
				// ShowComment is set; otherwise a visible panel is hidden.
				if(ApplyButtonActionArrowChange() && ShowComment)
				{
					if(!pnlComment.Visible)
					{
						ShowCommentBlock();
					}
				}
				else if(pnlComment.Visible)
				{
					HideCommentBlock();
				}

                if(!ApplyButtonActionArrowChange() && pnlComment.Visible)
                {
                    HideCommentBlock();
                }

                // Undo is offered only for the dedicated database model.
                btnUndo.Visible = LinkDatabaseInfo.DatabaseInfo.DatabaseModel == Common.SC.Enums.DatabaseModel.Dedicated;
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
				throw;
			}
		}

        /// <summary>
        /// Parses each path into an object type and keeps only ordinary objects, in input order.
        /// Paths that resolve to All, StaticData or Unknown are dropped; Unknown is the type
        /// GetMigrationScripts selects.
        /// </summary>
        private IEnumerable<string> ExcludeSpecialScripts(List<string> changesForDatabase)
        {
            List<string> changes = new List<string>();
            foreach (string path in changesForDatabase)
			{
                SqlObjClass sqlType;
                string sqlName;
                string sqlParent;
                Domain.Common.IO.GetObjectFromPath(path, out sqlType, out sqlName, out sqlParent);

                if (sqlType != SqlObjClass.All && sqlType != SqlObjClass.StaticData  && sqlType != SqlObjClass.Unknown)
                {
                    changes.Add(path);
                }
			}

            return changes;
        }

		/// <summary>
		/// A negative row means nothing is focused, so the conflict controls are hidden and the
		/// comparison is cleared with empty scripts. Exceptions here are logged and not rethrown.
		/// </summary>
		private void FocusRow()
		{
			try
			{
				int currentRow = GetGridCurrentRow();
				if(currentRow < 0)
				{
					HideConflictControls();
					CompareScripts(string.Empty, string.Empty, false);
					return;
				}
				
				ManageMergeDiffWindows(true, true);

				// The combo is reset to its placeholder on every focus change so that a choice
				// made for one row is not applied to another.
				cmbConflict.SelectedIndex = -1;
				cmbConflict.Text = GUIStrings.CHOOSE_SOLUTION;
				// A null ChangeType cell leaves the conflict controls as they were; only a
				// non-null value decides between showing and hiding them.
				if(GetCellValue(currentRow, GridColumns.ChangeType.ToString()) != null)
				{
					if((ChangeType)GetCellValue(currentRow,GridColumns.ChangeType.ToString()) == ChangeType.Conflict)
					{
						MergeDiffTool.ShowSeparator(false);
						pnlConflict.Visible = true;
                        // FromArgb with alpha 200 gives the conflict panel a partly transparent
                        // background.
                        pnlConflict.BackColor = Color.FromArgb(200, 239, 217, 72);
						lblResolve.Visible = true;
						cmbConflict.Visible = true;
						btnResolve.Visible = true;
						lblConflictExplanation.Visible = true;
					}
					else
					{
						HideConflictControls();
					}
				}
				
				// m_aco is the object that ChooseObjectFrom and the conflict actions later work
				// on.
				m_aco = (ActionCenterObject)gridViewDifferences.GetRow(currentRow);
			    GridExDifferencesSelection?.Invoke(new ActionCenterObject());
            }
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
			}
		}

		/// <summary>
		/// Rewrites each action item's description with StringWithSpaces. ChangeActionType compares
		/// cell display text against strings made by the same helper, so both must keep using it.
		/// </summary>
		private void FormatActionNames()
		{
			try
			{
				//needs to be presented for the GUI
				foreach (ImageComboBoxItem item in repoItemAction.Items)
				{
                    item.Description = ActionCenterEventHelper.StringWithSpaces(item.Description);
				}
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
			}
		}

		private void FormatAndPopulateStatusBar()
        {
            try
            {
                string reposatoryPath;
                string database = LinkDatabaseInfo.DatabaseInfo.CurrentSession.ServerName;
                string databaseName = LinkDatabaseInfo.DatabaseInfo.CurrentSession.DatabaseName;

                // For named instances, only the part after the first backslash is kept. Server
                // "srv\SQLEXPRESS" with database "Sales" gives "SQLEXPRESS\Sales", while server
                // "srv" gives "srv\Sales".
                if(database.Contains("\\"))
                {
                    reposatoryPath = database.Split('\\')[1] + "\\" + databaseName;
                }
                else
                {
                    reposatoryPath = database + "\\" + databaseName;
                }

                statusRepositoryPath.AutoSize = DevExpress.XtraBars.BarStaticItemSize.Content;

                SourceControlConnectionInfo connectionInfo = LinkDatabaseInfo.SourceControlConnectionInfo;
                statusDatabase.Caption = reposatoryPath;
                statusModel.Caption = LinkDatabaseInfo.DatabaseInfo.DatabaseModel == Common.SC.Enums.DatabaseModel.Dedicated ? "Dedicated" : "Shared";
                statusScSystem.Caption = connectionInfo.SourceControlType.ToString();

                statusDatabase.SuperTip = UIHelper.Instance.SetSuperTip(GUIStrings.DATABASE);
                statusModel.SuperTip = UIHelper.Instance.SetSuperTip(GUIStrings.DEVELOPMENT_MODEL);
                statusScSystem.SuperTip = UIHelper.Instance.SetSuperTip(GUIStrings.SC_SYSTEM);

                // A non-empty Depot selects the depot layout, where the path item shows the host.
                // Otherwise the path item shows the repository path and the depot item is hidden.
                if(!String.IsNullOrEmpty(connectionInfo.Depot))
                {
                    statusDepot.Visibility = BarItemVisibility.Always;
                    statusDepot.Caption = connectionInfo.Depot;
                    statusDepot.SuperTip = UIHelper.Instance.SetSuperTip(GUIStrings.DEPOT);
                    statusDepot.Glyph = SelsaRen.Common.UI.IconsExtensions.Small(Common.UI.Icons.Server,
                        Common.UI.Overlays.Lock, Common.UI.OverlayDock.BottomRight, Common.UI.OverlaySize.Overlay100,
                        Common.UI.BackColorType.Status);
                    statusRepositoryPath.SuperTip = UIHelper.Instance.SetSuperTip(GUIStrings.HOST);
                    statusRepositoryPath.Caption = connectionInfo.Host;
                }
                else
                {
                    statusRepositoryPath.SuperTip = UIHelper.Instance.SetSuperTip(GUIStrings.REPOSITORY_PATH);

                    string relativeProjectPath = connectionInfo.RelativeProjectPath;

                    if (!string.IsNullOrEmpty(relativeProjectPath))
                    {
                        // The trailing slash is trimmed before joining, so "root/" plus "proj"
                        // gives "root/proj" rather than "root//proj".
                        statusRepositoryPath.Caption = string.Format(
                            connectionInfo.RepositoryPath.TrimEnd('/') + "/" + relativeProjectPath);
                    }
                    else
                    {
                        statusRepositoryPath.Caption = connectionInfo.RepositoryPath;
                    }

                    // Repositories using the file protocol are shown with backslashes.
                    if(connectionInfo.Protocol == SourceControlConnectionProtocol.File)
                    {
                        statusRepositoryPath.Caption = statusRepositoryPath.Caption.Replace("/", "\\");
                    }

                    statusDepot.Visibility = BarItemVisibility.Never;
                }

                // When the system supports work item association, the collection item appears and
                // shows ActiveBranch.
                bool isWorkItemSupported = SourceControlDriver.Driver(connectionInfo).InvokeSafe(sc => sc.SupportWorkItemAssociation());
                if (isWorkItemSupported)
                {
                    statusCollection.Visibility = BarItemVisibility.Always;
                    statusCollection.Caption = connectionInfo.ActiveBranch;
                    statusCollection.SuperTip = UIHelper.Instance.SetSuperTip("Collection");
                    statusCollection.Glyph = SelsaRen.Common.UI.IconsExtensions.Small(Common.UI.Icons.Hopper,
                        Common.UI.BackColorType.Status);
                }
                else
                {
                    statusCollection.Visibility = BarItemVisibility.Never;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the status bar may stay partly filled.
                AddinLogger.Instance.Exception(ex);
            }
        }

		/// <summary>
		/// Builds the action images once and caches them in m_actionImageCollection, and later
		/// calls return the cache. Images are added in Enum.GetValues order, so position i holds
		/// the image for the i-th value that call yields. On failure the error is logged and null
		/// is returned.
		/// </summary>
		private ImageCollection GetActionImageCollection()
		{
			try
			{
				if(m_actionImageCollection != null)
				{
					return m_actionImageCollection;
				}

				ImageCollection ic = new ImageCollection();
				foreach (ActionType type in Enum.GetValues(typeof(ActionType)))
				{
					ic.AddImage(GetActionImageIndex(type));
				}

				return m_actionImageCollection = ic;
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
			}

			return null;
		}

		private Image GetActionImageIndex(ActionType type)
		{
			try
			{
				switch(type)
				{
					case ActionType.CommitToSourceControl:
						return Common.UI.IconsExtensions.Small(Common.UI.Icons.ArrowLeft,
							Common.UI.BackColorType.Grid);
					case ActionType.CommitToDatabase:
						return Common.UI.IconsExtensions.Small(Common.UI.Icons.ArrowRight,
							Common.UI.BackColorType.Grid);
					case ActionType.CommitBoth:
						return Common.UI.IconsExtensions.Small(Common.UI.Icons.ArrowLeftRight,
							Common.UI.BackColorType.Grid);
					// The pending-resolution icon follows the first bound object that is either a
					// remote conflict (UpdatableSourceControlConflict) or a local conflict; with
					// neither, the local conflict icon is used. Because the collection is cached,
					// this icon reflects the rows bound when it was first built.
					case ActionType.PendingResolution:

						foreach (var o in m_bindingSource)
						{
							ActionCenterObject actionObject = (ActionCenterObject) o;
							if (actionObject.ChangeType == ChangeType.UpdatableSourceControlConflict) //remote conflict
							{
								return Common.UI.IconsExtensions.Small(Common.UI.Icons.BookWarning,
									Common.UI.BackColorType.Grid);
							}
							else if (actionObject.ChangeType == ChangeType.Conflict)
							{
								return Common.UI.IconsExtensions.Small(Common.UI.Icons.BookShield,
									Common.UI.BackColorType.Grid);
							}
						}

						return Common.UI.IconsExtensions.Small(Common.UI.Icons.BookShield,
							Common.UI.BackColorType.Grid);
					default:
						return Common.UI.IconsExtensions.Small(Common.UI.Icons.BookQuestion,
							Common.UI.BackColorType.Grid);
				}
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
				throw;
			}
		}

		/// <summary>
		/// Returns the formatted text shown in the cell, whereas GetCellValue returns the
		/// underlying value.
		/// </summary>
		private string GetCellText(int rowHandle, string column)
		{
			try
			{
				return gridViewDifferences.GetRowCellDisplayText(rowHandle, column);
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
				throw;
			}
		}

		private object GetCellValue(int rowHandle, string column)
		{
			try
			{
				return gridViewDifferences.GetRowCellValue(rowHandle, column);
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
				throw;
			}
		}

		/// <summary>
		/// Gets change type
		/// </summary>
		/// <param name="changeType">Changes type from engine</param>
		/// <returns>Change type</returns>
		private CommitChangeType GetCommitChangeType(ChangeType changeType)
		{
			// Added, removed and changed map to Add, Delete and Modify whichever side the change
			// came from. Conflicts and any other change type give None.
			switch (changeType)
			{
				case ChangeType.AddedInDatabase:
				case ChangeType.AddedOnRepository:
					return CommitChangeType.Add;
				case ChangeType.RemovedFromDatabase:
				case ChangeType.RemovedFromRepository:
					return CommitChangeType.Delete;
				case ChangeType.ChangedInDatabase:
				case ChangeType.ChangedOnRepository:
					return CommitChangeType.Modify;
				default:
					return CommitChangeType.None;
			}
		}

		/// <summary>
		/// Deserializes migration script objects 
		/// </summary>
		/// <param name="migScriptsSerialized">Migration script objects</param>
		/// <param name="syncScriptsPost">Scripts deployed after synchronization</param>
		/// <returns>Scripts deployed before synchronization</returns>
		private Dictionary<string,string> GetDeserializedScripts(IEnumerable<ActionCenterObject> migScriptsSerialized, out Dictionary<string,string> syncScriptsPost)
		{
			// Each existing script file holds a JSON MigrationScriptContent. DeploymentOrder 0
			// puts a script in the pre-synchronization set and any other value puts it in the post
			// set. Missing files are skipped, and a later script with the same Name replaces an
			// earlier one.
			syncScriptsPost = new Dictionary<string, string>();
			var syncScriptsPre = new Dictionary<string, string>();

			foreach(string path in migScriptsSerialized.Select(o => o.RemoteScriptPath))
			{
				if(File.Exists(path))
				{
					MigrationScriptContent migScripts = JsonConvert.DeserializeObject<MigrationScriptContent>(Domain.Common.IO.ReadFile(path));
                    if (migScripts.DeploymentOrder == 0)
                    {
                        syncScriptsPre[migScripts.Name] = migScripts.Script;
                    }
                    else
                    {
					    syncScriptsPost[migScripts.Name] = migScripts.Script;
                    }
				}
			}

            return syncScriptsPre;
		}

		/// <summary>
		/// Maps the focused ActionCenterObject back to its row handle. FocusRow treats a negative
		/// result as no focused row.
		/// </summary>
		private int GetGridCurrentRow()
		{
			try
			{
				ActionCenterObject aco = gridViewDifferences.GetFocusedRow() as ActionCenterObject;
				return gridViewDifferences.DataController.FindRowByRowValue(aco, -1);
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
				throw;
			}
		}

		/// <summary>
		/// Gets migration scripts from action center data source
		/// </summary>
		/// <returns>migration scripts</returns>
		private IEnumerable<ActionCenterObject> GetMigrationScripts()
		{
			// Migration scripts are rows of Unknown type that are checked and headed for the
			// database through CommitToDatabase or CommitBoth. The query is lazy, so it reflects
			// the data source at the time it is enumerated.
			return GetActionCenterDataSource()
				.Where(o => o.Type == SqlObjClass.Unknown
				                                               && o.CheckedForProcessing
				                                               && (o.ActionType == ActionType.CommitToDatabase || o.ActionType == ActionType.CommitBoth));
		}

		/// <summary>
		/// Gets text added on GET/PULL operations
		/// </summary>
		/// <param name="staticSyncScript">Path to synchronization script of static data</param>
		/// <param name="result">SyncResult object</param>
		private void GetStaticDataSummary(string staticSyncScript, SelsaRen.SourceControl.Domain.SyncResult result)
		{
			Sql2005Table st = new Sql2005Table();
			Sql2005Column sc = new Sql2005Column();
			string tableName = string.Empty;
			string name;

			// Each keyword is tested independently and without regard to case. A script containing
			// "INSERT" and "delete" therefore adds two summaries, Insert then Delete.
			if(staticSyncScript.ToLower().Contains("update"))
			{
				name = "Update table " + tableName;
				result.Summaries.Add(new Summary(name,"Update",st,sc));
			}

			if(staticSyncScript.ToLower().Contains("insert"))
			{
				name = "Insert into table " + tableName;
				result.Summaries.Add(new Summary(name,"Insert",st,sc));
			}

			if(staticSyncScript.ToLower().Contains("delete"))
			{
				name = "Delete from table " + tableName;
				result.Summaries.Add(new Summary(name,"Delete",st,sc));
			}
		}

		/// <summary>
		/// Toggles the action only for clicks on the action column. A right click while the action
		/// column is focused is ignored.
		/// </summary>
		private void GridViewDifferencesClick(object sender, RowClickEventArgs e)
		{
			try
			{
				MouseEventArgs mouseEvent = e;
				int currentRow = GetGridCurrentRow();

                // The action text is read before the checks because ChangeActionType switches on
                // the cell's current display text.
                string action = GetCellText(currentRow, GridColumns.ActionType.ToString());

                if (gridViewDifferences.FocusedColumn.FieldName == GridColumns.ActionType.ToString() && mouseEvent.Button == MouseButtons.Right)
				{
					return;
				}

                var info = gridViewDifferences.CalcHitInfo(mouseEvent.Location);
                if (info != null && info.Column != colActionType)
                {
                    return;
                }

                // The sensor is constructed and disposed at once, before the toggle is applied.
                new FeatureSensor("Forms.ActionCenter", "ActionType_changed", null).Dispose();
                ChangeActionType(action, currentRow);
			}
			catch (Exception ex)
			{
				AddinLogger.Instance.Exception(ex);
			}
		}

        /// <summary>
        /// Swaps push and pull. A row showing the push text becomes CommitToDatabase, a row showing
        /// the pull text becomes CommitToSourceControl, and any other text leaves the row
        /// unchanged. The static-data link marker is then added or removed to match the new
        /// direction.
        /// </summary>
        private void ChangeActionType(string action, int currentRow)
        {
            string pullAction = ActionCenterEventHelper.StringWithSpaces(ActionType.CommitToDatabase.ToString());
            string pushAction = ActionCenterEventHelper.StringWithSpaces(ActionType.CommitToSourceControl.ToString());

            if (action == pushAction)
            {
                SetCellValue(currentRow, GridColumns.ActionType.ToString(), ActionType.CommitToDatabase);
                SetStaticDataLinkFromDatabaseColumn(currentRow);
                return;
            }

            if (action == pullAction)
            {
                SetCellValue(currentRow, GridColumns.ActionType.ToString(), ActionType.CommitToSourceControl);
                RemoveStaticDataLinkToDatabaseColumn(currentRow);
            }
        }

        /// <summary>
        /// For each selected static-data row with an empty DatabaseColumn, writes the not-linked
        /// marker into the current row's DatabaseColumn cell. CheckSelectedRowDifferencesForCommit
        /// later tests that marker to skip the row.
        /// </summary>
        private void SetStaticDataLinkFromDatabaseColumn(int currentRow)
        {
            foreach (int rowHandle in gridViewDifferences.GetSelectedRows())
            {
                ActionCenterObject sqlObject = (ActionCenterObject) gridViewDifferences.GetRow(rowHandle);

                if (sqlObject.Type == SqlObjClass.StaticData &&
                    sqlObject.DatabaseColumn == string.Empty)
                {
                    SetCellValue(currentRow, GridColumns.DatabaseColumn.ToString(),
                        GUIStrings.STATIC_DATA_TABLE_NOT_LINKED);
                }
            }
        }

        /// <summary>
        /// Reverses the marker. For each selected static-data row carrying the not-linked marker,
        /// the current row's DatabaseColumn cell is cleared.
        /// </summary>
        private void RemoveStaticDataLinkToDatabaseColumn(int currentRow)
        {
            foreach (int rowHandle in gridViewDifferences.GetSelectedRows())
            {
                ActionCenterObject sqlObject = (ActionCenterObject) gridViewDifferences.GetRow(rowHandle);

                if (sqlObject.Type == SqlObjClass.StaticData &&
                    sqlObject.DatabaseColumn == GUIStrings.STATIC_DATA_TABLE_NOT_LINKED)
                {
                    SetCellValue(currentRow, GridColumns.DatabaseColumn.ToString(),string.Empty);
                }
            }
        }
	}
	#endregion
}
