/*
 * Runs the Object Explorer actions for a single database object: check in, check out, lock, undo
 * checkout, viewing the change log, and toggling whether the object is included in the mapping.
 * Each action first resolves the DatabaseMappingInfo for the node's server and database through
 * WrapperContainer. Check-ins and reverts go through the shared CommitPageFunctionality.
 * Check-out, lock and undo instead run an SsmsHelper query against the system-objects connection,
 * and check-out and lock then write the new status into CacheCore and redraw the node icon. When
 * the action center is visible it is told afterwards whether it needs a refresh. Most failures are
 * logged and shown to the user as a warning, and the Initializer busy indicator is stopped in
 * finally blocks so it never outlives the action.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControl.Ssms.MenuFunctionalities;
using SelsaRen.SourceControl.Ssms.MonitorObjects;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlTool.Options.Internal;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI.Forms;
using SelsaRen.SourceControlUI.UI.Forms.Utility;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using GuiStrings = SelsaRen.SourceControl.Ssms.Properties.GuiStrings;

namespace SelsaRen.SourceControl.Ssms
{
	/// <summary>
	/// Holds the commit page functionality and its window, which every entry point shares; the
	/// class keeps no other state, so each call starts from what WrapperContainer returns for the
	/// node.
	/// </summary>
	internal class CheckinFunctionality
	{
		#region Private Members

		/// <summary>
		/// Used to commit or revert a single object and to reach the action center. ActionCenter
		/// may be null, so callers check it before any use.
		/// </summary>
		private readonly CommitPageFunctionality m_commitPageFunctionality;
		/// <summary>
		/// Passed to Utility.IsAcVisible to decide whether the action center is on screen; it is
		/// kept as a plain object and never cast here.
		/// </summary>
		private readonly object m_commitPageWindow;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CheckinFunctionality" /> class.
		/// </summary>
		/// <param name="commitPageFunctionality">The commit page functionality.</param>
		/// <param name="commitPageWindow">The commit page window.</param>
		public CheckinFunctionality(CommitPageFunctionality commitPageFunctionality, object commitPageWindow)
		{
			m_commitPageFunctionality = commitPageFunctionality;
			m_commitPageWindow = commitPageWindow;
		}

		#endregion

		#region Internal Functions

		/// <summary>
		/// Invokes CheckIn process, obtain comment for objects, invokes commit method for the given objects
		/// </summary>
		/// <param name="context">Context.</param>
		internal void InvokeCheckIn(SsmsNodeContext context)
		{
			try
			{
				// Becomes true either when the comment dialog returns OK or when no dialog is
				// needed; the commit runs only in those two cases, so cancelling the dialog
				// commits nothing.
				bool isValidComment = false;
				string comment = string.Empty;
				DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);

				//show dialog for offline commit
				if (ApplicationOptions.Instance.Public.SourceControlPublic.OfflineCommitMessageShow &&
					 !dmi.RepoConnectionChecker.RepositoryConnectionAvailable && Utility.IsCurrentSCSystemDistributed(dmi))
				{
					// The offline warning appears only when the option is on, the repository
					// cannot be reached and the source control system is distributed.
					using (DontShowAgainForm dlgOfflineMsg = new DontShowAgainForm(GuiStrings.WORK_OFFLINE_COMMIT_MESSAGE, true, true, MessageBoxIcon.Asterisk))
					{
						var oflineCommitResult = dlgOfflineMsg.ShowDialog(ServiceCache.MainShellWindow);
						// Unticking "show again" writes the option back and saves it, so later
						// check-ins skip this dialog.
						if (dlgOfflineMsg.ShowAgain == false)
						{
							ApplicationOptions.Instance.Public.SourceControlPublic.OfflineCommitMessageShow = dlgOfflineMsg.ShowAgain;
							ApplicationOptions.Instance.Save();
						}

						//try to reconnect if Yes clicked
						if (oflineCommitResult == System.Windows.Forms.DialogResult.Yes)
						{
							// Yes means reconnect instead of committing; the check-in ends here
							// and must be invoked again. Any other answer falls through and
							// commits while offline.
							m_commitPageFunctionality.TryToReconnectToRepository(dmi);
							return;
						}
					}
				}

				// The busy indicator runs while the mapping and options are read. It is stopped
				// before the modal comment form opens, and the finally block stops it on every
				// other path.
				Initializer.Text = GuiStrings.INITIALIZING;
				Initializer.Start();
				//open comment dialog form for source control which is server based
				if (!SsmsCommandTarget.IsWorkingFolderAsRepository(dmi.DatabaseSCConnectionInfo.SourceControlType) && ApplicationOptions.Instance.Public.SourceControlPublic.ShowCommentBlock)
				{
					// For example, schema "dbo" and name "Orders" give "dbo.Orders"; an empty
					// schema shows the bare name.
					string nameToShow = string.IsNullOrEmpty(context.Schema) ? context.Name : context.Schema + "." + context.Name;

					using (InputCommentForm commentForm = new InputCommentForm(nameToShow, context.ObjectType, dmi.GetMaxCommentLength))
					{
						commentForm.CommentRequired = ApplicationOptions.Instance.Public.SourceControlPublic.RequireComment;

						if (Initializer.Started)
						{
							Initializer.Stop();
						}

						if (commentForm.ShowDialog(ServiceCache.MainShellWindow) == DialogResult.OK)
						{
							comment = commentForm.Comment;
							isValidComment = true;
						}
					}
				}
				else
				{
					// Working-folder repositories, or a hidden comment block, commit straight away
					// with an empty comment.
					isValidComment = true;
				}

				if (isValidComment)
				{
					// Passes true for a check-in; InvokeUndoCheckOut calls the same method with
					// false and an empty comment.
					m_commitPageFunctionality.ManageChangesSingle(context, comment, true);
					//update action center after single commit
					if (m_commitPageFunctionality.ActionCenter != null)
					{
						SetActionCenterMessageAfterSingleCommit(context);
					}
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Exception in InvokeCheckIn", ex);
				// Puts a line break after "with message" so the inner message starts on its own
				// line, e.g. "failed with message X" becomes "failed with message: \r\n X".
				var message = ex.Message.Replace("with message", "with message: \r\n");
				MetroMessageSC.Warning(ServiceCache.MainShellWindow, message, MessageBoxButtons.OK);
			}
			finally
			{
				// Also covers the early return after the reconnect attempt and a cancelled comment
				// dialog.
				if (Initializer.Started)
				{
					Initializer.Stop();
				}
			}
		}


		/// <summary>
		/// Invokes CheckOut process, sets status of objects to CheckedOut
		/// </summary>
		/// <param name="context">Context.</param>
		internal void InvokeCheckOut(SsmsNodeContext context)
		{
			try
			{
				var dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
				var currentSession = dmi.CurrentSession;

				// && binds tighter than ||, so this proceeds when: the object is not edited and
				// not checked out; it is not edited but checked out by another user and the user
				// answers Yes; it is edited by the same user or with no recorded user; or it is
				// edited by another user and the user answers Yes. An object checked out by the
				// current user but not edited matches no branch, so nothing happens. The dialogs
				// open only when the conditions before them hold.
				if (!SsmsHelper.IsEdited && (!SsmsHelper.IsCheckedOut
					|| SsmsHelper.IsCheckedOut && !SsmsHelper.IsTheSameUser()
					&& ShowDialogResult(string.Format(GuiStrings.OBJECT_WAS_CHECKED_OUT_CHECKOUT_LOCK, SsmsHelper.DatabaseUser, "check out")) == System.Windows.Forms.DialogResult.Yes)
					||
					SsmsHelper.IsEdited && (SsmsHelper.IsTheSameUser() || SsmsHelper.UserIsEmpty() || (!SsmsHelper.IsTheSameUser() && ShowDialogResult(string.Format(GuiStrings.OBJECT_WAS_EDITED, SsmsHelper.DatabaseUser, "check out")) == System.Windows.Forms.DialogResult.Yes)))
				{
					IObjectMappingInfo objectMappingInfo = WrapperContainer.GetObject(context);

					var connectionString = dmi.ConnectionStringForSystemObjects;
					var soDataContext = new SqlDataContext(connectionString);

					// The session login, upper-cased, is recorded as the owner of the check-out.
					SsmsHelper.CheckOutQuery(currentSession.Login.ToUpper(), objectMappingInfo, soDataContext);

					//set base model action
					MapCurrentDbObjects(MappedStatus.CheckedOutSelf, objectMappingInfo);
				}
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Exception in InvokeCheckOut", ex);
				var message = ex.Message.Replace("with message", "with message: \r\n");
				MetroMessageSC.Warning(ServiceCache.MainShellWindow, message, MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Invokes Lock process, sets status of objects to Locked
		/// </summary>
		/// <param name="context">Context.</param>
		internal void InvokeLock(SsmsNodeContext context)
		{
			try
			{
				var dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
				var currentSession = dmi.CurrentSession;

				// Unlike check-out, locking goes ahead for an object that is not checked out or is
				// checked out by the current user. It stops only when another user holds it and
				// the user declines.
				if (!SsmsHelper.IsEdited)
				{
					if (SsmsHelper.IsCheckedOut && !SsmsHelper.IsTheSameUser()
					&& ShowDialogResult(string.Format(GuiStrings.OBJECT_WAS_CHECKED_OUT_CHECKOUT_LOCK, SsmsHelper.DatabaseUser, "lock")) != System.Windows.Forms.DialogResult.Yes)
					{
						return;
					}

				}
				else
				{
					// For an edited object, the question is asked only when the editor is a
					// different user; any answer other than Yes cancels the lock.
					if (!SsmsHelper.IsTheSameUser()
					&& ShowDialogResult(string.Format(GuiStrings.OBJECT_WAS_EDITED, SsmsHelper.DatabaseUser, "lock")) != System.Windows.Forms.DialogResult.Yes)
					{
						return;
					}
				}

				var connectionString = dmi.ConnectionStringForSystemObjects;
				var soDataContext = new SqlDataContext(connectionString);
				IObjectMappingInfo objectMappingInfo = WrapperContainer.GetObject(context);

				// On success the cached status becomes LockedAndCheckedOutSelf and the node icon
				// is redrawn.
				SsmsHelper.LockQuery(currentSession.Login.ToUpper(), objectMappingInfo, soDataContext);

				//set base model action
				MapCurrentDbObjects(MappedStatus.LockedAndCheckedOutSelf, objectMappingInfo);
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Exception in InvokeLock", ex);
				var message = ex.Message.Replace("with message", "with message: \r\n");
				MetroMessageSC.Warning(ServiceCache.MainShellWindow, message, MessageBoxButtons.OK);
			}
		}

		/// <summary>
		/// Invokes UndoCheckOut process, sets status of objects to UndoCheckedOut
		/// </summary>
		/// <param name="context">Context.</param>
		internal void InvokeUndoCheckOut(SsmsNodeContext context)
		{
			try
			{
				var dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
				var currentSession = dmi.CurrentSession;
				// Set only for an unedited object. It makes the undo query run with an empty owner
				// instead of the current login.
				bool createNew = false;

				if (!SsmsHelper.IsEdited)
				{
					createNew = true;
				}
				else if (ShowDialogResult(GuiStrings.UNDO_CHANGES) == DialogResult.Yes)
				{
					// An edited object is first reverted through ManageChangesSingle, but only
					// after the user confirms; the undo query below runs either way.
					m_commitPageFunctionality.ManageChangesSingle(context, string.Empty, false);
					//update action center after single commit
					if (m_commitPageFunctionality.ActionCenter != null)
					{
						SetActionCenterMessageAfterSingleCommit(context);
					}
				}

				// This point is reached on every non-exception path, including an edited object
				// whose revert the user declined; in that case the owner stays the upper-cased
				// login.
				IObjectMappingInfo objectMappingInfo = WrapperContainer.GetObject(context);

				string owner = currentSession.Login.ToUpper();
				if (createNew)
				{
					owner = string.Empty;
				}

				var connectionString = dmi.ConnectionStringForSystemObjects;
				var soDataContext = new SqlDataContext(connectionString);

				SsmsHelper.UndoCheckOutQuery(owner, objectMappingInfo, soDataContext);
			}
			catch (Exception ex)
			{
				LogHelper.LogException("Exception in InvokeUndoCheckOut", ex);
				var message = ex.Message.Replace("with message", "with message: \r\n");
				MetroMessageSC.Warning(ServiceCache.MainShellWindow, message, MessageBoxButtons.OK);
			}
			finally
			{
				// This method never starts the busy indicator; the check only stops it if it is
				// still running on exit.
				if (Initializer.Started)
				{
					Initializer.Stop();
				}
			}
		}

		/// <summary>
		/// Invokes Logging window
		/// </summary>
		/// <param name="nodeContext">node context</param>
		internal void InvokeViewLogging(SsmsNodeContext nodeContext)
		{
			try
			{
				var dmi = WrapperContainer.GetDatabaseMapping(nodeContext.Server, nodeContext.Database);

				// Copies the node's connection string and points InitialCatalog at the node's
				// database.
				var builderFront = new SqlConnectionStringBuilder(nodeContext.ConnectionString) { InitialCatalog = nodeContext.Database };

				// The connection is handed to ViewLoggingForm unopened; opening it is left to the
				// form.
				SqlConnection connection = new SqlConnection(builderFront.ConnectionString);

				string query;
				Dictionary<string, SqlObjClass> filter = new Dictionary<string, SqlObjClass>();
				// A database node filters the shared log table by database name only. Any other
				// node filters by object name, schema and database, and also fills the filter map.
				if (nodeContext.NodeType == "Database")
				{
					// Table and column names come from resources and from the mapping's
					// system-objects database. Only the values are escaped, by doubling quotes,
					// e.g. O'Brien becomes O''Brien.
					query = string.Format("SELECT * FROM {0}.{1}.{2} WHERE {3} = N'{4}'",
						dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects, SelsaRen.Common.SC.Properties.Resource.SHARED_SCHEMA_NAME, SelsaRen.Common.SC.Properties.Resource.SHARED_LOG_TABLE_NAME,
						SelsaRen.Common.SC.Properties.Resource.COL_DATABASENAME, EscapeSqlLiteral(nodeContext.Database));
				}
				else
				{
					query = string.Format("SELECT * FROM {0}.{1}.{2} WHERE {3} = N'{4}' AND {5} = N'{6}' AND {7} = N'{8}'",
					dmi.DatabaseSCConnectionInfo.DatabaseForSysObjects, SelsaRen.Common.SC.Properties.Resource.SHARED_SCHEMA_NAME, SelsaRen.Common.SC.Properties.Resource.SHARED_LOG_TABLE_NAME,
					SelsaRen.Common.SC.Properties.Resource.COL_OBJNAME, EscapeSqlLiteral(nodeContext.Name), SelsaRen.Common.SC.Properties.Resource.COL_SCHEMANAME, EscapeSqlLiteral(nodeContext.Schema), SelsaRen.Common.SC.Properties.Resource.COL_DATABASENAME, EscapeSqlLiteral(nodeContext.Database));

					// The filter is keyed by "schema.name", or by the bare name when there is no
					// schema, and maps to the object's type; it stays empty for a database node.
					if (string.IsNullOrEmpty(nodeContext.Schema))
						filter.Add(nodeContext.Name, nodeContext.ObjectType);
					else
						filter.Add(nodeContext.Schema + "." + nodeContext.Name, nodeContext.ObjectType);
				}

				using (ViewLoggingForm viewLog = new ViewLoggingForm(connection, query, filter))
				{
					viewLog.ShowDialog(ServiceCache.MainShellWindow);
				}
			}
			catch (Exception ex)
			{
				// Failures here are only logged; no message is shown.
				LogHelper.LogException("InvokeViewLogging failed with:", ex);
			}
		}

		/// <summary>
		/// Invokes dmi for database object.
		/// </summary>
		/// <param name="context">The node context.</param>
		/// <param name="nt">The node tracker.</param>
		internal void InvokeSingleObjectMappings(SsmsNodeContext context, NodeTrackerBase nt)
		{
			try
			{
				DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);

				// The busy indicator covers the mapping lookup. The early-return path, the stop
				// after the lookup, the catch block and the finally block all stop it.
				Initializer.Text = "Performing actions...";
				Initializer.Start();

				// In a shared database model, an object that cannot be linked is left unchanged
				// and the user gets an informational message.
				if (SsmsHelper.IsDatabaseModelShared(context) && !SsmsHelper.CanObjectBeLinked(context))
				{
					if (Initializer.Started)
						Initializer.Stop();

					var message = GuiStrings.EXCLUDED_MESSAGE;
					MetroMessageSC.Info(message);
					return;
				}

				GenericObjectsCollection itemCollection;
				bool isSchema = false;
				ObjectItem<GenericClass> objectItem;
				// Schema nodes are matched on Owner against the node name in the schema
				// collection; other objects match on Name and Owner against the node's name and
				// schema. FirstOrDefault yields null when the object is not mapped, and then
				// nothing further happens.
				if (context.ObjectType == SqlObjClass.Schema)
				{
					itemCollection = dmi.Map.FilteredSchemaCollection;
					isSchema = true;
					objectItem = itemCollection.Where(t => @t.Owner == context.Name).FirstOrDefault();
				}
				else
				{
					itemCollection = dmi.Map.FilteredObjectsCollection;
					objectItem = itemCollection.Where(t => @t.Name == context.Name && @t.Owner == context.Schema)
						.FirstOrDefault();
				}

				if (Initializer.Started)
				{
					Initializer.Stop();
				}

				if (objectItem != null)
				{
					string searchPath;
					// Captures the state before the toggle; it later decides which list is
					// searched to set RefreshActionCenter.
					bool IsChecked = objectItem.IsChecked;
					objectItem.IsChecked = !objectItem.IsChecked;

					//copy into other collection to avoid problems with selection
					GenericObjectsCollection copiedCollection = new GenericObjectsCollection();

					foreach (ObjectItem<GenericClass> itemToCopy in itemCollection)
					{
						copiedCollection.Add(itemToCopy);
					}

					// The copied collection goes back to the map through the setter matching the
					// kind of item that was toggled.
					if (isSchema)
					{
						dmi.Map.FilteredSchemas(copiedCollection);
					}
					else
					{
						dmi.Map.FilteredObjects(copiedCollection);
					}

					//remove and add event arg
					List<SourceControlOptionsInternal.DmiEventArgs> metadaDmitList = new List<SourceControlOptionsInternal.DmiEventArgs>();

					// The excluded-types handler runs only when one is subscribed. Its event args
					// are collected so the metadata reload gets the same server and database pair;
					// with no handler the reload list is empty.
					if (ApplicationOptions.Instance.Internal.SourceControlInternal.OnExcludedSupportedTypesChanged != null)
					{
						//here is necessary server and database for removing list
						SourceControlOptionsInternal.DmiEventArgs e = new SourceControlOptionsInternal.DmiEventArgs(dmi.DatabaseInfo.ServerName, dmi.DatabaseInfo.DatabaseName);
						ApplicationOptions.Instance.Internal.SourceControlInternal.OnExcludedSupportedTypesChanged(dmi.Map, e);
						metadaDmitList.Add(e);
					}

					//metadata reload
					ApplicationOptions.Instance.Internal.SourceControlInternal.OnNeedsReloadMetadata(new List<SourceControlOptionsInternal.DmiEventArgs>(metadaDmitList), EventArgs.Empty);

					// start - select node in OE
					IObjectExplorerService objectExplorer = SsmsCommandTarget.GetObjectExplorerService();

					//Get Treeview
					TreeView treeView = Utility.GetTreeView(objectExplorer);

					//Get Node to select
					if (string.IsNullOrEmpty(objectItem.Owner))
					{
						// An item with no owner is looked up by its bare name.
						searchPath = objectItem.Name;
					}
					else
						if (string.IsNullOrEmpty(objectItem.Name))
						{
							// A schema item has an owner but no name, so its owner alone is the
							// node text, e.g. "Sales".
							searchPath = objectItem.Owner;
						}
						else
						{
							// For example, owner "dbo" and name "Orders" search for node text
							// "dbo.Orders".
							searchPath = objectItem.Owner + "." + objectItem.Name;
						}

					// Requiring "\" + database + "\" in FullPath limits the match to nodes under
					// this database, so a same-named object in another database on the server is
					// not picked.
					List<TreeNode> node =
						 treeView.FlattenTree().Where(n => n.Text == searchPath && n.FullPath.Contains("\\" + context.Database + "\\"))
							  .ToList();

					//do selection
					CancellationTokenSource cts = new CancellationTokenSource();

					// The expansion state is read on the calling thread before the task starts,
					// and the task restores it later.
					List<string> savedExpansionState = SelsaRen.SourceControl.Ssms.SsmsLibrary.TreeViewExtensions.GetExpansionState(treeView.Nodes);
					CancellationToken ct = cts.Token;
					// The task blocks a pool thread until the node tracker's event is set, then
					// restores expansion and synchronizes Object Explorer to the node. The method
					// does not wait for it.
					Task t = new Task(() =>
					{
						// wait for metadata to load before changing the state of nodes
						nt.ResetEvent.Wait();

						//restore expansion state
						SelsaRen.SourceControl.Ssms.SsmsLibrary.TreeViewExtensions.SetExpansionState(treeView.Nodes, savedExpansionState);

						// Only the first matching node is used; with no match, no synchronization
						// takes place.
						var iServiceProvider = node.Count > 0 ? node[0] as IServiceProvider : null;
						if (iServiceProvider != null)
						{
							var i = iServiceProvider.GetService(typeof(INodeInformation)) as INodeInformation;
							if (i != null)
							{
								//Don't change selection, Expand Node
								if (i.UrnPath.Contains("Server/Database/User"))
								{
									// For nodes whose URN path contains "Server/Database/User",
									// the saved expansion state is applied a second time before
									// synchronizing.
									SelsaRen.SourceControl.Ssms.SsmsLibrary.TreeViewExtensions.SetExpansionState(treeView.Nodes, savedExpansionState);
								}

								objectExplorer.SynchronizeTree(i);
							}
						}

						// Resetting the event means the next toggle waits again for its own
						// metadata load.
						nt.ResetEvent.Reset();
					}, ct);

					t.Start();
					// end - select node in OE
					//save settings
					ApplicationOptions.Instance.Save();

					//shall refresh AC
					bool hasAc = Utility.IsAcVisible(m_commitPageWindow, false, false);

					//set list of check in
					if (m_commitPageFunctionality.ActionCenter != null && hasAc)
					{
						List<NamedObject> listOfModifiedObjects;
						List<SharedObject> listOfEditedObjects;
						IList<ICommitPageObject> commitPageObjects = GetListOfDisplayedAndEditedObjects(dmi, out listOfModifiedObjects, out listOfEditedObjects);

						// If the object was checked before the toggle, it is searched for in the
						// commit page rows. Otherwise it is searched for in the modified list
						// (dedicated model) or the edited list (shared model). Matching needs
						// equal name, schema and type.
						bool isFound = false;
						if (IsChecked)
						{
							//check in case AC is not properly updated 
							foreach (CommitPageObject cpObject in commitPageObjects)
							{
								if (cpObject.Name == context.Name && cpObject.Schema == context.Schema &&
									 cpObject.ObjectType == context.ObjectType)
								{
									isFound = true;
									break;
								}
							}
						}
						else
						{
							if (dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.DedicatedDatabaseModel)
							{
								foreach (NamedObject db in listOfModifiedObjects)
								{
									if (db.Name == context.Name && db.Schema == context.Schema &&
										 db.Type == context.ObjectType)
									{
										isFound = true;
										break;
									}
								}
							}
							else
							{
								foreach (SharedObject dt in listOfEditedObjects)
								{
									if (dt.Name == context.Name && dt.Schema == context.Schema &&
										 dt.ObjectType == context.ObjectType)
									{
										isFound = true;
										break;
									}
								}
							}
						}

						// The action center is flagged for refresh only when the object appears in
						// the list that was searched.
						Utility.RefreshActionCenter = isFound;
					}
				}
			}
			catch (Exception ex)
			{
				// Stops the indicator before the warning opens so it does not stay over the modal
				// message.
				if (Initializer.Started)
				{
					Initializer.Stop();
				}
				LogHelper.LogException("InvokeSingleObjectMappings ", ex);
				var message = ex.Message.Replace("with message", "with message: \r\n");
				MetroMessageSC.Warning(ServiceCache.MainShellWindow, message, MessageBoxButtons.OK);
			}
			finally
			{
				if (Initializer.Started)
				{
					Initializer.Stop();
				}
			}
		}

		#endregion

		#region Utility Functions

		/// <summary>
		/// Gets the list of displayed and edited objects.
		/// </summary>
		/// <param name="dmi">The DMI.</param>
		/// <param name="listOfModifiedObjects">List of modified objects for Dedicated DB.</param>
		/// <param name="listOfEditedObjects">List of edited objects for Shared DB.</param>
		/// <returns>The commit page datasource.</returns>
		private IList<ICommitPageObject> GetListOfDisplayedAndEditedObjects(DatabaseMappingInfo dmi, out List<NamedObject> listOfModifiedObjects, out List<SharedObject> listOfEditedObjects)
		{
			//get commit page datasource
			IList<ICommitPageObject> commitPageObjects = m_commitPageFunctionality.ActionCenter.GetCommitPageDatasource();

			// Both out lists start empty and only the one for the current database model is
			// filled. SetActionCenterMessageAfterSingleCommit relies on this in its count
			// comparison. ActionCenter must be non-null here; callers check it.
			listOfModifiedObjects = new List<NamedObject>();
			listOfEditedObjects = new List<SharedObject>();

			//get list of modified objects
			if (dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.DedicatedDatabaseModel)
			{
				// The server and database key built from the mapping's connection string selects
				// that database's entry in the monitored table collection.
				string dbConnectionInfo = Utility.GetSrvNameDbName(new SqlConnection(dmi.DatabaseInfo.ConnectionString));
				Utility.GetListOfModifiedObjects(SsmsCommandTarget.MonitorObjects.MonitoredTableCollection[dbConnectionInfo], listOfModifiedObjects);
			}
			else
			{
				// In the shared model the edited objects come from SsmsHelper and replace the
				// empty list.
				listOfEditedObjects = SsmsHelper.GetEditedObjects(dmi);
			}

			return commitPageObjects;
		}

		/// <summary>
		/// Set action center message after single commit
		/// </summary>
		/// <param name="context"></param>
		private void SetActionCenterMessageAfterSingleCommit(SsmsNodeContext context)
		{
			bool hasAc = Utility.IsAcVisible(m_commitPageWindow, false, false);

			if (m_commitPageFunctionality.ActionCenter == null || !hasAc)
				return;

			//get active database
			if (!m_commitPageFunctionality.ActionCenter.ActiveDatabase.Equals(context.Database) ||
				m_commitPageFunctionality.ActionCenter.InProgress)
			{
				// Nothing is shown when the action center displays another database or is already
				// busy.
				return;
			}

			DatabaseMappingInfo dmi = WrapperContainer.GetDatabaseMapping(context.Server, context.Database);
			List<NamedObject> listOfModifiedObjects;
			List<SharedObject> listOfEditedObjects;

			//get commit page datasource and lists of edited or modified
			IList<ICommitPageObject> commitPageObjects = GetListOfDisplayedAndEditedObjects(dmi, out listOfModifiedObjects, out listOfEditedObjects);

			//if SC is out of sinc
			if (listOfModifiedObjects.Count > commitPageObjects.Count || listOfEditedObjects.Count > commitPageObjects.Count)
			{
				// More modified or edited objects than displayed rows means the pane is out of
				// date, e.g. 3 modified objects against 2 rows asks for a refresh.
				m_commitPageFunctionality.ActionCenter.ShowRefreshInfo(true, GuiStrings.DBCHANGES_DETECTED_REFRESH_AC);
				return;
			}

			//if no changes
			if (!commitPageObjects.Any())
			{
				// An empty commit list after the commit means the database matches source control.
				m_commitPageFunctionality.ActionCenter.ShowRefreshInfo(true, GuiStrings.DATABASE_SYNCED_TO_SC);
				return;
			}

			//if there're more objects
			if (commitPageObjects.Count >= 1)
			{
				// If the committed object is still listed, the pane asks for a refresh; otherwise
				// the refresh notice is hidden.
				if (commitPageObjects.Any(cpo => cpo.Name == context.Name && cpo.Schema == context.Schema))
				{
					m_commitPageFunctionality.ActionCenter.ShowRefreshInfo(true, GuiStrings.DBCHANGES_DETECTED_REFRESH_AC);
					return;
				}

				m_commitPageFunctionality.ActionCenter.ShowRefreshInfo(false, null);
			}
		}

		/// <summary>
		/// Escapes a value for use inside a quoted SQL string literal.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>The escaped value.</returns>
		private static string EscapeSqlLiteral(string value)
		{
			// Null stays null; string.Format renders a null argument as empty, so the literal
			// becomes N''.
			return value == null ? null : value.Replace("'", "''");
		}

		#endregion

		#region Private Functions

		/// <summary>
		/// Shows check in/out/lock message
		/// </summary>
		/// <returns>The dialog result.</returns>
		private DialogResult ShowDialogResult(string message)
		{
			// A Yes/No question owned by the main shell window; callers proceed only on Yes.
			return MetroMessageSC.Question(ServiceCache.MainShellWindow, message, MessageBoxButtons.YesNo);
		}

		/// <summary>
		/// Maps the current database objects.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <param name="objectMappingInfo">The object mapping info.</param>
		private void MapCurrentDbObjects(MappedStatus action, IObjectMappingInfo objectMappingInfo)
		{
			// Records the new status and icon first, then resumes the cache thread if it was
			// initialized.
			UpdateIconObject(action, objectMappingInfo);

			//make cached content of table valid
			if (Utility.CacheCore.CacheThreadInitialized)
			{
				Utility.CacheCore.ResumeThread();
			}
		}

		/// <summary>
		/// Updates the icon object.
		/// </summary>
		/// <param name="action">The action.</param>
		/// <param name="omi">The omi.</param>
		private void UpdateIconObject(MappedStatus action, IObjectMappingInfo omi)
		{
			ObjectStatus cache = new ObjectStatus { Owner = omi.Schema, CheckoutStatus = action };

			// Replaces any earlier cache entry for this object, so the new status wins before the
			// node image is redrawn.
			Utility.CacheCore[omi.NamedObject] = cache;

			//update object Icon
			omi.UpdateNodeImage();
		}
		#endregion

	}
}
