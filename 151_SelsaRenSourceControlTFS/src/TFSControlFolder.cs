/*
 * Wraps a version-control folder on a Team Foundation Server and provides its folder-level
 * operations: check-out, get, undo, check-in, fetching by label, version or latest, adding files
 * and folders, delete and clean, change-history queries, and creating or deleting team projects.
 * Most public operations follow one shape. They trace entry, run CheckObsoleteStatus, do the work
 * inside an inner try that turns every exception except ActivationException into an error on a
 * response object, refresh cached state, and trace exit in a finally block. The implementor's
 * Response property is shared state: an operation assigns a fresh SourceControlResponse before its
 * workspace calls, then joins it into its own result and resets it to null. Child items are cached
 * in m_items, filled through Items, replaced or merged by Refresh and dropped by Invalidate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Classes;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Actions;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.PathAnalyze;
using SelsaRen.SourceControl.TFS.Internals;
using SelsaRen.SourceControl.TFS.TeamProject;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.Common;
using Microsoft.TeamFoundation.Core.WebApi;
using Microsoft.TeamFoundation.VersionControl.Client;
using Microsoft.TeamFoundation.VersionControl.Common;
using Microsoft.VisualStudio.Services.Client;
using Microsoft.VisualStudio.Services.Common;
using Microsoft.VisualStudio.Services.Operations;
using Microsoft.VisualStudio.Services.WebApi;
using ItemType = Microsoft.TeamFoundation.VersionControl.Client.ItemType;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces.Exceptions;

// ReSharper disable once CheckNamespace
namespace SelsaRen.SourceControl.TFS
{
	/// <summary>
	/// Implements ISourceControlFolder. Supports Team Foundation Server version control system.
	/// Implementes operations with Team Foundation Server folder
	/// </summary>
	public class TFSControlFolder : TFSControlItem, ISourceControlFolder
	{
		#region Constants
		// id of process template for Agile: https://azuredevopslabs.com/labs/vstsextend/agile/
		private const string PROJECT_TEMPLATE_AGILE = "adcc42ab-9882-485e-a3ed-7678f01f66bc";
		// id of process template for Scrum: https://azuredevopslabs.com/labs/vstsextend/scrum/
		private const string PROJECT_TEMPLATE_SCRUM = "6b724908-ef14-45cf-84f8-768b5384da45";
		// id of process template for CMMI: https://azuredevopslabs.com/labs/vstsextend/cmmi/
		private const string PROJECT_TEMPLATE_CMMI = "27450541-8e31-4150-9947-dc59f998fc01";
		#endregion
		#region Constructors
		/// <summary>
		/// Builds the folder from a server Item that has already been fetched; all setup is left to
		/// the base constructor.
		/// </summary>
		internal TFSControlFolder(Item item, SourceControlImplementor implementor, ISourceControlFolder parent) : base(item, implementor, parent)
		{
		}
		/// <summary>
		/// Builds the folder from only a name and a server path; AddIntoItems uses this constructor
		/// when it turns newly added local folders into child entries.
		/// </summary>
		internal TFSControlFolder(string itemName, string itemUrl, SourceControlImplementor implementor, ISourceControlFolder parent)
			: base(itemName, itemUrl, implementor, parent)
		{
		}
		#endregion
		#region Override operations
		/// <summary>
		/// Refreshes the base state first and only then, for a smart update, the child cache, so
		/// the children are loaded against the item's refreshed state.
		/// </summary>
		public override void Refresh(bool isSmartUpdate)
		{
			string info = String.Format("RepositoryPath '{0}', isSmartUpdate '{1}'", RepositoryPath, isSmartUpdate);
			Logger.Trace(Properties.Resources.METHODIN, "void Refresh(bool isSmartUpdate) [TFSControlFolder]");
			Logger.Trace(info);
			try
			{
				base.Refresh(isSmartUpdate);
				
				// A plain refresh leaves m_items as it is; only a smart update touches the
				// children.
				if (isSmartUpdate)
				{
					// If nothing was cached yet, the fresh list simply becomes the cache.
					if (m_items == null)
					{
						m_items = LoadItems(true);
					}
					else
					{
						// If a cache exists, the freshly loaded list is merged into it through
						// SyncronizeItems instead of replacing the cached list object.
						SyncronizeItems(m_items, LoadItems(true));
					}
				}
			}
			finally
			{
				Logger.Trace(info);
				Logger.Trace(Properties.Resources.METHODOUT, "void Refresh(bool isSmartUpdate) [TFSControlFolder]");
			}
		}
		#endregion
		#region ISourceControlFolder Members
		// Template method
		public override void Invalidate()
		{
			string info = String.Format("RepositoryPath '{0}'", RepositoryPath);
			Logger.Trace(Properties.Resources.METHODIN, "void Invalidate() [TFSControlFolder]");
			Logger.Trace(info);
			try
			{
				// Each cached child is marked obsolete before the cache is dropped, so references
				// to the old children held elsewhere are flagged; null in m_items is the "not
				// loaded" state that AddIntoItems and ToString test for.
				if (m_items != null)
				{
					foreach (TFSControlItem item in m_items)
					{
						item.Obsolete();
					}
					m_items = null;
				}
				// The base class is invalidated only after the children have been handled.
				base.Invalidate();
			}
			finally
			{
				Logger.Trace(info);
				Logger.Trace(Properties.Resources.METHODOUT, "void Invalidate() [TFSControlFolder]");
			}
		}

		/// <summary>
		/// Checks the folder out in this order: validate, optionally lock every remote file, fetch
		/// the files through the private Get without file-exists errors, then pend an edit on the
		/// folder. Files that are already checked out do not stop the operation and are reported as
		/// a warning. If the final result holds an error, any locks this call placed are released
		/// again in the finally block.
		/// </summary>
		public ISourceControlResponse CheckOut(bool setLock, bool recursive, string comment, bool overwrite, int timeout = 10)
		{
			string info = String.Format("RepositoryPath '{0}', SetLock '{1}', Recursive '{2}', Comment '{3}', Overwrite '{4}'", RepositoryPath,
				setLock, recursive, comment, overwrite);
			Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse CheckOut(bool setLock, bool recursive, string comment, bool overwrite) [TFSControlFolder]");
			Logger.Trace(info);
			
			try
			{
				CheckObsoleteStatus();

				TFSControlResponse response = new TFSControlResponse();
				string[] lockedItems = null;
				bool setLocks = false;
				try
				{
					// ValidCheckOutFolder receives this list; the paths it adds are not treated as
					// failures and only end up in the warning built below.
					var alreadyCheckedOutFiles = new StringList();
					ValidCheckOutFolder(recursive, setLock, alreadyCheckedOutFiles);

					// Starts a fresh implementor response; the finally block joins whatever was
					// collected in it into the result and resets the property to null.
					TFSImplementor.Response = new SourceControlResponse();

					if (setLock)
					{
						// lockedItems holds every file under the folder, one level deep or the
						// full subtree depending on recursive. An empty folder skips SetLock and
						// leaves setLocks false, so nothing is unlocked later.
						lockedItems = GetAllRemoteFiles(FullRepositoryPath, recursive).ToArray();
						if (lockedItems.Length != 0)
						{
							// The lock-specific message format is set only for the duration of the
							// SetLock call and cleared right after, so it cannot carry over into
							// later calls.
							TFSImplementor.ResponseMessageFormat = Properties.Resources.SETLOCKEXECUTED;
							TFSImplementor.Workspace.SetLock(lockedItems, LockLevel.CheckOut);
							TFSImplementor.ResponseMessageFormat = null;
							setLocks = true;
						}
					}

					// errorOnFileExist is false, so when overwrite is off, files that already
					// exist locally are skipped silently instead of producing errors.
					response.Join(Get(recursive, overwrite, false));

					// Edits are pended only if the get produced no error. The list holds the
					// folder path itself and, when not recursive, its direct files; when recursive
					// it holds only the folder path, and the recursion type carries the depth.
					if (!response.IsError)
					{
						TFSImplementor.Workspace.PendEdit(GetRemoteItems(recursive, true, VersionSpec.Latest).ToArray(), TFSControlParametersInterpretator.GetRecursionType(recursive));
					}

					// Each already checked-out path is prefixed with a newline; for paths a and b
					// the warning text is "\na\nb".
					if (alreadyCheckedOutFiles.Count > 0)
					{
						StringBuilder alreadyCheckedOut = new StringBuilder();
						foreach (string item in alreadyCheckedOutFiles)
						{
							alreadyCheckedOut.Append("\n");
							alreadyCheckedOut.Append(item);
						}
						response.AddWarning(Properties.Resources.ALREADYCHECKOUTFILES, alreadyCheckedOut.ToString());
					}
				}
				catch (ActivationException)
				{
					// ActivationException passes through unchanged; any other exception is
					// recorded as a check-out error and the finally block still runs.
					throw;
				}
				catch (Exception exception)
				{
					response.AddError(Properties.Resources.CHECKOUTFAILED, ExceptionHelper.GetExceptionInfo(exception));
				}
				finally
				{
					// The implementor response is joined before the lock rollback check, so errors
					// collected during the workspace calls also count toward response.IsError.
					response.Join(TFSImplementor.Response);
					TFSImplementor.Response = null;

					// Locks are released only when this call actually placed them and the overall
					// result is an error.
					if (setLocks && response.IsError)
					{
						TFSImplementor.ResponseMessageFormat = Properties.Resources.RELEASELOCKEXECUTED;
						response.Join(UnlockItems(lockedItems));
						TFSImplementor.ResponseMessageFormat = null;
					}
					
					// Command-specific logic - if need
					RefreshAfterCheckOutFolder(setLock, recursive, comment, (!response.IsError));
				}

				Logger.Trace("Response '{0}'", response);
				return response;
			}
			finally
			{
				Logger.Trace(info);
				Logger.Trace(Properties.Resources.METHODOUT, "ISourceControlResponse CheckOut(bool setLock, bool recursive, string comment, bool overwrite) [TFSControlFolder]");
			}
		}

		/// <summary>
		/// Public get that reports each file already present locally as an error when overwrite is
		/// false. It wraps the private Get with the same fresh-and-reset handling of the
		/// implementor response.
		/// </summary>
		public ISourceControlResponse Get(bool recursive, bool overwrite)
		{
			ISourceControlResponse response = new SourceControlResponse();
			TFSImplementor.Response = new SourceControlResponse();
			try
			{
				response.Join(Get(recursive, overwrite, true));
			}
			finally
			{
				response.Join(TFSImplementor.Response);
				TFSImplementor.Response = null;
			}
			return response;
		}
		
		/// <summary>
		/// Updates the workspace copy of this folder to the latest version. It gathers the root
		/// paths to fetch, splits the remote item list among them, optionally removes files that
		/// already exist locally, and issues one workspace Get for each root. When errorOnFileExist
		/// is true, each skipped file is reported as an error.
		/// </summary>
		private ISourceControlResponse Get(bool recursive, bool overwrite, bool errorOnFileExist)
		{
			string info = String.Format("RepositoryPath '{0}', Recursive '{1}', Overwrite '{2}'", RepositoryPath, recursive, overwrite);
			Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse Get(bool recursive, bool overwrite) [TFSControlFolder]");
			Logger.Trace(info);
			
			try
			{
				CheckObsoleteStatus();
				TFSControlResponse response = new TFSControlResponse();
				try
				{
					ValidGetFolder();

					// The recursion type is taken from recursive, but the no-overwrite branch
					// below forces it to None.
					RecursionType recursionType = TFSControlParametersInterpretator.GetRecursionType(recursive);
					StringList rootPaths = new StringList();
					
					// Get all root paths to update from server
					foreach (WorkingFolder workingFolder in TFSImplementor.Workspace.Folders)
					{
						// Every workspace mapping whose server path lies at or under this folder,
						// as PathHelper.StartWith decides, becomes a root of its own.
						if (PathHelper.StartWith(workingFolder.ServerItem, FullRepositoryPath, true))
						{
							rootPaths.Add(workingFolder.ServerItem);
						}
					}
					// The folder itself is always a root, even when no working folder maps it
					// directly.
					if (!rootPaths.Contains(FullRepositoryPath))
					{
						rootPaths.Add(FullRepositoryPath);
					}
					
					// Update item without recursion for root folders and with recursion for other folder and files
					StringList remoteItems;
					// With overwrite, the list is the folder path plus, when not recursive, its
					// direct files, and the workspace Get recurses from them.
					if (overwrite)
					{
						remoteItems = GetRemoteItems(FullRepositoryPath, recursive, true, VersionSpec.Latest);
					}
					else
					{
						// Without overwrite, every file is listed one by one and recursion is
						// switched off, so the Get touches only listed files and cannot restore
						// the local files filtered out below.
						remoteItems = GetAllRemoteFiles(FullRepositoryPath, recursive);
						recursionType = RecursionType.None;
					}
					
					// Go to root paths
					foreach (string rootpath in rootPaths)
					{
						// Select all items inside root
						StringList localItems = new StringList();
						// Splits the list in place: an item goes to the first root in list order
						// that it starts with, and is removed so no later root sends it again. The
						// index advances only when nothing was removed.
						for (int i = 0; i < remoteItems.Count; )
						{
							if (PathHelper.StartWith(remoteItems[i], rootpath, true))
							{
								localItems.Add(remoteItems[i]);
								remoteItems.RemoveAt(i);
							}
							else
							{
								++i;
							}
						}
						// Add root item as without children
						localItems.Add(rootpath);
						
						// Only File.Exists is checked, so folder paths such as the root itself
						// always stay in the list.
						if (!overwrite)
						{
							for (int i = 0; i < localItems.Count; )
							{
								string localpath = TFSImplementor.LocalPathHelper.GetLocalPath(localItems[i]);
								if (File.Exists(localpath))
								{
									localItems.RemoveAt(i);
									// The existing file is dropped either way; the error is
									// recorded only for the public Get.
									if (errorOnFileExist)
									{
										response.AddError(Properties.Resources.FILEEXISTS, localpath);
									}
								}
								else
								{
									++i;
								}
							}
						}
						
						// GetAll together with Overwrite makes the workspace download the listed
						// items even if it considers them current.
						if (localItems.Count > 0)
						{
							GetStatus status = TFSImplementor.Workspace.Get(localItems.ToArray(), VersionSpec.Latest, recursionType, GetOptions.GetAll | GetOptions.Overwrite);
							response.Add(status);
						}
					}				
				}
				catch (ActivationException)
				{
					throw;
				}
				catch (Exception exception)
				{
					response.AddError(Properties.Resources.GETFAILED, ExceptionHelper.GetExceptionInfo(exception));
				}

				Logger.Trace("Response '{0}'", response);
				return response;				
			}
			finally
			{
				Logger.Trace(info);
				Logger.Trace(Properties.Resources.METHODOUT, "ISourceControlResponse Get(bool recursive, bool overwrite) [TFSControlFolder]");
			}
		}

		/// <summary>
		/// Undoes the folder's check-out. It requires the folder to be checked out and to have
		/// pending changes in the requested range, then undoes those changes. The action decides
		/// whether local files are kept (Leave) or the local directory is removed (Delete).
		/// </summary>
		public ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action, bool recursive)
		{
			string info = String.Format("RepositoryPath '{0}', Action '{1}', Recursive '{2}'", RepositoryPath, action, recursive);
			Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action, bool recursive) [TFSControlFolder]");
			Logger.Trace(info);
			
			try
			{
				CheckObsoleteStatus();

				TFSControlResponse response = new TFSControlResponse();
				try
				{
					// Fails early with an error response if the folder is not checked out.
					if (!IsCheckedOut())
					{
						throw new OperationException(string.Format(Properties.Resources.FOLDERNOTCHECKOUTED, RepositoryPath));
					}
					ValidUndoCheckOutFolder(recursive, null);
					
					// Same item list as in CheckOut: the folder path plus, when not recursive, its
					// direct files.
					string[] undoedItems = GetRemoteItems(recursive, true, VersionSpec.Latest).ToArray();
					if (undoedItems.Length != 0)
					{
						// An undo with nothing pending in that range is reported as an error
						// instead of a silent no-op.
						if (TFSImplementor.Workspace.GetPendingChanges(undoedItems, TFSControlParametersInterpretator.GetRecursionType(recursive)).Length == 0)
						{
							throw new OperationException(Properties.Resources.NOPENDINGCHANGES);
						}
						// For Leave, an edit is pended again right before the undo, and the Leave
						// choice is also passed as the last Undo argument.
						if (action == SourceControlUndoCheckoutAction.Leave)
						{
							TFSImplementor.Workspace.PendEdit(undoedItems, TFSControlParametersInterpretator.GetRecursionType(recursive));
						}
						TFSImplementor.Workspace.Undo(undoedItems, TFSControlParametersInterpretator.GetRecursionType(recursive), action == SourceControlUndoCheckoutAction.Leave);
					}

					// As for standard 'Undo' command...
					if (action == SourceControlUndoCheckoutAction.Delete)
					{
						// For Delete, the local directory is removed after the undo; recursive
						// controls how deep. This also runs when the folder had no remote items.
						IOHelper.DeleteDirectory(LocalPath, recursive);
					}
				}
				catch (ActivationException)
				{
					throw;
				}
				catch (Exception exception)
				{
					response.AddError(Properties.Resources.UNDOCHECKOUTFAILED, ExceptionHelper.GetExceptionInfo(exception));
				}
				finally
				{
					// The refresh runs on success and on error alike and is told which one
					// happened.
					RefreshAfterUndoCheckoutFolder(recursive, (!response.IsError));
				}

				Logger.Trace("Response '{0}'", response);
				return response;				
			}
			finally
			{
				Logger.Trace(info);
				Logger.Trace(Properties.Resources.METHODOUT, "ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action, bool recursive) [TFSControlFolder]");
			}
		}

		/// <summary>
		/// Checks in the files of the cached child tree that still exist locally. With keepLock,
		/// the files reported by ValidCheckInFolder that still exist are checked out again and
		/// locked after a successful check-in.
		/// </summary>
		public ISourceControlResponse CheckIn(bool keepLock, bool recursive, string comment)
		{
			string info = String.Format("RepositoryPath '{0}', KeepLock '{1}', Recursive '{2}', Comment '{3}'", RepositoryPath, keepLock, recursive, comment);
			Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse CheckIn(bool keepLock, bool recursive, string comment) [TFSControlFolder]");
			Logger.Trace(info);
			
			try
			{
				CheckObsoleteStatus();
				
				SourceControlResponse response = new SourceControlResponse();
				try
				{
					if (!IsCheckedOut())
					{
						throw new OperationException(string.Format(Properties.Resources.FOLDERNOTCHECKOUTED, RepositoryPath));
					}
					// The returned list is used only when keepLock is set. It is first pruned to
					// files present on disk, and keepLock becomes false if none remain. For
					// example, 3 listed files with 1 missing locally leaves 2 to re-edit and lock.
					StringList alreadyCheckedInFiles = ValidCheckInFolder(recursive, true, true);
				   
					if (keepLock)
					{
						for (int i = 0; i < alreadyCheckedInFiles.Count; )
						{
							if (!File.Exists(TFSImplementor.LocalPathHelper.GetLocalPath(alreadyCheckedInFiles[i])))
							{
								alreadyCheckedInFiles.RemoveAt(i);
							}
							else
							{
								++i;
							}
						}
						
						// The updated keepLock is also what the finally block passes to
						// RefreshAfterCheckInFolder.
						keepLock = (alreadyCheckedInFiles.Count > 0);
					}

					StringList remoteItems = new StringList();
					StringList localItems = new StringList();
					// Collects server and local paths in parallel lists from the cached children;
					// files missing on disk are dropped with a success note, not an error.
					response.Join(GetExistSubFiles(recursive, ref remoteItems, ref localItems));

					// The implementor response is assigned only right before the check-in call, so
					// an earlier failure leaves nothing new to join in the finally block.
					TFSImplementor.Response = new SourceControlResponse();
					// An early return on error still passes through the finally block, so the
					// refresh and the join of the implementor response happen on this path too.
					response.Join(CheckIn(remoteItems.ToArray(), TFSControlParametersInterpretator.GetRecursionType(recursive), comment));
					if (response.IsError)
					{
						return response;
					}
					
					// Only after a successful check-in are the kept files put back into edit and
					// locked.
					if (keepLock && alreadyCheckedInFiles.Count > 0)
					{
						TFSImplementor.Workspace.PendEdit(alreadyCheckedInFiles.ToArray());
						TFSImplementor.Workspace.SetLock(alreadyCheckedInFiles.ToArray(), LockLevel.CheckOut);
					}
				}
				catch (ActivationException)
				{
					throw;
				}
				catch (Exception exception)
				{
					response.AddError(Properties.Resources.CHECKINFAILED, ExceptionHelper.GetExceptionInfo(exception));
				}
				finally
				{
					RefreshAfterCheckInFolder(keepLock, recursive, !response.IsError);
					// Joins only when a response was assigned, then clears it so the next
					// operation starts empty.
					if (TFSImplementor.Response != null)
					{
						response.Join(TFSImplementor.Response);
						TFSImplementor.Response = null;
					}
				}

				Logger.Trace("Response '{0}'", response);
				return response;				
			}
			finally
			{
				Logger.Trace(info);
				Logger.Trace(Properties.Resources.METHODOUT, "ISourceControlResponse CheckIn(bool keepLock, bool recursive, string comment) [TFSControlFolder]");
			}
		}
		
		/// <summary>
		/// Fetches the folder as it was at a label's version into localPath. The label's version
		/// number is used as a changeset number. Recursive fetches the whole tree; otherwise only
		/// the folder's direct files at that changeset are fetched.
		/// </summary>
		public ISourceControlResponse GetByLabel(string labelName, string localPath, bool recursive, bool overwrite)
		{
			string info = String.Format("RepositoryPath '{0}', LabelName '{1}', LocalPath '{2}', Recursive '{3}', Overwrite '{4}'",
										RepositoryPath, labelName, localPath, recursive, overwrite);
			Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse GetByLabel(string labelName, string localPath, bool recursive, bool overwrite) [TFSControlFolder]");
			Logger.Trace(info);
			
			try
			{
				CheckObsoleteStatus();
				
				TFSControlResponse response = new TFSControlResponse();
				try
				{
					ISourceControlLabel label = ValidGetByLabelFolder(localPath, labelName);

					TFSImplementor.Response = new SourceControlResponse();

					// The version number is narrowed to int for ChangesetVersionSpec; it is
					// assumed to fit in the int range.
					var changesetVersion = new ChangesetVersionSpec((int)label.VersionNumber);
					var url = FullRepositoryPath;
					// Looks the folder up at latest, then by its item id at the target changeset,
					// so the fetch uses the server path the folder had at that changeset. If
					// either lookup returns null, the current path is kept.
					var localFolder = TFSImplementor.VersionControl.GetItem(FullRepositoryPath, VersionSpec.Latest);
					if (localFolder != null)
					{
						localFolder = TFSImplementor.VersionControl.GetItem(localFolder.ItemId, changesetVersion.ChangesetId);
						if (localFolder != null)
						{
							url = localFolder.ServerItem;
						}
					}
					
					// GetRemoteItems performs the same path resolution by item id again for the
					// one-level branch.
					if (recursive)
					{
						response.Join(Get(url, RecursionType.Full, changesetVersion, localPath, overwrite));
					}
					else
					{
						// Current item state..
						response.Join(Get(url, GetRemoteItems(false, false, changesetVersion).ToArray(), RecursionType.OneLevel, changesetVersion, localPath, overwrite));
					}
				}
				catch (ActivationException)
				{
					throw;
				}
				catch (Exception exception)
				{
					response.AddError(Properties.Resources.GETBYLABELFAILED, ExceptionHelper.GetExceptionInfo(exception));
				}

				// The implementor response is joined after the catch block, not in a finally
				// block.
				if (TFSImplementor.Response != null)
				{
					response.Join(TFSImplementor.Response);
					TFSImplementor.Response = null;
				}

				Logger.Trace("Response '{0}'", response);
				return response;				
			}
			finally
			{
				Logger.Trace(info);
				Logger.Trace(Properties.Resources.METHODOUT, "ISourceControlResponse GetByLabel(string labelName, string localPath, bool recursive, bool overwrite) [TFSControlFolder]");
			}
		}
		
		/// <summary>
		/// Same flow as GetByLabel, but the changeset number comes from the given version, and
		/// validation uses ValidGetByVersionFolder.
		/// </summary>
		public ISourceControlResponse GetByVersion(ISourceControlVersion version, string localPath, bool recursive, bool overwrite)
		{
			string info = String.Format("RepositoryPath '{0}', LocalPath '{1}', Recursive '{2}', Overwrite '{3}', Version '{4}'",
										RepositoryPath, localPath, recursive, overwrite, version);
			Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse GetByVersion(ISourceControlVersion version, string localPath, bool recursive, bool overwrite) [TFSControlFolder]");
			Logger.Trace(info);
			
			try
			{
				CheckObsoleteStatus();
				
				TFSControlResponse response = new TFSControlResponse();
				try
				{
					ValidGetByVersionFolder(localPath);

					TFSImplementor.Response = new SourceControlResponse();

					// The version number is narrowed to int for the changeset spec, as in
					// GetByLabel.
					var changesetVersion = new ChangesetVersionSpec((int)version.VersionNumber);
					var url = FullRepositoryPath;
					var localFolder = TFSImplementor.VersionControl.GetItem(FullRepositoryPath, VersionSpec.Latest);
					if(localFolder != null)
					{
						localFolder = TFSImplementor.VersionControl.GetItem(localFolder.ItemId, changesetVersion.ChangesetId);
						if (localFolder != null)
						{
							url = localFolder.ServerItem;
						}
					}
					
					if (recursive)
					{
						response.Join(Get(url, RecursionType.Full, changesetVersion, localPath, overwrite));
					}
					else
					{
						// Current item state..
						response.Join(Get(url, GetRemoteItems(false, false, changesetVersion).ToArray(), RecursionType.OneLevel, changesetVersion, localPath, overwrite));
					}
				}
				catch (ActivationException)
				{
					throw;
				}
				catch (Exception exception)
				{
					response.AddError(Properties.Resources.GETBYVERSIONFAILED, ExceptionHelper.GetExceptionInfo(exception));
				}

				if (TFSImplementor.Response != null)
				{
					response.Join(TFSImplementor.Response);
					TFSImplementor.Response = null;
				}

				Logger.Trace("Response '{0}'", response);
				return response;				
			}
			finally
			{
				Logger.Trace(info);
				Logger.Trace(Properties.Resources.METHODOUT, "ISourceControlResponse GetByVersion(ISourceControlVersion version, string localPath, bool recursive, bool overwrite) [TFSControlFolder]");
			}
		}
		
		/// <summary>
		/// Fetches the latest version. Recursive goes through GetLatest, which works on the
		/// workspace mapping of this folder and takes neither localPath nor overwrite. Otherwise it
		/// fetches the folder's direct files at latest into localPath.
		/// </summary>
		public ISourceControlResponse GetLatestVersion(string localPath, bool recursive, bool overwrite)
		{
			string info = String.Format("RepositoryPath '{0}', LocalPath '{1}', Recursive '{2}', Overwrite '{3}'",
										RepositoryPath, localPath, recursive, overwrite);
			Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse GetLatestVersion(string localPath, bool recursive, bool overwrite) [TFSControlFolder]");
			Logger.Trace(info);
			
			try
			{
				CheckObsoleteStatus();
				
				TFSControlResponse response = new TFSControlResponse();
				try
				{
					ValidGetByVersionFolder(localPath);

					TFSImplementor.Response = new SourceControlResponse();

					// GetLatest reports a failed workspace get as a warning, not an error.
					if (recursive)
					{
						response.Join(GetLatest(FullRepositoryPath, RecursionType.Full, VersionSpec.Latest));
					}
					else
					{
						// Current item state..
						response.Join(Get(FullRepositoryPath, GetRemoteItems(false, false, VersionSpec.Latest).ToArray(), RecursionType.OneLevel, VersionSpec.Latest, localPath, overwrite));
					}
				}
				catch (ActivationException)
				{
					throw;
				}
				catch (Exception exception)
				{
					response.AddError(Properties.Resources.GETLATESTVERSIONFAILED, ExceptionHelper.GetExceptionInfo(exception));
				}

				if (TFSImplementor.Response != null)
				{
					response.Join(TFSImplementor.Response);
					TFSImplementor.Response = null;
				}

				Logger.Trace("Response '{0}'", response);
				return response;				
			}
			finally
			{
				Logger.Trace(info);
				Logger.Trace(Properties.Resources.METHODOUT, "ISourceControlResponse GetLatestVersion(string localPath, bool recursive, bool overwrite) [TFSControlFolder]");
			}
		}

		/// <summary>
		/// Delegates entirely to the inherited UnlabelItem.
		/// </summary>
		public ISourceControlResponse ClearLabels()
		{
			return UnlabelItem();
		}

		/// <summary>
		/// Maps each file change in the given changeset that lies under this folder to a shortened,
		/// local-delimiter path and a change kind. Folder changes are skipped.
		/// </summary>
		public Dictionary<string, CommitChangeType> GetListOfChangesForVersion(long version, string tempPath)
		{
			Dictionary<string, CommitChangeType> result = new Dictionary<string, CommitChangeType>();
			Changeset changeSet = TFSImplementor.VersionControl.GetChangeset((int)version, true, false);
			foreach (var change in changeSet.Changes)
			{
				if (change.Item.ItemType != ItemType.Folder)
				{
					var changeType = CommitChangeType.Add;
					// The change type is compared for equality, so a combined flag value such as
					// an edit together with another flag matches no branch and stays Add.
					if (change.ChangeType == ChangeType.Add)
						changeType = CommitChangeType.Add;
					else if (change.ChangeType == ChangeType.Edit)
						changeType = CommitChangeType.Modify;
					else if (change.ChangeType == ChangeType.Delete)
						changeType = CommitChangeType.Delete;
					else if (change.ChangeType == ChangeType.Rename)
						changeType = CommitChangeType.Rename;

					// A plain string prefix test, not a path-segment test, decides whether the
					// change belongs to this folder.
					if (change.Item.ServerItem.StartsWith(FullRepositoryPath))
					{
						// FormatItemPath shortens the path, for example "$/P/Db/Tables/t.xml" to
						// "Tables/t.xml".
						string path = FormatItemPath(change.Item.ServerItem);
						
						// Dictionary.Add throws if two changes shorten to the same key, and the
						// whole call then fails.
						result.Add(PathHelper.Normalize(path, PathNormalizeType.LocalDelimiter), changeType);
					}
				}
			}
			return result;
		}

        /// <summary>
        /// Searches the full history of this folder for changes whose server path ends with name.
        /// It downloads each matching version into tempPath and returns the changeset id, creation
        /// date and owner of each match, in ascending order of id.
        /// </summary>
        public IEnumerable<Tuple<long, DateTime, string>> GetListOfVersionForDeletedFile(long versionNumber, string tempPath, string name)
        {
            var changets = new List<Tuple<long, DateTime, string>>();

            // Requests the full subtree with changes included, up to int.MaxValue changesets, so
            // every changeset's Changes can be scanned.
            var history = TFSImplementor.VersionControl.QueryHistory(FullRepositoryPath, VersionSpec.Latest, 0, RecursionType.Full, null, null, null, Int32.MaxValue, true, false, true);
            foreach (Changeset changeSet in history)
            {
                foreach (var change in changeSet.Changes)
                {
                    // A plain suffix match, so "a.sql" also matches a path ending in "xa.sql".
                    if (change.Item.ServerItem.EndsWith(name))
                    {
                        changets.Add(new Tuple<long, DateTime, string>(changeSet.ChangesetId, changeSet.CreationDate, changeSet.Owner));
                        // Each version is saved as tempPath\{changeset id}.{name}; changeset 120
                        // with name "Proc.sql" gives "120.Proc.sql". The same changeset matching
                        // twice overwrites the same file.
                        change.Item.DownloadFile(tempPath + "\\" + String.Format("{0}.{1}", changeSet.ChangesetId, name));
                    }
                }

            }
            // Sorted by changeset id after all downloads, regardless of the order in which history
            // was returned.
            return changets.OrderBy(x => x.Item1);
        }

		/// <summary>
		/// Downloads the requested item from one changeset into temporaryFolderPath. An ordinary
		/// item is written to the folder root, and the scan stops at the first match. An item whose
		/// name starts with "StaticData" goes into a Tables subfolder, and any .zip in the
		/// changeset is downloaded there as well; the scan stops after two downloads.
		/// </summary>
		public void GetSelectedItemForRevision(long versionNumber, string itemName, string temporaryFolderPath)
		{
			Change[] changes = TFSImplementor.VersionControl.GetChangesForChangeset((int)versionNumber, true, Int32.MaxValue, new ItemSpec(FullRepositoryPath, RecursionType.Full));

			// The prefix test is case-sensitive and decides both the target subfolder and whether
			// the scan continues after a match.
			bool isTableStaticDataRequested = itemName.StartsWith("StaticData");

			// Counts downloads in the static-data mode only; the ordinary mode leaves the loop on
			// its first match instead.
			short counter = 0;
			foreach (var change in changes)
			{
				string path = FormatItemPath(change.Item.ServerItem);
				
				if (string.Equals(itemName, PathHelper.Normalize(path, PathNormalizeType.LocalDelimiter)))
				{
					// In static-data mode a match does not end the loop, so a companion .zip later
					// in the list can still be picked up.
					if (isTableStaticDataRequested)
					{
						change.Item.DownloadFile(String.Format("{0}\\Tables\\{1}", temporaryFolderPath, itemName));
					}
					else
					{
						change.Item.DownloadFile(String.Format("{0}\\{1}", temporaryFolderPath, itemName));
						break;
					}

					counter++;
				}

				// Applies to every .zip in the changeset, not only one matching itemName. A .zip
				// that also matches itemName is downloaded twice and counts 2, which ends the
				// loop.
				if (path.EndsWith(".zip") & isTableStaticDataRequested)
				{
					change.Item.DownloadFile(String.Format("{0}\\Tables\\{1}", temporaryFolderPath, path));
					counter++;
				}
				
				// Two downloads, for example the data file plus one .zip, end the scan.
				if (counter == 2)
				{
					break;
				}
			}
		}
		
		/// <summary>
		/// Adds a folder with one changeset per item, passing false for commitInOneChangeset.
		/// </summary>
		public ISourceControlResponse AddFolder(string localPath, string comment)
		{
			return AddFolder(localPath, comment, false);
		}
		/// <summary>
		/// Copies the local folder at localPath into this folder's local path under its own name
		/// and adds it to version control. A folder already at the target is set aside during the
		/// add and copied back afterwards. If this folder has no local path, a temporary one is set
		/// and reverted in the finally block.
		/// </summary>
		public ISourceControlResponse AddFolder(string localPath, string comment, bool commitInOneChangeset)
		{
			var info = String.Format("RepositoryPath '{0}', LocalPath '{1}', Comment '{2}'",
				RepositoryPath, localPath, comment);

			Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse AddFolder(string localPath, string comment) [TFSControlFolder]");
			Logger.Trace(info);

			try
			{
				CheckObsoleteStatus();

				TFSControlResponse response = new TFSControlResponse();
				// The fake local path helper lets the add work on a folder without a workspace
				// local path. Whether it is set is checked again in the finally block before
				// reverting.
				FolderFakeLocalPathHelper folderFakeLocalPathHelper = new FolderFakeLocalPathHelper();
				if (string.IsNullOrEmpty(LocalPath))
				{
					// The flag passed here is true for every comment except one fixed text,
					// compared case-insensitively; the same comparison is repeated when reverting.
					folderFakeLocalPathHelper.SetLocalPath(this, string.Compare("SCWizard subfolders", comment, StringComparison.OrdinalIgnoreCase) != 0);
				}

				bool localPathRenamed = false;
				string newLocalPath = null;
				string renamedLocalPath = string.Empty;
				try
				{
					ValidAddFolder(localPath);
					
					// After folder copy, rename and rollback existing one.
					newLocalPath = PathHelper.Combine(LocalPath, Path.GetFileName(localPath), PathNormalizeType.LocalDelimiter | PathNormalizeType.RightTrim);
					string remoteItem = PathHelper.Combine(FullRepositoryPath, Path.GetFileName(localPath), PathNormalizeType.RemoteDelimiter);
					// A server item with the same name blocks the add before anything is copied
					// locally.
					if (TFSImplementor.VersionControl.ServerItemExists(remoteItem, ItemType.Any)) // checks ignorance of case
					{
						throw new OperationException(Properties.Resources.OBJECTEXISTS, remoteItem);
					}
					// When the source already sits at the target, for example LocalPath C:\ws\P
					// with source C:\ws\P\Lib, no copy is made and it is added in place.
					if (!PathHelper.Compare(newLocalPath, localPath, false, CompareType.Equal))
					{
						// An existing target folder is renamed aside with a random suffix, for
						// example C:\ws\P\Lib becomes C:\ws\P\Lib plus an 8.3-style random name.
						if (IOHelper.IsExistFileSystemObject(newLocalPath))
						{
							// Remembered so the finally block can restore its contents.
							renamedLocalPath = newLocalPath + Path.GetRandomFileName();
							IOHelper.RenameDirectory(newLocalPath, renamedLocalPath);
						}
						// A failed copy returns the error immediately; the finally block still
						// refreshes and copies the set-aside folder back.
						if (!IOHelper.CopyDirectory(localPath, newLocalPath))
						{
							response.AddError(Properties.Resources.CANNOTCOPYFOLDER, localPath, newLocalPath);
							return response;
						}
						localPathRenamed = true;
					}

					// Adds the copied folder recursively, passing true together with the comment
					// and changeset mode.
					response.Join(AddItem(newLocalPath, true, comment, commitInOneChangeset));
				}
				catch (ActivationException)
				{
					throw;
				}
				catch (Exception exception)
				{
					response.AddError(Properties.Resources.ADDFOLDERFAILED, ExceptionHelper.GetExceptionInfo(exception));
				}
				finally
				{
					// Refreshes with the original source path, not the copied one, on success and
					// on failure.
					UpdatedFolderInfo folderInfo = new UpdatedFolderInfo(this);
					folderInfo.AddItem(localPath, null);

					RefreshAfterAddItems(new UpdatedFolderInfo[] { folderInfo }, (!response.IsError));
	
					// Restores the set-aside content by copying it over the new folder with the
					// overwrite flag, then deletes the set-aside copy.
					if (localPathRenamed && !string.IsNullOrEmpty(newLocalPath) && !string.IsNullOrEmpty(renamedLocalPath))
					{
						IOHelper.CopyDirectory(renamedLocalPath, newLocalPath, true);
						IOHelper.DeleteDirectory(renamedLocalPath);
					}

					// Reverts the fake local path only if this call set one.
					if (folderFakeLocalPathHelper.IsLocalPathSet)
					{
						folderFakeLocalPathHelper.RevertLocalPath(this, string.Compare("SCWizard subfolders", comment, true) != 0);
					}
				}

				Logger.Trace("Response '{0}'", response);
				return response;
			}
			finally
			{
				Logger.Trace(info);
				Logger.Trace(Properties.Resources.METHODOUT, "ISourceControlResponse AddFolder(string localPath, string comment) [TFSControlFolder]");
			}
		}

		public ISourceControlResponse AddFile(string localPath, string comment)
		{
			return this.AddFile(localPath, comment, false);
		}
		/// <summary>
		/// A single file is added without sub-folders being created, so it lands directly in this
		/// folder under its file name.
		/// </summary>
		public ISourceControlResponse AddFile(string localPath, string comment, bool commitInOneChangeset)
		{
			// needCreateSubFolders false makes FilterAddingFiles shorten every path to its file
			// name.
			return InnerAddFiles(new string[] { localPath }, comment, false, commitInOneChangeset);
		}

		public ISourceControlResponse AddFiles(IEnumerable<string> filesPaths, string comment)
		{
			return this.AddFiles(filesPaths, comment, false);
		}
		/// <summary>
		/// Screens the paths against this folder's local path through
		/// SourceControlHelper.CheckAddingFiles, then adds only the allowed ones while keeping
		/// their sub-folder layout. The responses of both steps are joined.
		/// </summary>
		public ISourceControlResponse AddFiles(IEnumerable<string> filesPaths, string comment, bool commitInOneChangset)
		{
			List<string> allowedFiles;
			// Warnings and errors from screening stay in the returned response even if the later
			// add succeeds.
			ISourceControlResponse response = SourceControlHelper.CheckAddingFiles(filesPaths, LocalPath, out allowedFiles, false);
			response.Join(InnerAddFiles(allowedFiles, comment, true, commitInOneChangset));
			return response;
		}
		#endregion
		#region ISourceControlFolder Members

		/// <summary>
		/// The interface's two-argument AddFolder forwards to the public overload with one
		/// changeset per item.
		/// </summary>
		ISourceControlResponse ISourceControlFolder.AddFolder(string localPath, string comment)
		{
			return this.AddFolder(localPath, comment);
		}

		/// <summary>
		/// Creates a team project. On Vso, 2015 and 2017 servers it uses the REST project API with
		/// TFVC and the given process template; on other servers it creates a team project folder.
		/// Exceptions are turned into error text on the response.
		/// </summary>
		public ISourceControlResponse AddProject(string newFolderName, string comment, string projectTemplateId)
		{
			TFSControlResponse response = new TFSControlResponse();

			TeamProjectFolderOptions folderOpt = new TeamProjectFolderOptions(newFolderName);
			try
			{
				// Only these three server versions take the REST path; every other version uses
				// CreateTeamProjectFolder.
				if(TFSImplementor.TFSServerVersion == TfsVersion.Vso ||
					TFSImplementor.TFSServerVersion == TfsVersion.Tfs2015 ||
						TFSImplementor.TFSServerVersion == TfsVersion.Tfs2017)
				{
					// The names "Scrum", "CMMI" and "Agile" are mapped to their template ids; any
					// other value is passed on unchanged as a template id.
					switch (projectTemplateId)
					{
						// replace localized names
						case "Scrum":
							projectTemplateId = PROJECT_TEMPLATE_SCRUM;
							break;
						case "CMMI":
							projectTemplateId = PROJECT_TEMPLATE_CMMI;
							break;
						case "Agile":
							projectTemplateId = PROJECT_TEMPLATE_AGILE;
							break;
					}

					// The project always requests TFVC, written as "Tfvc", as its version control
					// type.
					SelsaRen.SourceControl.TFS.TeamProject.VsoTeamProject vsoTeamProject =
						new SelsaRen.SourceControl.TFS.TeamProject.VsoTeamProject(newFolderName, comment,
							new SelsaRen.SourceControl.TFS.TeamProject.Capabilities(
								new SelsaRen.SourceControl.TFS.TeamProject.VersionControl("Tfvc"),
								new SelsaRen.SourceControl.TFS.TeamProject.ProcessTemplate(projectTemplateId)));
					
					CreateTeamProject(vsoTeamProject);
				}
				else
				{
					// folderOpt carries only the new name and is used on this branch alone.
					TFSImplementor.VersionControl.CreateTeamProjectFolder(folderOpt);
				}
			}
			catch (Exception ex)
			{
				response.AddError(ex.Message);
			}
			response.AddSuccess(Properties.Resources.TEAMPROJECT_EMPTY_FOLDER_CREATED);
			return response;
		}

		/// <summary>
		/// Sends a create request for the project. It first uses client credentials that never
		/// prompt. If that fails with the anonymous-access error, or with only the generic
		/// aggregate message, it retries with federated credentials built from the cookie token of
		/// the authenticated server connection. Any other failure is rethrown.
		/// </summary>
		private void CreateTeamProject(VsoTeamProject project)
		{
			// Create team project object
			Dictionary<string, Dictionary<string, string>> capabilities = new Dictionary<string, Dictionary<string, string>>();
			Dictionary<string, string> versioncontrol = new Dictionary<string, string>();
			Dictionary<string, string> processTemplate = new Dictionary<string, string>();

			// The capabilities dictionary uses the keys the project API expects:
			// versioncontrol/sourceControlType and processTemplate/templateTypeId.
			versioncontrol.Add("sourceControlType", project.Capabilities.VersionControl.SourceControlType.ToString());
			processTemplate.Add("templateTypeId", project.Capabilities.ProcessTemplate.TemplateTypeId);
			capabilities.Add("versioncontrol", versioncontrol);
			capabilities.Add("processTemplate", processTemplate);

			Microsoft.TeamFoundation.Core.WebApi.TeamProject teamProject = new Microsoft.TeamFoundation.Core.WebApi.TeamProject
			{
				Name = project.ProjectName,
				Description = project.Description,
				Capabilities = capabilities
			};

			Exception ex = null;
			bool defaultCredentialsFailed = false;
			// Create new team project on server
			try
			{
				// DoNotPrompt keeps the first attempt from showing a credential dialog.
				TryCreateTeamProject(teamProject, 
                    new VssClientCredentials { PromptType = CredentialPromptType.DoNotPrompt });
			}
			catch (Exception e)
			{
				defaultCredentialsFailed = true;
				Logger.Error("Failed to authorize with default credentials.");
				Logger.Error(e.Message);
				
				Exception frEx = null;
				// The unauthorized exception is looked for directly or among the inner exceptions
				// of an AggregateException, since the blocking .Result calls wrap task failures
				// that way.
				if (e is VssUnauthorizedException)
				{
					frEx = e;
				}
				else if (e is AggregateException)
				{
					frEx = ((AggregateException)e).InnerExceptions.FirstOrDefault(exception => exception is VssUnauthorizedException);
				}
				// Only the exact anonymous-access message sets ex, and only ex is rethrown after a
				// failed federated retry.
				if (frEx != null && IsAuthRequiredException(frEx))
				{
					ex = e;
					// try Federated Credentials
				}
				else if(!e.Message.Equals("One or more errors occurred."))
				{
					// Failures other than auth-required are rethrown, unless the message is the
					// generic text an AggregateException carries by default; that case falls
					// through to the federated retry without setting ex.
					throw;
				}
			}

			// Returns when the first attempt succeeded.
			if (!defaultCredentialsFailed) return;
			Logger.Warning("Try to authorize via federated credentials");
			try
			{
				var tfsServer = TFSImplementor.Server;
				
				// Each early return below only logs; no exception reaches the caller on these
				// paths.
				if (!tfsServer.HasAuthenticated)
				{
					Logger.Error("Server not authenticated");
					return;
				}
				
				var credentials = tfsServer.ClientCredentials.Federated;
				var fedCredentialsType = credentials.GetType();
				const BindingFlags reflectionBindingFlags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
				
				// The token is read through reflection from the InitialToken property, public or
				// not, because the federated credential type offers no other way to get it here.
				var property = fedCredentialsType.GetProperty("InitialToken", reflectionBindingFlags);
				if (property == null)
				{
					Logger.Error("Token property not found");
					return;
				}

				var propertyValue = property.GetValue(credentials, reflectionBindingFlags, null, null, null);
				if(propertyValue == null)
				{
					Logger.Error("Property value is null");
					return;
				}

				// Only a CookieToken carries the cookie collection needed to build the federated
				// token.
				var cookieToken = propertyValue as CookieToken;
				if(cookieToken == null)
				{
					Logger.Error("CookieToken value is null");
					return;
				}
				// Replays the server connection's cookies as a federated credential for the second
				// attempt.
				var fedCredentials = new VssFederatedCredential(new VssFederatedToken(cookieToken.CookieCollection));
				TryCreateTeamProject(teamProject, fedCredentials);
			}
			catch (VssUnauthorizedException fr)
			{
				Logger.Error("Failed to authorize with federated credentials.");
				Logger.Error(fr.Message);
				// An unauthorized retry rethrows the first error only if it was the auth-required
				// case. After a generic aggregate failure, ex is null and the method returns
				// normally.
				if(ex != null) throw ex;
			}
		}
		
		/// <summary>
		/// Recognises the auth-required case by exact comparison with the server's
		/// anonymous-access-denied message; any change in wording makes this false.
		/// </summary>
		private static bool IsAuthRequiredException(Exception ex)
		{
			return ex.Message.Equals("TF400813: Resource not available for anonymous access. Client authentication required.");
		}

		/// <summary>
		/// Creates the project with the chosen credentials, blocks until the create operation is
		/// queued, then polls the project until its state is WellFormed. Windows authentication
		/// uses the passed credentials; otherwise a Windows credential is built from the stored
		/// login and password.
		/// </summary>
		private void TryCreateTeamProject(Microsoft.TeamFoundation.Core.WebApi.TeamProject teamProject, VssClientCredentials integratedCredentials)
		{
			VssCredentials credentials;
			// With Windows authentication, the passed credentials are used as they are.
			if (TFSImplementor.IsWindowsAuthentication)
			{
				credentials = integratedCredentials;
			}
			else
			{
				string loginName;
				// The domain is appended only when set and not already at the end of the login:
				// "svc" with domain "dom" gives "svc@dom", while "svc@dom" stays unchanged.
				if (String.IsNullOrEmpty(TFSImplementor.Domain) || TFSImplementor.LoginName.EndsWith(TFSImplementor.Domain))
				{
					loginName = TFSImplementor.LoginName;
				}
				else
				{
					loginName = TFSImplementor.LoginName + "@" + TFSImplementor.Domain;
				}

				credentials = new VssCredentials(new WindowsCredential(new NetworkCredential(loginName, TFSImplementor.Password)));
			}

			// A new connection to the collection URI is made for each call, using the credentials
			// chosen above.
			VssConnection connection = new VssConnection(TFSImplementor.VersionControl.TeamProjectCollection.Uri, credentials);
			ProjectHttpClient projectClient = connection.GetClient<ProjectHttpClient>();

			// .Result blocks the caller, and a failure surfaces as an AggregateException, which
			// CreateTeamProject inspects.
			OperationReference projectCreateOperationReference = projectClient.QueueCreateProject(teamProject).Result;

			// CheckStatus is async void, so control returns here as soon as its first await
			// yields; the state loop below is what actually waits.
			CheckStatus(connection, projectCreateOperationReference);

			//Wait for the project to be created before continuing.
			ProjectState projectState = ProjectState.New;

			// Polls GetProject with no delay and no limit until the project reports WellFormed.
			while (projectState != ProjectState.WellFormed)
			{
				teamProject = projectClient.GetProject(teamProject.Name, true).Result;
				projectState = teamProject.State;
			}
		}

		/// <summary>
		/// Reads the queued operation's status and, until it is Cancelled, Failed or Succeeded,
		/// re-reads it on a background task about once a second. Because it returns void, callers
		/// cannot await it; the first read blocks through .Result.
		/// </summary>
		private async void CheckStatus(VssConnection projectVssConnectionForKnownProjectCollection, OperationReference operationReferencee)
		{
			var operationsHttpClientForKnownProjectCollection = projectVssConnectionForKnownProjectCollection.GetClient<OperationsHttpClient>();
			var operationId = operationReferencee.Id;
			var projectCreationOperationStatus = operationsHttpClientForKnownProjectCollection.GetOperation(operationId);
			var projectCreationOperationStatusResult = projectCreationOperationStatus.Result;

			// Failed and Cancelled end the loop just as Succeeded does; the outcome is not
			// reported back.
			while ((projectCreationOperationStatusResult.Status != OperationStatus.Cancelled) &&
					(projectCreationOperationStatusResult.Status != OperationStatus.Failed) &&
					(projectCreationOperationStatusResult.Status != OperationStatus.Succeeded))
			{
				// Each pass waits on ProjectOperationStatus, which delays 1000 ms before querying,
				// so a status is read about once a second.
				await Task.Run(() => projectCreationOperationStatusResult = ProjectOperationStatus(operationsHttpClientForKnownProjectCollection, operationReferencee).Result);
			}
		}

		/// <summary>
		/// Waits one second, then fetches the operation's current state. This helper is the pause
		/// between polls in CheckStatus.
		/// </summary>
		private async Task<Operation> ProjectOperationStatus(OperationsHttpClient operationsHttpClientForKnownProjectCollection, OperationReference operationReferencee)
		{
			// The delay comes before the query, so even the first re-check is one second after the
			// previous read.
			await Task.Delay(1000);

			var operationId = operationReferencee.Id;
			var projectCreationOperationStatus = operationsHttpClientForKnownProjectCollection.GetOperation(operationId);
			await projectCreationOperationStatus;
			return projectCreationOperationStatus.Result;
		}

		/// <summary>
		/// Deletes the team project named like this folder through the REST API. It queues the
		/// deletion, starts CheckStatus, then polls until the project is Deleted or can no longer
		/// be found.
		/// </summary>
		private void DeleteOperation()
		{
			// Here the domain is appended whenever it is set, without the ends-with check used in
			// TryCreateTeamProject.
			WindowsCredential windowsCredential = new WindowsCredential(new NetworkCredential(
				String.IsNullOrEmpty(TFSImplementor.Domain) ? TFSImplementor.LoginName : TFSImplementor.LoginName + "@" + TFSImplementor.Domain,
				TFSImplementor.Password));
			VssConnection connection = new VssConnection(TFSImplementor.VersionControl.TeamProjectCollection.Uri, new VssCredentials(windowsCredential));
			ProjectHttpClient projectClient = connection.GetClient<ProjectHttpClient>();

			// The project is looked up by this folder's Name, so the folder must carry the team
			// project's name.
			Microsoft.TeamFoundation.Core.WebApi.TeamProject teamProject = projectClient.GetProject(Name, true).Result;
			// Deletion is queued by project id; .Result blocks until the request is accepted.
			OperationReference projectDeleteOperationReference = projectClient.QueueDeleteProject(teamProject.Id).Result;

			CheckStatus(connection, projectDeleteOperationReference);

			//Wait for the project to be deleted before continuing.
			try
			{
				// Polls without delay; once the project is gone, GetProject usually throws rather
				// than returning a Deleted state.
				ProjectState projectState = ProjectState.Deleting;
				while (projectState != ProjectState.Deleted)
				{
					teamProject = projectClient.GetProject(teamProject.Name, true).Result;
					projectState = teamProject.State;
				}
			}
			catch (AggregateException ex)
			{
				// "Project does not exist" counts as finished; any other failure is rethrown.
				if (!(ex.InnerException is ProjectDoesNotExistWithNameException))
				{
					throw;
				}
			}
		}

        /// <summary>
        /// Deletes the team project behind this folder. Vso, 2015 and 2017 servers use the REST
        /// delete; other servers use the external delete tool, and if that fails the folder's items
        /// are destroyed on the server. Exceptions become error text.
        /// </summary>
        public ISourceControlResponse DeleteProject()
        {
            TFSControlResponse response = new TFSControlResponse();
            try
            {
                // Same version test as in AddProject, so projects created through the REST path
                // are also deleted through it.
                if (TFSImplementor.TFSServerVersion == TfsVersion.Vso ||
                    TFSImplementor.TFSServerVersion == TfsVersion.Tfs2015 ||
                        TFSImplementor.TFSServerVersion == TfsVersion.Tfs2017)
                {
                    DeleteOperation();
                }
                else
                {
					// The destroy fallback runs when the tool exits with a non-zero code or cannot
					// be started at all.
					if(!DeleteRegularTFSProject())
					{
						// Destroys the whole subtree at latest and asks the server to start
						// cleanup right away.
						ItemSpec processItem = new ItemSpec(FullRepositoryPath, RecursionType.Full);
						TFSImplementor.VersionControl.Destroy(processItem, VersionSpec.Latest, null, DestroyFlags.StartCleanup);
					}
                }
            }
            catch (Exception ex)
            {
                response.AddError(ex.Message);
            }
            response.AddSuccess(Properties.Resources.TEAMPROJECT_FOLDER_DELETED);
            return response;
        }

        #endregion
        #region ISourceControlFolder Members

        /// <summary>
        /// The interface's AddFile with an out parameter goes to the base implementation, not
        /// through InnerAddFiles.
        /// </summary>
        ISourceControlResponse ISourceControlFolder.AddFile(string localPath, string comment, out ISourceControlFile addedFile)
        {
            return base.AddFile(localPath, comment, out addedFile);
        }

        #endregion
        #region ISourceControlFolder Members

        public ISourceControlResponse Delete(string comment)
		{
			return Delete(comment, false);
		}
		/// <summary>
		/// Deletes this folder after undoing this user's pending edits under it. If fewer undos
		/// succeed than files were listed, the delete is refused with an error.
		/// </summary>
		public ISourceControlResponse Delete(string comment, bool commitInOneChangeset)
		{
			string info = String.Format("RepositoryPath '{0}', Comment '{1}'", RepositoryPath, comment);
			Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse Delete(string comment) [TFSControlFolder]");
			Logger.Trace(info);
			
			try
			{
				CheckObsoleteStatus();
				
				SourceControlResponse response = new SourceControlResponse();
				try
				{
					ValidDeleteFolder();
					
					// GetCheckedOutFiles lists only file edits owned by the current login across
					// the full subtree.
					StringList checkedOutItems = GetCheckedOutFiles();
					if (checkedOutItems.Count > 0)
					{
						// Undo returns how many changes were undone; a count lower than the list
						// means some edit could not be undone.
						if (TFSImplementor.Workspace.Undo(checkedOutItems.ToArray()) != checkedOutItems.Count)
						{
							throw new OperationException(Properties.Resources.COULDNTUNLOCK, RepositoryPath);
						}
					}
					
					// The inherited Delete is called with true as its first argument, together
					// with the comment and changeset mode.
					response.Join(Delete(true, comment, commitInOneChangeset));
				}
				catch (ActivationException)
				{
					throw;
				}
				catch (Exception exception)
				{
					response.AddError(Properties.Resources.DELETEFAILED2, ExceptionHelper.GetExceptionInfo(exception));
				}

				Logger.Trace("Response '{0}'", response);
				return response;				
			}
			finally
			{
				Logger.Trace(info);
				Logger.Trace(Properties.Resources.METHODOUT, "ISourceControlResponse Delete(string comment) [TFSControlFolder]");
			}
		}
		
		public ISourceControlResponse Clean(string comment)
		{
			return Clean(comment, false);
		}

        /// <summary>
        /// Empties the folder but keeps it. It undoes this user's pending edits, then deletes each
        /// child, stopping at the first error. The refresh in the finally block is told whether
        /// everything succeeded.
        /// </summary>
        public ISourceControlResponse Clean(string comment, bool commitInOneChangeset)
		{
			string info = String.Format("RepositoryPath '{0}', Comment '{1}'", RepositoryPath, comment);
			Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse Clean(string comment) [TFSControlFolder]");
			Logger.Trace(info);
			
			try
			{
				CheckObsoleteStatus();
				
				SourceControlResponse response = new SourceControlResponse();				
				try
				{
					ValidCleanFolder();

					// Same pending-edit undo as in Delete, with the same all-or-error rule.
					StringList checkedOutItems = GetCheckedOutFiles();
					if (checkedOutItems.Count > 0)
					{
						if (TFSImplementor.Workspace.Undo(checkedOutItems.ToArray()) != checkedOutItems.Count)
						{
							throw new OperationException(Properties.Resources.COULDNTUNLOCK, RepositoryPath);
						}
					}

					// Works on a snapshot array, so the loop is not affected if deleting a child
					// changes the Items collection.
					TFSControlItem[] itemsToDelete = new TFSControlItem[Items.Count];
					Items.CopyTo(itemsToDelete, 0);
					foreach (TFSControlItem subItem in itemsToDelete)
					{
						// Each child is deleted with false as its first argument, unlike the true
						// passed when the folder itself is deleted.
						response.Join(subItem.Delete(false, comment, commitInOneChangeset));
						// IsError covers the whole joined response, so the first failed child
						// aborts the rest; children deleted before it stay deleted.
						if (response.IsError)
						{
							throw new OperationException(Properties.Resources.COULDNTDELETE, FullRepositoryPath);
						}
					}
				}
				catch (ActivationException)
				{
					throw;
				}
				catch (Exception exception)
				{
					response.AddError(Properties.Resources.CLEANFAILED, ExceptionHelper.GetExceptionInfo(exception));
				}
				finally
				{
					RefreshAfterCleanFolder(!response.IsError);
				}

				Logger.Trace("Response '{0}'", response);
				return response;				
			}
			finally
			{
				Logger.Trace(info);
				Logger.Trace(Properties.Resources.METHODOUT, "ISourceControlResponse Clean(string comment) [TFSControlFolder]");
			}
		}
		
		/// <summary>
		/// Hides the base Find with a search relative to this folder's RepositoryPath over its
		/// children. Reading Items loads them if needed.
		/// </summary>
		public new ISourceControlItem Find(string path)
		{
			string info = String.Format("RepositoryPath '{0}', Path '{1}'", RepositoryPath, path);
			Logger.Trace(Properties.Resources.METHODIN, "ISourceControlItem Find(string path) [TFSControlFolder]");
			Logger.Trace(info);
			
			try
			{
				return SourceControlHelper.Find(path, RepositoryPath, Items);
			}
			finally
			{
				Logger.Trace(info);
				Logger.Trace(Properties.Resources.METHODOUT, "ISourceControlItem Find(string path) [TFSControlFolder]");
			}
		}
		
		/// <summary>
		/// Sets this folder's local path, normalized to local delimiters with the trailing
		/// separator removed, through the implementor's local path helper. recursive is passed on
		/// to that helper.
		/// </summary>
		public void SetLocalPath(string localPath, bool recursive)
		{
			string info = String.Format("RepositoryPath '{0}', value '{1}', recursive '{2}'", RepositoryPath, localPath, recursive);
			Logger.Trace(Properties.Resources.METHODIN, "void SetLocalPath(string localPath, bool recursive) [TFSControlFolder]");
			Logger.Trace(info);
			
			try
			{
				CheckObsoleteStatus();
				
				// Normalizing first means "C:\ws\P\" and "C:\ws\P" are stored the same way.
				string value = PathHelper.Normalize(localPath, PathNormalizeType.LocalDelimiter | PathNormalizeType.RightTrim);
				Logger.Trace(string.Format(Properties.Resources.LOGGERLOCALPATHPROPERTY, LocalPath, value));
				TFSImplementor.LocalPathHelper.SetLocalPath(this.Item, value, recursive);
			}
			catch (SourceControlException)
			{
				// Source-control exceptions keep their type and message.
				throw;
			}
			catch (Exception exception)
			{
				// Any other failure is wrapped in an OperationException that names the requested
				// path, the repository path and the original message.
				throw new OperationException(Properties.Resources.CANTSETLOCALPATH, exception,
					localPath, RepositoryPath, exception.Message);
			}
			finally
			{
				Logger.Trace(info);
				Logger.Trace(Properties.Resources.METHODOUT, "void SetLocalPath(string localPath, bool recursive) [TFSControlFolder]");
			}
		}
		
		/// <summary>
		/// Resolved on each read through GetLocalPath after the obsolete check. ToString reads it
		/// too, so a debug dump of an obsolete folder also goes through that check.
		/// </summary>
		public string LocalPath
		{
			get
			{
				string info = String.Format("RepositoryPath '{0}'", RepositoryPath);
				Logger.Trace(Properties.Resources.METHODIN, "string LocalPath [Get] [TFSControlFolder]");
				Logger.Trace(info);
				
				try
				{
					CheckObsoleteStatus();
					
					string result = GetLocalPath();
					Logger.Trace("LocalPath: {0}", result);
					return result;
				}
				finally
				{
					Logger.Trace(info);
					Logger.Trace(Properties.Resources.METHODOUT, "string LocalPath [Get] [TFSControlFolder]");
				}
			}
		}
		#endregion
		#region Properties
		/// <summary>
		/// The getter calls LoadItems before returning m_items, so reading Items may hit the
		/// server.
		/// </summary>
		public ISourceControlItemList Items
		{
			get
			{
				LoadItems();
				return m_items;
			}
			// The setter casts to SourceControlItemList, so any other ISourceControlItemList
			// implementation throws InvalidCastException.
			set { SetItems((SourceControlItemList)value); }
		}
		/// <summary>
		/// Plain accessor for m_isLoadItemsRecursive.
		/// </summary>
		public bool LoadItemsRecursive
		{
			get { return m_isLoadItemsRecursive; }
			set { m_isLoadItemsRecursive = value; }
		}
		/// <summary>
		/// Gets the full repository path.
		/// </summary>
		/// <value>The full repository path.</value>
		public string GetRootRepoPath
		{
			get { return FullRepositoryPath; }
		}
		#endregion
        #region Internal methods
        /// <summary>
        /// Returns the server paths of files under this folder, at any depth, that have a pending
        /// Edit in a pending set owned by the current login. Owners are compared
        /// case-insensitively. Delete and Clean undo these before removing items.
        /// </summary>
        internal StringList GetCheckedOutFiles()
		{
			string info = String.Format("RepositoryPath '{0}'", RepositoryPath);
			Logger.Trace(Properties.Resources.METHODIN, "StringList GetCheckedOutFiles() [TFSControlFolder]");
			Logger.Trace(info);
			
			try
			{
				StringList checkedOutFiles = new StringList();
				// Asks for pending sets of every owner across the full subtree; the owner filter
				// is applied below.
				PendingSet[] pendingSets = TFSImplementor.VersionControl.GetPendingSets(new string[] { Item.ServerItem }, RecursionType.Full);
				foreach (PendingSet pendingSet in pendingSets)
				{
					foreach (PendingChange pendingChange in pendingSet.PendingChanges)
					{
						// Tests the Edit bit, so Edit combined with Lock or other flags also
						// counts, while a pending Add alone does not.
						if (((pendingChange.ChangeType & ChangeType.Edit) == ChangeType.Edit)
							&& (pendingChange.ItemType == ItemType.File)
							&& (StringHelper.CompareIgnoreCase(pendingSet.OwnerName, Implementor.LoginName)))
						{
							checkedOutFiles.Add(pendingChange.ServerItem);
						}
					}

				}
				return checkedOutFiles;
			}
			finally
			{
				Logger.Trace(info);
				Logger.Trace(Properties.Resources.METHODOUT, "StringList GetCheckedOutFiles() [TFSControlFolder]");
			}
		}

		/// <summary>
		/// Sorts locked files under this folder by owner. A lock held by the current login goes to
		/// lockedFiles, and a lock held by anyone else goes to busyFiles as "path [owner]". A null
		/// list skips that category.
		/// </summary>
		protected override void GetLockedBusyFreeFiles(bool recursive, StringList lockedFiles, StringList busyFiles, StringList freeFiles)
		{
			string info = String.Format("RepositoryPath '{0}', Recursive '{1}'", RepositoryPath, recursive);
			Logger.Trace(Properties.Resources.METHODIN, "void GetLockedBusyFreeFiles(bool recursive, StringList lockedFiles, StringList busyFiles, StringList freeFiles) [TFSControlFolder]");
			Logger.Trace(info);
			
			try
			{
				PendingSet[] pendingSets = TFSImplementor.VersionControl.GetPendingSets(new string[] { this.Item.ServerItem }, RecursionType.Full);
				foreach (PendingSet pendingSet in pendingSets)
				{
					foreach (PendingChange pendingChange in pendingSet.PendingChanges)
					{
						// Only file changes with the Lock bit count; locks on folders are not
						// reported.
						if (((pendingChange.ChangeType & ChangeType.Lock) == ChangeType.Lock)
							&& (pendingChange.ItemType == ItemType.File))
						{
							// The owner is compared case-insensitively with the implementor's
							// login name.
							if (StringHelper.CompareIgnoreCase(pendingSet.OwnerName, base.Implementor.LoginName))
							{
								if (lockedFiles != null)
								{
									lockedFiles.Add(pendingChange.ServerItem);
								}
							}
							else
							{
								if (busyFiles != null)
								{
									// The owner is appended in brackets, for example "$/P/a.sql
									// [dom\other]", so callers can show who holds the lock.
									busyFiles.Add(String.Format("{0} [{1}]", pendingChange.ServerItem, pendingSet.OwnerName));
								}
							}
						}
					}
				}
			}
			finally
			{
				Logger.Trace(info);
				Logger.Trace(Properties.Resources.METHODOUT, "void GetLockedBusyFreeFiles(bool recursive, StringList lockedFiles, StringList busyFiles, StringList freeFiles) [TFSControlFolder]");
			}
		}

		/// <summary>
		/// Adds cached child entries for paths just added locally and keeps the cache sorted. If
		/// the children were never loaded, nothing is added.
		/// </summary>
		protected override void AddIntoItems(ICollection<UpdatedItemInfo> itemsToAdd)
		{
			// With no cache there is nothing to keep in sync.
			if (m_items == null)
			{
				return;
			}

			foreach (var item in itemsToAdd)
			{
				// The server path is this folder's path plus the entry's file name, for example
				// $/P + C:\ws\P\a.sql gives $/P/a.sql.
				string serverItemPath = PathHelper.Combine(FullRepositoryPath, System.IO.Path.GetFileName(item.LocalPath), PathNormalizeType.RemoteDelimiter);
				TFSControlItem newItem;
				// Anything that is not an existing file, including a path that no longer exists,
				// becomes a folder child.
				if (!File.Exists(item.LocalPath))
				{
					newItem = new TFSControlFolder(System.IO.Path.GetFileName(item.LocalPath),
						serverItemPath, base.Implementor, this);
				}
				else
				{
					newItem = new TFSControlFile(System.IO.Path.GetFileName(item.LocalPath),
						serverItemPath, base.Implementor, this);
				}

				m_items.Add(newItem);
			}

			if (itemsToAdd.Count > 0)
			{
				// Sorted only when something was added, restoring the list order after the
				// appends.
				m_items.Sort();
			}
		}

		/// <summary>
		/// Child lists for this folder are TFS-specific lists bound to it.
		/// </summary>
		protected override SourceControlItemList GetListInstance()
		{
			return new TFSControlItemList(this);
		}
		#endregion
		#region Private methods
		/// <summary>
		/// Adds local files to this folder. The paths are filtered and copied into place by
		/// FilterAddingFiles, added as one batch through AddItems, and analyzed to work out which
		/// folders changed. In the finally block it refreshes those folders, deletes the paths
		/// FilterAddingFiles returned, and reverts any temporary local path.
		/// </summary>
		private SourceControlResponse InnerAddFiles(IEnumerable<string> localPaths, string comment, bool needCreateSubFolders,
			bool commitInOneChangeset)
		{
			TFSControlResponse response = new TFSControlResponse();
			List<string> filesForDelete = null;
			List<UpdatedFolderInfo> updatedFoldersInfo = new List<UpdatedFolderInfo>();

			FolderFakeLocalPathHelper folderFakeLocalPathHelper = new FolderFakeLocalPathHelper();
			try
			{
				// An empty input list gives a warning, not an error, and returns before any
				// validation.
				if (localPaths.ToList<string>().Count <= 0)
				{
					response.AddWarning(Properties.Resources.ADDFILESFAILED, Properties.Resources.EMPTYLOCALPATHSLIST);
					return response;
				}

				ValidActivationAndNotObsolete();
				// A temporary local path is set when the folder has none, so the paths below can
				// be combined; it is reverted in the finally block.
				if (string.IsNullOrEmpty(LocalPath))
				{
					folderFakeLocalPathHelper.SetLocalPath(this, false);
				}

				List<string> files = new List<string>(localPaths);
				// When sub-folders are not created, every file is flattened to its file name under
				// this folder.
				bool needShortLocalPath = (!needCreateSubFolders);

				// Rejected paths are removed from files and reported as errors; the rest are
				// added.
				response.Join(FilterAddingFiles(files, out filesForDelete, needShortLocalPath));
				if (files.Count > 0)
				{
					ICollection<string> addedFile;
					SourceControlResponse resultAddFiles = AddItems(files.ToArray(), false, comment, out addedFile, commitInOneChangeset);
					response.Join(resultAddFiles);
					
					// Updated folders are worked out only after a successful add, from the paths
					// actually added.
					if (!resultAddFiles.IsError)
					{
						FilesPathsAnalyzer analyzer = new FilesPathsAnalyzer();
						analyzer.Analyze(addedFile, needCreateSubFolders, this);
						updatedFoldersInfo = new List<UpdatedFolderInfo>(analyzer.UpdatedFolders);
					}
				}

				Logger.Trace("Response '{0}'", response);				
			}
			catch (ActivationException)
			{
				throw;
			}
			catch(Exception exception)
			{
				response.AddError(Properties.Resources.ADDFILESFAILED, ExceptionHelper.GetExceptionInfo(exception));
			}
			finally
			{
				// The success flag for the refresh is "at least one folder was updated", not the
				// error state of the response.
				RefreshAfterAddItems(updatedFoldersInfo, (updatedFoldersInfo.Count > 0));

				/* delete temp filtered files 
				   like *.co.sql for modified procedures
				 */
				if (filesForDelete != null)
				{
					// These are the paths FilterAddingFiles recorded and returned for deletion
					// after the add.
					foreach (string fileForDelete in filesForDelete)
					{
						IOHelper.DeleteFile(fileForDelete);
					}
				}

				// restore parent directory
				if (folderFakeLocalPathHelper.IsLocalPathSet)
				{
					// Reverting here pairs with the SetLocalPath call above, whatever path the
					// method took.
					folderFakeLocalPathHelper.RevertLocalPath(this, false);
				}
			}

			return response;
		}

		/// <summary>
		/// Validates each path and works out its target under this folder's local path, rejecting
		/// names that already exist on the server. Files that must be shortened are copied into the
		/// target. A path that fails is removed from the list with an error, so the list shrinks in
		/// place. The original paths of copied files are returned so the caller can delete them
		/// afterwards.
		/// </summary>
		private SourceControlResponse FilterAddingFiles(IList<string> localPaths, out List<string> filesToDelete, bool needShortLocalPath)
		{
			SourceControlResponse response = new SourceControlResponse();

			// A StringDictionary is used as a set of paths; its keys are stored lower-cased, so
			// paths differing only in case collapse into one entry.
			StringDictionary updatedFileList = new StringDictionary();
			for (int i = 0; i < localPaths.Count; )
			{
				try
				{
					string localPath = localPaths[i]; 
					ValidAddFile(localPath);
					
					// Once one file lies outside LocalPath, the flag stays true, and every later
					// file is also shortened to its file name.
					needShortLocalPath |= !PathHelper.StartWith(localPath, LocalPath, PathNormalizeType.LocalDelimiter | PathNormalizeType.RightTrim);
					// The relative form removes every occurrence of LocalPath from the path; for
					// LocalPath C:\ws\P and file C:\ws\P\sub\a.sql it yields "\sub\a.sql".
					string fileItemName = needShortLocalPath ? Path.GetFileName(localPath) : localPath.Replace(LocalPath, string.Empty);
					string newLocalPath = PathHelper.Combine(LocalPath, fileItemName, PathNormalizeType.LocalDelimiter | PathNormalizeType.RightTrim);

					string remoteItem = PathHelper.Combine(FullRepositoryPath, fileItemName, PathNormalizeType.RemoteDelimiter | PathNormalizeType.RightTrim);
					// An existing server item with that name rejects this one file and leaves the
					// others to continue.
					if (TFSImplementor.VersionControl.ServerItemExists(remoteItem, ItemType.Any))
					{
						throw new OperationException(Properties.Resources.OBJECTEXISTS, remoteItem);
					}
					
					// if filter is configured
					if (needShortLocalPath && !PathHelper.Compare(newLocalPath, localPath, false, CompareType.Equal))
					{
						// Any existing file or folder at the target is deleted before the copy.
						if (IOHelper.IsExistFileSystemObject(newLocalPath))
						{
							IOHelper.DeleteFileSystemObject(newLocalPath);
						}
						if (!IOHelper.CopyFile(localPath, newLocalPath, false))
						{
							throw new FileSystemException(Properties.Resources.CANNOTCOPYFOLDER, localPath, newLocalPath);
						}

						if (!string.IsNullOrEmpty(newLocalPath))
						{
							// The original source path is recorded, not the copy, and the list
							// entry is switched to the copied path.
							if (!updatedFileList.ContainsKey(localPath))
							{
								updatedFileList.Add(localPath, null);
							}
							localPaths[i] = newLocalPath;
						}
					}

					i++;
				}
				catch(Exception exception)
				{
					// On failure the entry is removed and the index is not advanced, so the next
					// path slides into slot i.
					localPaths.RemoveAt(i); 
					response.AddError(Properties.Resources.ADDFILEFAILED, ExceptionHelper.GetExceptionInfo(exception));
				}
			}

			// provide external management of 'filter' files
			filesToDelete = new List<string>();
			// Every recorded source path is handed back for deletion once the add is done.
			if (updatedFileList.Keys.Count > 0)
			{
				string[] temp = new string[updatedFileList.Keys.Count];
				updatedFileList.Keys.CopyTo(temp, 0);
				filesToDelete.AddRange(temp);
			}

			return response;
		}

		/// <summary>
		/// Fills parallel server and local path lists from the cached child files and drops pairs
		/// whose local file does not exist, with a success note for each. Index i refers to the
		/// same file in both lists.
		/// </summary>
		private SourceControlResponse GetExistSubFiles(bool recursive, ref StringList remoteItems, ref StringList localItems)
		{
			SourceControlResponse response = new SourceControlResponse();
			
			GetSubFiles(recursive, ref remoteItems, ref localItems);

			for (int i = 0; i < remoteItems.Count; )
			{
				// Removing from both lists at the same index keeps the pairing intact.
				if (!File.Exists(localItems[i])) 
				{
					response.AddSuccess(Properties.Resources.LOCALFILENOTEXIST, localItems[i]);
					remoteItems.RemoveAt(i);
					localItems.RemoveAt(i);
				}
				else
				{
					++i;
				}
			}
			
			return response;
		}
		/// <summary>
		/// Shortcut for this folder's own server path.
		/// </summary>
		private StringList GetRemoteItems(bool recursive, bool includeRoot, VersionSpec version)
		{
			return GetRemoteItems(FullRepositoryPath, recursive, includeRoot, version);
		}
		/// <summary>
		/// Lists the items to hand to a workspace call for url: the url itself when includeRoot is
		/// set and, when not recursive, its direct files at the given version. When recursive, only
		/// the root (or nothing) is returned, and the caller's recursion type covers the depth.
		/// </summary>
		private StringList GetRemoteItems(string url, bool recursive, bool includeRoot, VersionSpec version)
		{
			// Keeps the url as passed, even when the lookup below switches to the folder's older
			// path.
			StringList result = includeRoot ? new StringList { url } : new StringList();

			// For a changeset version, the folder is found at latest and then by item id at that
			// changeset, so its files are listed from the path it had then.
			if (version is ChangesetVersionSpec)
			{
				var localFolder = TFSImplementor.VersionControl.GetItem(url, VersionSpec.Latest);
				if (localFolder != null)
				{
					localFolder = TFSImplementor.VersionControl.GetItem(localFolder.ItemId, ((ChangesetVersionSpec)version).ChangesetId);
					if (localFolder != null)
					{
						url = localFolder.ServerItem;
					}
				}
			}

			// Only direct files are listed; subfolders are not included.
			if (!recursive)
			{
				foreach (Item item in TFSImplementor.VersionControl.GetItems(url, version, RecursionType.OneLevel).Items)
				{
					if (item.ItemType == ItemType.File)
					{
						result.Add(item.ServerItem);
					}
				}
			}

			return result;
		}
		/// <summary>
		/// Lists only files under url, one level or the full subtree, from a GetItems call made
		/// without a version spec. url itself and all folders are left out.
		/// </summary>
		private StringList GetAllRemoteFiles(string url, bool recursive)
		{
			StringList result = new StringList();

			// Full recursion when recursive, otherwise only direct children.
			foreach (Item item in TFSImplementor.VersionControl.GetItems(url, recursive ? RecursionType.Full : RecursionType.OneLevel).Items)
			{
				if (item.ItemType == ItemType.File)
				{
					result.Add(item.ServerItem);
				}
			}

			return result;
		}
		/// <summary>
		/// Walks the cached child tree, loading children through Items, and appends each file's
		/// server and local path to the lists. A null list is skipped. Recursion appends to the
		/// same lists, depth first.
		/// </summary>
		private void GetSubFiles(bool recursive, ref StringList remoteItems, ref StringList localItems)
		{			
			foreach (ISourceControlItem item in Items)
			{
				// Casts to the concrete TFS types, so every child must be a TFSControlFile or
				// TFSControlFolder.
				if (item is ISourceControlFile)
				{
					if (remoteItems != null)
					{
						remoteItems.Add(((TFSControlFile)item).FullRepositoryPath);
					}
					if (localItems != null)
					{
						localItems.Add(((TFSControlFile)item).LocalPath);
					}
				}
				// Subfolders are entered only when recursive; their own children load on demand.
				if (recursive && (item is ISourceControlFolder))
				{
					((TFSControlFolder)item).GetSubFiles(true, ref remoteItems, ref localItems);
				}
			}
		}

		/// <summary>
		/// Shortens a server path to a display key. From the first "CustomScripts" onwards if that
		/// text occurs anywhere, otherwise the last two segments. "$/P/Db/CustomScripts/x.sql"
		/// gives "CustomScripts/x.sql", and "$/P/Db/Tables/t.xml" gives "Tables/t.xml".
		/// </summary>
		private string FormatItemPath(string path)
		{
			string result;
			// A case-sensitive substring test that also matches inside longer names such as
			// "MyCustomScriptsOld".
			if (path.Contains("CustomScripts"))
			{
				result = path.Substring(path.IndexOf("CustomScripts", StringComparison.Ordinal));
			}
			else
			{
				// Splits on '/' only; a path without '/' is returned unchanged.
				string[] sourcePathPieces = path.Split('/');
				if (sourcePathPieces.Length > 1)
				{
					result = sourcePathPieces[sourcePathPieces.Length - 2] + "/" + sourcePathPieces[sourcePathPieces.Length - 1];
				}
				else
				{
					result = path;
				}
			}
			return result;
		}
		/// <summary>
		/// Runs a preview get of the path at latest and, only if something needs to change, a real
		/// get with Overwrite. No change needed counts as success, and any failed item gives a
		/// warning.
		/// </summary>
		private ISourceControlResponse GetLatest(string fullRepositoryPath, RecursionType recursionType, VersionSpec versionSpec)
		{
			TFSControlResponse response = new TFSControlResponse();
			var getRequest = new GetRequest(new ItemSpec(fullRepositoryPath, recursionType), VersionSpec.Latest);
			// The preview makes no local changes and only reports whether a real get is needed.
			var status = TFSImplementor.Workspace.Get(getRequest, GetOptions.Preview);
			if (!status.NoActionNeeded)
			{
				// NumFailures of 0 is success, and any other count is a warning.
				if (TFSImplementor.Workspace.Get(getRequest, GetOptions.Overwrite).NumFailures == 0)
				{
					response.AddSuccess(Properties.Resources.GET_LATEST_SUCCESS);
				}
				else
				{
					response.AddWarning(Properties.Resources.GET_LATEST_FAILED);
				}
			}
			else
			{
				response.AddSuccess(Properties.Resources.GET_LATEST_SUCCESS);
			}
			return response;
		}
		
		/// <summary>
		/// Runs the delete tool stored next to this assembly, hidden and without a shell, in quiet
		/// forced mode for this project in the current collection. It waits for the tool to exit
		/// and returns false on a non-zero exit code or any exception.
		/// </summary>
		private bool DeleteRegularTFSProject()
		{
			bool result = true;

			// The executable is looked up in the directory of the assembly that contains this
			// class.
			ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetAssembly(typeof(TFSControlFolder)).Location), @"TFSDeleteProject.exe"));
			startInfo.CreateNoWindow = true;
			startInfo.UseShellExecute = false;
			startInfo.WindowStyle = ProcessWindowStyle.Hidden;
			// Double quotes are stripped from the collection text and the project name so neither
			// can break the quoted arguments.
			startInfo.Arguments = string.Format("/q /force /collection:\"{0}\" \"{1}\"",
				Convert.ToString(TFSImplementor.VersionControl.TeamProjectCollection).Replace("\"", string.Empty),
				(Name ?? string.Empty).Replace("\"", string.Empty));
			
			try
			{
				using (Process proc = Process.Start(startInfo))
				{
					// Waits with no timeout, so a hanging tool blocks the caller.
					proc.WaitForExit();
					if(proc.ExitCode != 0)
					{
						result = false;
					}
				}
			}
			catch
			{
				// Any failure to start or wait becomes false, which triggers the destroy fallback
				// in DeleteProject.
				result = false;
			}

			return result;
		}
		#endregion
		#region Overridden methods
		/// <summary>
		/// Starts the debug dump at indentation level 0 under the name "this".
		/// </summary>
		public override string ToString()
		{
			return this.ToString(0, "this");
		}
		/// <summary>
		/// Builds an indented, multi-line debug dump. It nests the base dump one level deeper and
		/// adds the local path and whether children are loaded.
		/// </summary>
		public override string ToString(int alignPosition, string paramName)
		{
			// Defence from circular link
			if (alignPosition == Int32.MaxValue)
			{
				// The base dump is called with alignPosition + 1, which would wrap past
				// int.MaxValue.
				throw new ArgumentOutOfRangeException("alignPosition", "alignPosition must be lesser than Int32.ManValue");
			}

			string align = StringHelper.GetMultiTabString(alignPosition);
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("{0}>>>>> Folder item debug info\n",		align);
			sb.AppendFormat("\t{0}Parameter name : '{1}'\n", align, paramName);

			// Result of base
			sb.Append(base.ToString(alignPosition + 1, "base"));
			// Reading LocalPath here runs the obsolete check and may resolve the path through the
			// implementor.
			sb.AppendFormat("\t{0}Local path : '{1}'\n",		align, LocalPath);
			if (m_items == null)
			{
				sb.AppendFormat("\t{0}Children items is NOT loaded\n", align);
			}
			else
			{
				sb.AppendFormat("\t{0}Count of children items : '{1}'", align, m_items.Count);
			}
			sb.AppendFormat("{0}<<<<< Folder item debug info\n",		align);
			return sb.ToString();
		}
		#endregion
	}
}
