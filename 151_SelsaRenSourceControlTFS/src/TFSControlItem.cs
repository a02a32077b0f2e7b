/*
 * Wraps a Team Foundation version-control server item and carries out server-side operations for
 * it: refreshing, labeling, renaming, reading lock state, adding, deleting, checking in, fetching
 * into a temporary workspace, unlocking and resolving conflicts. The backing server item is loaded
 * lazily: the Item property calls Refresh(true) when it is still null, and FullRepositoryPath and
 * Name read it. Pending sets are cached and shared between IsCheckedOut and LoadLockInfo, and
 * CleanState and ClearLocksUpToRoot drop that cache. Many operations assign a fresh response to
 * the implementor's shared Response collector before calling the server, then join it into their
 * own response and reset it to null. The public operations catch failures into response errors,
 * and several rethrow ActivationException and call a RefreshAfter hook with the success flag in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Threading;

using SelsaRen.Common.Shared;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Classes;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Exceptions;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.Logging;

using Microsoft.TeamFoundation;
using Microsoft.TeamFoundation.VersionControl.Client;
using Microsoft.TeamFoundation.VersionControl.Common;
using Microsoft.TeamFoundation.Client;
using Microsoft.TeamFoundation.Framework.Client;
using SelsaRen.SourceControl.TFS.Internals;

namespace SelsaRen.SourceControl.TFS
{
    /// <summary>
    /// TFS control item
    /// </summary>
    public abstract class TFSControlItem : SourceControlItem
    {
        #region Fields

        /// <summary>
        /// Server item behind this object. It stays null when the name/url constructor is used, and
        /// is filled on first access through the Item property, which calls Refresh.
        /// </summary>
        private Item m_item = null;
        /// <summary>
        /// Cached pending sets for this item. IsCheckedOut fills it with full recursion, and
        /// LoadLockInfo fills it only when it is empty. CleanState and ClearLocksUpToRoot set it to
        /// null so the next lock query asks the server again.
        /// </summary>
        private PendingSet[] m_pendingSets = null;

        /// <summary>
        /// Latest version
        /// </summary>
        protected ISourceControlVersion LastestVersion;

        #endregion


        #region Ctor & Dtor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="item">TFS item</param>
        /// <param name="implementor">implementor</param>
        /// <param name="parent">parent</param>
        internal TFSControlItem(Item item, SourceControlImplementor implementor, ISourceControlFolder parent)
            : base(implementor, parent)
        {
            // No null check here: a null item is simply loaded later by the Item getter on first
            // use.
            m_item = item;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="itemName">item name</param>
        /// <param name="itemUrl">item url</param>
        /// <param name="implementor">implementor</param>
        /// <param name="parent">parent</param>
        internal TFSControlItem(string itemName, string itemUrl, SourceControlImplementor implementor, ISourceControlFolder parent)
            : base(itemName, itemUrl, implementor, parent)
        {
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Refresh internal state
        /// </summary>
        /// <param name="isSmartUpdate">true - try to update info that required by previous operation; false - update all info</param>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public override void Refresh(bool isSmartUpdate)
        {
            // Built once so the same parameter text is logged on entry and again on exit in the
            // finally block.
            string paramsInfo = string.Format("RepositoryPath '{0}', isSmartUpdate '{1}'", RepositoryPath, isSmartUpdate);

            Logger.Trace(Properties.Resources.METHODIN, "void Refresh(bool isSmartUpdate) [TFSControlItem]");
            Logger.Trace(paramsInfo);

            try
            {
                // A loaded item refreshes from its own server path. Otherwise the path is built
                // from the parent's full repository path plus Name, joined with the remote
                // delimiter; in that case Name returns the constructor's ItemName, and Parent must
                // be a TFSControlItem or the cast throws.
                string serverPath = (IsItemLoaded) ? m_item.ServerItem : PathHelper.Combine(((TFSControlItem)Parent).FullRepositoryPath, Name, PathNormalizeType.RemoteDelimiter);
                try
                {
                    // Only these two server failures are rewrapped as OperationException:
                    // not-found carries the path, and service-unavailable keeps the original
                    // message. Any other exception propagates unchanged.
                    m_item = TFSImplementor.VersionControl.GetItem(serverPath);
                }
                catch (VersionControlException ex)
                {
                    throw new OperationException(Properties.Resources.ITEMNOTFOUNDINSOURCECONTROL, ex, serverPath);
                }
                catch (TeamFoundationServiceUnavailableException ex)
                {
                    throw new OperationException(ex.Message, ex);
                }

                // GetItem can return null rather than throw, so that case is turned into an
                // explicit failure before the base state is rebuilt.
                if (m_item == null)
                {
                    throw new ArgumentException(Properties.Resources.COULDNTREFRESHITEM, FullRepositoryPath);
                }
                
                // Base refresh runs only after m_item has been replaced, so the base-class state
                // is rebuilt from the fresh server item.
                base.Refresh(isSmartUpdate);
            }
            finally
            {
                Logger.Trace(paramsInfo);
                Logger.Trace(Properties.Resources.METHODOUT, "void Refresh(bool isSmartUpdate) [TFSControlItem]");
            }
        }

        /// <summary>
        /// Forced refresh item state
        /// </summary>
        public override void Invalidate()
        {
            // Unlike Refresh, this makes no server call; it only drops cached state.
            string paramsInfo = "RepositoryPath '" + RepositoryPath + "'";

            Logger.Trace(Properties.Resources.METHODIN, "void Invalidate() [TFSControlItem]");
            Logger.Trace(paramsInfo);

            try
            {
                // The override clears the pending-set cache and LastestVersion after the base
                // cleanup. m_item is private to this class, so it survives and the path still
                // resolves afterwards.
                CleanState();
            }
            finally
            {
                Logger.Trace(paramsInfo);
                Logger.Trace(Properties.Resources.METHODOUT, "void Invalidate() [TFSControlItem]");
            }
        }

        /// <summary>
        /// Add label
        /// </summary>
        /// <param name="labelName">Label name</param>
        /// <param name="version">Version</param>
        /// <param name="comment">A comment</param>
        /// <returns>Response</returns>
        public override ISourceControlResponse AddLabel(string labelName, ISourceControlVersion version, string comment)
        {
            string paramsInfo = string.Format("RepositoryPath '{0}', LabelName '{1}', Comment '{2}', Version '{3}'", RepositoryPath, labelName, comment, version);

            Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse AddLabel(string labelName, ISourceControlVersion version, string comment) [TFSControlItem]");
            Logger.Trace(paramsInfo);

            try
            {
                // Runs before any response is built, so an obsolete item fails by exception rather
                // than through an error entry in the response.
                CheckObsoleteStatus();
                TFSControlResponse response = new TFSControlResponse();
                try
                {
                    // A validation failure thrown here is caught below and recorded as an error;
                    // the finally hook still runs with a failure flag.
                    ValidAddLabel(labelName, version);
                    
                    // Fresh shared collector for anything gathered during label creation. It is
                    // joined into the response after the refresh hook and then reset to null.
                    TFSImplementor.Response = new SourceControlResponse();

                    // The label is owned by the current login name and scoped to this item's full
                    // server path.
                    VersionControlLabel label = new VersionControlLabel(TFSImplementor.VersionControl, labelName, this.Implementor.LoginName, FullRepositoryPath, comment);
                    // Labels the whole subtree under the item (full recursion) at the changeset
                    // given by the version number cast to int. LabelChildOption.Replace replaces
                    // existing label contents for those items.
                    LabelResult[] result = TFSImplementor.VersionControl.CreateLabel(label, new LabelItemSpec[] { new LabelItemSpec(new ItemSpec(FullRepositoryPath, RecursionType.Full), new ChangesetVersionSpec((int)version.VersionNumber), false) }, LabelChildOption.Replace);

                    // An empty result is recorded as an error, but the empty array is still added
                    // below.
                    if (result.Length == 0)
                    {
                        response.AddError(Properties.Resources.ADDLABELFAILED2, labelName, this.RepositoryPath);
                    }

                    response.Add(result);
                }
                catch (ActivationException)
                {
                    // Activation failures are rethrown unchanged; any other exception becomes an
                    // error entry in the response.
                    throw;
                }
                catch (Exception e)
                {
                    response.AddError(ExceptionHelper.GetExceptionInfo(e));
                }
                finally
                {
                    // Runs on success, on recorded errors and on a rethrown ActivationException,
                    // and passes whether the response is free of errors.
                    RefreshAfterAddLabel(labelName, comment, !response.IsError);
                }

                response.Join(TFSImplementor.Response);
                // Reset so that later operations on the same implementor do not append to this
                // collector.
                TFSImplementor.Response = null;

                Logger.Trace("Response '{0}'", response);
                return response;
            }
            finally
            {
                Logger.Trace(paramsInfo);
                Logger.Trace(Properties.Resources.METHODOUT, "ISourceControlResponse AddLabel(string labelName, ISourceControlVersion version, string comment) [TFSControlItem]");
            }
        }

        /// <summary>
        /// Rename item
        /// </summary>
        /// <param name="newName">New name</param>
        /// <param name="comment">A comment</param>
        /// <returns>Response</returns>
        public override ISourceControlResponse Rename(string newName, string comment)
        {
            // The two-argument form always checks the rename in at once (commitInOneChangeset
            // false).
            return Rename(newName, comment, false);
        }

        /// <summary>
        /// Renames an item
        /// </summary>
        /// <param name="newName">The new name of the <b>ISourceControlItem</b>.</param>
        /// <param name="comment">Optional comment enabled when <b>commitInOneChangeset</b> is set to true.</param>
        /// <param name="commitInOneChangeset">
        /// <LI>If <see langword="true"/>, HistoryGraph is filled with unifed pending changeset for all changes made on Source Control Server.</LI>
        /// <LI>If <see langword="false"/>, modifications to item's files are added to separate changeset.</LI>
        /// </param>
        /// <returns>Response</returns>
        public ISourceControlResponse Rename(string newName, string comment, bool commitInOneChangeset)
        {
            string paramsInfo = "RepositoryPath '" + RepositoryPath + "', NewName '" + newName + "', Comment '" + comment + "'";

            Logger.Trace(Properties.Resources.METHODIN, "ISourceControlResponse Rename(string newName, string comment) [SubversionControlItem]");
            Logger.Trace(paramsInfo);

            try
            {
                // The obsolete check and the root check below sit outside the inner try. Their
                // exceptions reach the caller directly, and the rename refresh hook is not called.
                CheckObsoleteStatus();
                TFSControlResponse response = new TFSControlResponse();

                if (SourceControlHelper.IsRoot(this))
                {
                    throw new OperationException(Properties.Resources.COULDNTRENAMEROOT);
                }

                // Rollback markers for the catch block. undoneItems is non-null while check-outs
                // have been undone and not yet re-pended, and droppedLocalPath is non-null once
                // the local mapping has been cleared.
                string[] undoneItems = null;
                string droppedLocalPath = null;
                try
                {
                    // GetLocalPath returns an empty string instead of throwing when there is no
                    // mapping.
                    string oldLocalPath = GetLocalPath();
                    string newServerPath = PathHelper.Combine(((TFSControlItem)Parent).FullRepositoryPath, newName, PathNormalizeType.RemoteDelimiter);
                    // The new local path is a sibling of the old one (same directory, new name),
                    // with trailing delimiters trimmed.
                    string newLocalPath = PathHelper.Normalize(PathHelper.Combine(Path.GetDirectoryName(oldLocalPath), newName, PathNormalizeType.LocalDelimiter), PathNormalizeType.RightTrim);

                    ValidRename(newName, newServerPath, false);

                    // Any item type already at the target path stops the rename before the
                    // workspace is touched.
                    if (TFSImplementor.VersionControl.ServerItemExists(newServerPath, ItemType.Any))
                    {
                        throw new OperationException(String.Format(Properties.Resources.ITEMALREADYEXISTS, newServerPath));
                    }

                    StringList checkedOutItems = new StringList();
                    // IsCheckedOut also refreshes the pending-set cache. A folder gathers its
                    // checked-out files, and a file uses only its own server path.
                    if (IsCheckedOut())
                    {
                        if (this is TFSControlFolder)
                        {
                            checkedOutItems = ((TFSControlFolder)this).GetCheckedOutFiles();
                        }
                        else
                        {
                            checkedOutItems.Add(FullRepositoryPath);
                        }

                        if (checkedOutItems.Count > 0)
                        {
                            // Undo uses RecursionType.None, so only the listed paths are affected.
                            // The false argument leaves the files on disk as they are, and the
                            // list is remembered so the catch block can re-pend the edits on the
                            // old paths.
                            TFSImplementor.Workspace.Undo(checkedOutItems.ToArray(), RecursionType.None, false); //pending set cleared
                            undoneItems = checkedOutItems.ToArray();
                        }
                    }

                    TFSImplementor.Response = new SourceControlResponse();
                    // A preview Get counts the updates needed, and the real GetAll runs only when
                    // that count is above zero. Anything gathered goes through the collector into
                    // the response.
                    if (TFSImplementor.Workspace.Get(new string[] { FullRepositoryPath }, VersionSpec.Latest, RecursionType.Full, GetOptions.Preview).NumOperations > 0)
                    {
                        TFSImplementor.Workspace.Get(new string[] { FullRepositoryPath }, VersionSpec.Latest, RecursionType.Full, GetOptions.GetAll); // refresh
                    }
                    response.Join(TFSImplementor.Response);
                    TFSImplementor.Response = null;

                    // Moves the remembered check-out paths under the new server path so edits can
                    // be re-pended after the rename; for example, "$/P/Old/a.cs" becomes
                    // "$/P/New/a.cs" when renaming "$/P/Old" to "$/P/New".
                    for (int i = 0; i < checkedOutItems.Count; i++)
                    {
                        checkedOutItems[i] = checkedOutItems[i].Replace(FullRepositoryPath, newServerPath);
                    }

                    // The item's local mapping is cleared before the rename is pended, and the old
                    // local path is kept so a failure can restore the mapping.
                    TFSImplementor.LocalPathHelper.SetLocalPath(m_item, String.Empty, true);
                    droppedLocalPath = oldLocalPath;

                    // PendRename returns the number of pended changes; zero is treated as a failed
                    // rename below.
                    if (TFSImplementor.Workspace.PendRename(FullRepositoryPath, newServerPath, LockLevel.Unchanged, false, false) > 0)
                    {
                        TFSImplementor.Response = new SourceControlResponse();
                        // With commitInOneChangeset the rename stays pending for a later combined
                        // check-in. Otherwise it is checked in now under the new path with full
                        // recursion.
                        if (!commitInOneChangeset)
                        {
                            response.Join(CheckIn(newServerPath, RecursionType.Full, comment));
                        }
                        
                        response.Join(TFSImplementor.Response);
                        TFSImplementor.Response = null;

                        // Edits go back on the renamed paths. Clearing undoneItems afterwards
                        // stops the catch block from re-pending them on the old paths.
                        if (checkedOutItems.Count > 0)
                        {
                            TFSImplementor.Workspace.PendEdit(checkedOutItems.ToArray());
                        }
                        undoneItems = null;
                    }
                    else
                    {
                        response.AddError(Properties.Resources.ITEMCOULDNTRENAME, this.RepositoryPath);
                    }

                    // Any error so far, including a failed check-in, aborts before the local disk
                    // is touched. The exception is caught below and turned into a rename-failed
                    // error.
                    if (response.IsError)
                    {
                        throw new OperationException(Properties.Resources.RENAMEERROR, this.RepositoryPath);
                    }

                    if (this is TFSControlFile)
                    {
                        // The local copy is renamed only after the server side succeeded.
                        response.Join(IOHelper.RenameFile(oldLocalPath, newLocalPath, true));
                    }
                    else
                    {
                        response.Join(IOHelper.RenameDirectory(oldLocalPath, newLocalPath));

                        // relink after renaming folder
                        m_item = TFSImplementor.VersionControl.GetItem(newServerPath);
                        // A renamed folder is fetched again from its new server path and mapped to
                        // the new local directory, so later path lookups resolve.
                        TFSImplementor.LocalPathHelper.SetLocalPath(m_item, newLocalPath, true);
                    }
                }
                catch (ActivationException)
                {
                    // Activation failures propagate unchanged; the finally hook still runs.
                    throw;
                }
                catch (Exception e)
                {
                    response.AddError(Properties.Resources.RENAMEFAILED, ExceptionHelper.GetExceptionInfo(e));
                    if (undoneItems != null)
                    {
                        // The rename was not pended, so the user's edits go back on the old paths.
                        try
                        {
                            // The mapping is restored only if it had been cleared before the
                            // failure.
                            if (droppedLocalPath != null)
                            {
                                TFSImplementor.LocalPathHelper.SetLocalPath(m_item, droppedLocalPath, true);
                            }
                            TFSImplementor.Workspace.PendEdit(undoneItems);
                        }
                        catch (Exception ex)
                        {
                            // A failed rollback is added as a second error instead of being
                            // thrown, so the caller still gets a response.
                            response.AddError(Properties.Resources.RENAMEFAILED, ExceptionHelper.GetExceptionInfo(ex));
                        }
                    }
                }
                finally
                {
                    // Runs in every case, passing the new name and whether the response is free of
                    // errors.
                    RefreshAfterRenameItem(newName, !response.IsError);
                }

                Logger.Trace("Response '{0}'", response);
                return response;
            }
            finally
            {
                Logger.Trace(paramsInfo);
                Logger.Trace(Properties.Resources.METHODOUT, "ISourceControlResponse Rename(string newName, string comment) [SubversionControlItem]");
            }
        }

        /// <summary>
        /// Gets item lock status
        /// </summary>
        /// <param name="needRefresh">Refresh flag</param>
        /// <returns>Lock status</returns>
        public override SourceControlLockStatus GetLockStatus(bool needRefresh)
        {
            string paramsInfo = String.Format("RepositoryPath '{0}', NeedRefresh '{1}'", RepositoryPath, needRefresh);

            Logger.Trace(Properties.Resources.METHODIN, "SourceControlLockStatus GetLockStatus(bool needRefresh) [TFSControlItem]");
            Logger.Trace(paramsInfo);

            try
            {
                CheckObsoleteStatus();
                // With needRefresh the item is refreshed in smart mode before lock info is read.
                if (needRefresh)
                {
                    Refresh(true);
                }

                // Returns at once when lock info is already loaded, so without a refresh or a
                // reset the status may be cached.
                LoadLockInfo();

                Logger.Trace("Lock status", m_lockStatus);
                return m_lockStatus;
            }
            finally
            {
                Logger.Trace(paramsInfo);
                Logger.Trace(Properties.Resources.METHODOUT, "SourceControlLockStatus GetLockStatus(bool needRefresh) [TFSControlItem]");
            }
        }

        #endregion


        #region Protected methods

        /// <summary>
        /// Cleans-up object state
        /// </summary>
        protected override void CleanState()
        {
            // The base cleanup runs first, then the TFS-specific caches are dropped. m_item is
            // kept.
            base.CleanState();
            m_pendingSets = null;
            LastestVersion = null;
        }

        /// <summary>
        /// Update object state
        /// </summary>
        /// <param name="inItem">Item</param>
        protected override void UpdateState(SourceControlItem inItem)
        {
            // Calls the base CleanState, not this class's override, so LastestVersion keeps its
            // value. m_pendingSets is overwritten from the source item below.
            base.CleanState();

            base.UpdateState(inItem);

            // The source must be a TFSControlItem; any other type makes this cast throw.
            TFSControlItem item = (TFSControlItem)inItem;

            m_item = item.m_item;
            ItemUrl = item.ItemUrl;
            // The same pending-set array reference is shared with the source item; it is not
            // copied.
            m_pendingSets = item.m_pendingSets;
        }

        /// <summary>
        /// Load label list
        /// </summary>
        /// <returns>Label list</returns>
        protected override SourceControlLabelList LoadLabels()
        {
            string paramsInfo = "RepositoryPath '" + RepositoryPath + "'";

            Logger.Trace(Properties.Resources.METHODIN, "SourceControlLabelList LoadLabels() [TFSControlItem]");
            Logger.Trace(paramsInfo);

            try
            {
                // The returned list is built around this item; this method itself makes no server
                // call.
                return new TFSControlLabelList(this);
            }
            finally
            {
                Logger.Trace(paramsInfo);
                Logger.Trace(Properties.Resources.METHODOUT, "SourceControlLabelList LoadLabels() [TFSControlItem]");
            }
        }

        /// <summary>
        /// Load version list
        /// </summary>
        /// <returns>Version list</returns>
        protected override SourceControlVersionList LoadVersions()
        {
            string paramsInfo = "RepositoryPath '" + RepositoryPath + "'";

            Logger.Trace(Properties.Resources.METHODIN, "SourceControlVersionList LoadVersions() [TFSControlItem]");
            Logger.Trace(paramsInfo);

            try
            {
                // Same pattern as LoadLabels: the version list is created around this item.
                return new TFSControlVersionList(this);
            }
            finally
            {
                Logger.Trace(paramsInfo);
                Logger.Trace(Properties.Resources.METHODOUT, "SourceControlVersionList LoadVersions() [TFSControlItem]");
            }
        }

        /// <summary>
        /// Load lock info
        /// </summary>
        protected override void LoadLockInfo()
        {
            // The loaded flag short-circuits the method, so the server is queried at most once
            // until something resets the flag.
            if (m_isLockInfoLoaded)
            {
                return;
            }

            // Starts from a free, ownerless state; the loop below can only add lock flags.
            m_lockStatus = SourceControlLockStatus.Free;
            m_lockedBy = String.Empty;
            m_lockComment = String.Empty;

            StringBuilder strLockInfo = new StringBuilder();
            List<string> lastUserName = new List<string>();
            // The cache is reused when present, for example after IsCheckedOut. Otherwise folders
            // query with full recursion and files query only themselves.
            if (m_pendingSets == null)
            {
                RecursionType recursion = (this is TFSControlFolder) ? RecursionType.Full : RecursionType.None;
                m_pendingSets = TFSImplementor.VersionControl.GetPendingSets(new string[] { Item.ServerItem }, recursion);
            }

            // For each pending set, the first change with the Lock bit decides the result and then
            // breaks. Flags are OR-ed, so sets owned by userA (the login) and userB give "userA,
            // userB" and LockedByMe together with LockedBySomeone.
            foreach (PendingSet pendingSet in m_pendingSets)
            {
                foreach (PendingChange change in pendingSet.PendingChanges)
                {
                    // Bitmask test: true whenever the Lock bit is set, whatever other change bits
                    // the change carries.
                    if ((int)(change.ChangeType & ChangeType.Lock) == (int)ChangeType.Lock)
                    {
                        // Each owner is listed only once, even if several sets share the same
                        // owner.
                        if (lastUserName.IndexOf(pendingSet.OwnerName) < 0)
                        {
                            if (strLockInfo.Length > 0)
                            {
                                strLockInfo.Append(", ");
                            }
                            lastUserName.Add(pendingSet.OwnerName);
                            strLockInfo.Append(pendingSet.OwnerName);
                        }

                        // Ownership is compared with the login name without regard to case.
                        if (StringHelper.CompareIgnoreCase(pendingSet.OwnerName, Implementor.LoginName))
                        {
                            m_lockStatus |= SourceControlLockStatus.LockedByMe;
                            break;
                        }
                        else
                        {
                            m_lockStatus |= SourceControlLockStatus.LockedBySomeone;
                            break;
                        }
                    }
                }
            }

            m_lockedBy = strLockInfo.ToString();
            // Pending sets carry no lock comment here, so the comment is always left empty.
            m_lockComment = String.Empty;

            m_isLockInfoLoaded = true;
        }

        /// <summary>
        /// Gets the local path
        /// </summary>
        /// <returns>Local path</returns>
        protected override string GetLocalPath()
        {
            // Any lookup failure, including a missing mapping, becomes an empty string. Delete
            // uses that empty value to decide whether it needs a temporary mapping.
            try
            {
                return TFSImplementor.LocalPathHelper.GetLocalPath(FullRepositoryPath);
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Makes all actions required after adding label
        /// </summary>
        /// <param name="name">Label name</param>
        /// <param name="dateTime">Label date & time</param>
        /// <param name="comment">Label comment</param>
        protected override void RefreshLabels(string name, DateTime dateTime, string comment)
        {
            // A label is added to the cached list only when labels are already loaded; otherwise
            // the next load reads them from the server. It is tagged with the current version
            // number.
            if (m_labels != null)
            {
                VersionControlLabel label = new VersionControlLabel(TFSImplementor.VersionControl, name, Implementor.LoginName, FullRepositoryPath, comment);
                m_labels.Add(new TFSControlLabel(label, Version.VersionNumber));
            }

            // Folders pass the same label down to each child already in m_items, so the cached
            // label lists stay in step across the subtree.
            if (this is TFSControlFolder)
            {
                foreach (TFSControlItem item in ((TFSControlFolder)this).m_items)
                {
                    item.RefreshLabels(name, dateTime, comment);
                }
            }
        }

        /// <summary>
        /// Makes all actions required after renaming item and REMOVES RENAMED ITEM FROM UPDATED FOLDER!!!!
        /// </summary>
        /// <param name="newName">New item name</param>
        protected override void UpdateItemAfterRename(string newName)
        {
            // The path is rebuilt from the parent's path and the new name, because the old server
            // path no longer exists after the rename.
            string newServerPath = PathHelper.Combine(((TFSControlItem)Parent).FullRepositoryPath, newName, PathNormalizeType.RemoteDelimiter);
            try
            {
                // Only service-unavailable failures are rewrapped here; other server exceptions
                // propagate as they are.
                m_item = TFSImplementor.VersionControl.GetItem(newServerPath);
            }
            catch (TeamFoundationServiceUnavailableException ex)
            {
                throw new OperationException(ex.Message, ex);
            }

            if (m_item == null)
            {
                throw new ArgumentException(Properties.Resources.COULDNTREFRESHITEM, FullRepositoryPath);
            }

            if (this is TFSControlFolder)
            {
                // A folder drops its child list so the children are loaded again under the new
                // path.
                m_items = null;
            }
        }

        /// <summary>
        /// Clear all locks up to the tree root without refreshing
        /// </summary>
        protected override void ClearLocksUpToRoot()
        {
            base.ClearLocksUpToRoot();
            // Dropping the pending-set cache makes the next LoadLockInfo ask the server again.
            m_pendingSets = null;
        }

        /// <summary>
        /// Makes all actions required after checking out of folder with current refresh mode
        /// </summary>
        /// <param name="setLock">Lock state</param>
        /// <param name="recursive">Recursive</param>
        /// <param name="comment">Comment</param>
        /// <param name="isSuccessResult">Status of operation</param>
        protected override void RefreshAfterCheckOutFolder(bool setLock, bool recursive, string comment, bool isSuccessResult)
        {
            // In invalidate mode, a full refresh (not smart) replaces the incremental base
            // handling, and locks up the tree are cleared only on success.
            if (Implementor.RefreshMode == RefreshMode.InvalidateRefreshMode)
            {
                Refresh(false);
                if (isSuccessResult)
                {
                    ClearLocksUpToRoot();
                }
            }
            else
            {
                base.RefreshAfterCheckOutFolder(setLock, recursive, comment, isSuccessResult);
            }
        }

        /// <summary>
        /// Makes all actions required after checking out of file with current refresh mode
        /// </summary>
        /// <param name="setLock">Lock state</param>
        /// <param name="comment">Comment</param>
        /// <param name="isSuccessResult">Status of operation</param>
        protected override void RefreshAfterCheckOutFile(bool setLock, string comment, bool isSuccessResult)
        {
            // Same handling as the folder check-out: full refresh in invalidate mode, and locks
            // cleared up to the root only on success.
            if (Implementor.RefreshMode == RefreshMode.InvalidateRefreshMode)
            {
                Refresh(false);
                if (isSuccessResult)
                {
                    ClearLocksUpToRoot();
                }
            }
            else
            {
                base.RefreshAfterCheckOutFile(setLock, comment, isSuccessResult);
            }
        }

        /// <summary>
        /// Makes all actions required after checking in of folder with current refresh mode
        /// </summary>
        /// <param name="keepLock">Keep lock flag</param>
        /// <param name="recursive">Recursive</param>
        /// <param name="isSuccessResult">Status of operation</param>
        protected override void RefreshAfterCheckInFolder(bool keepLock, bool recursive, bool isSuccessResult)
        {
            // In invalidate mode a check-in invalidates through
            // InvalidateOnRepositoryChanging(false) instead of calling Refresh, then clears locks
            // on success.
            if (Implementor.RefreshMode == RefreshMode.InvalidateRefreshMode)
            {
                InvalidateOnRepositoryChanging(false);
                if (isSuccessResult)
                {
                    ClearLocksUpToRoot();
                }
            }
            else
            {
                base.RefreshAfterCheckInFolder(keepLock, recursive, isSuccessResult);
            }
        }

        #endregion


        #region Properties

        /// <summary>
        /// Name of the item
        /// </summary>
        public override string Name
        {
            get
            {
                // Before the server item is loaded, the name given to the constructor is used, so
                // reading Name does not start a server call.
                if (!IsItemLoaded)
                {
                    return ItemName;
                }

                // The workspace root path is reported with the fixed name "$".
                if (Item.ServerItem == PathHelper.Combine("$", TFSImplementor.Workspace.Name, PathNormalizeType.RemoteDelimiter)) // VersionControlPath.ServerItemPrefix
                {
                    return "$";
                }

                // Path.GetFileName also accepts '/', so for example "$/Proj/src/a.cs" gives
                // "a.cs".
                return Path.GetFileName(Item.ServerItem);
            }
        }

        /// <summary>
        /// Implementor
        /// </summary>
        internal TFSControlImplementor TFSImplementor
        {
            // Implementor must be a TFSControlImplementor; otherwise this cast throws.
            get { return (TFSControlImplementor)Implementor; }
        }

        /// <summary>
        /// Full repository path
        /// </summary>
        internal string FullRepositoryPath
        {
            get
            {
                // Reading this may trigger Refresh(true) through Item when m_item is still null.
                return Item.ServerItem;
            }
        }

        #endregion


        #region Protected specific methods

        /// <summary>
        /// Add items
        /// </summary>
        /// <param name="localPaths">Local paths</param>
        /// <param name="recursive">Recursive</param>
        /// <param name="comment">Comment</param>
        /// <param name="commitInOneChangeset">Defines whether to commit in separate changesets or in one for all actions</param>
        /// <returns>Response</returns>
        protected SourceControlResponse AddItems(string[] localPaths, bool recursive, string comment, bool commitInOneChangeset)
        {
            // Passing null for the collection skips the pending-change lookup of added paths.
            return InnerAddItems(localPaths, recursive, comment, null, commitInOneChangeset);
        }

        /// <summary>
        /// Adds the local items to the version control repository in a pending change.
        /// </summary>
        /// <param name="localPaths">An array of paths to files or folders to pend add.</param>
        /// <param name="recursive">If true, the <paramref name="localPaths"/> are added recursively to the server.</param>
        /// <param name="comment">String applied when add changeset is committed.</param>
        /// <param name="addedItems">Collection of added items</param>
        /// <param name="commitInOneChangeset">Defines whether to commit in separate changesets or in one for all actions</param>
        /// <returns>A <b>SourceControlResponse</b> object.</returns>
        protected SourceControlResponse AddItems(string[] localPaths, bool recursive, string comment, out ICollection<string> addedItems, bool commitInOneChangeset)
        {
            // The list is filled inside InnerAddItems and handed back through the out parameter.
            List<string> added = new List<string>();
            SourceControlResponse response = InnerAddItems(localPaths, recursive, comment, added, commitInOneChangeset);
            addedItems = added;

            return response;
        }

        /// <summary>
        /// Process add item
        /// </summary>
        /// <param name="localPaths">Local paths</param>
        /// <param name="recursive">Recursive</param>
        /// <param name="comment">Comment</param>
        /// <param name="addedItems">Collection of added items</param>
        /// <param name="commitInOneChangeset">Defines whether to commit in separate changesets or in one for all actions</param>
        /// <returns>Response</returns>
        private SourceControlResponse InnerAddItems(string[] localPaths, bool recursive, string comment, List<string> addedItems, bool commitInOneChangeset)
        {
            SourceControlResponse response = new SourceControlResponse();

            // A folder without a local path cannot take adds, so an error is returned before
            // anything is pended or the collector is set.
            if (this is TFSControlFolder)
            {
                TFSControlFolder tfsCF = (TFSControlFolder)this;

                string pathRoot = tfsCF.LocalPath;

                if (string.IsNullOrEmpty(pathRoot))
                {
                    response.AddError(Properties.Resources.UNSPECIFIEDLOCALPATH, FullRepositoryPath);
                    return response;
                }
            }

            // Fresh collector for anything gathered during the add and check-in; it is joined near
            // the end and then reset.
            TFSImplementor.Response = new SourceControlResponse();
            // PendAdd returns how many adds were pended; that count drives both the success
            // message and the undo branch below.
            int addedCount = TFSImplementor.Workspace.PendAdd(localPaths, recursive);
            if (addedCount > 0 && addedItems != null)
            {
                //added items are determined with help of pending changes, which must be performed prior to CheckIn, not after
                addedItems.AddRange(GetAddedItemsLocalPaths(localPaths, recursive));
            }

            // The check-in is attempted whenever commitInOneChangeset is false, even when nothing
            // was pended. In that case CheckIn records its own no-pending-changes error.
            if (!commitInOneChangeset)
            {
                response.Join(CheckIn(localPaths, TFSControlParametersInterpretator.GetRecursionType(recursive), comment));
            }

            // When nothing was added, any pending state under the paths is undone. A failed undo
            // is added as another error and is not thrown.
            if (addedCount == 0)
            {
                response.AddError(Properties.Resources.ADDEDZERO);
                try
                {
                    TFSImplementor.Workspace.Undo(localPaths, TFSControlParametersInterpretator.GetRecursionType(recursive));
                }
                catch (Exception ex)
                {
                    response.AddError(Properties.Resources.UNDOCHECKOUTFAILED, ExceptionHelper.GetExceptionInfo(ex));
                }
            }
            else
            {
                // The success message carries the number of pended adds.
                response.AddSuccess(Properties.Resources.ADDEDFILES, addedCount);
            }

            response.Join(TFSImplementor.Response);
            TFSImplementor.Response = null;

            Logger.Trace("Response '{0}'", response);
            return response;
        }

        private IEnumerable<string> GetAddedItemsLocalPaths(string[] localPaths, bool recursive)
        {
            // Collects the local paths of every pending add under the given paths, including adds
            // pended before this call, using the same recursion as the add.
            var items = new List<string>();
            var changes = TFSImplementor.Workspace.GetPendingChanges(localPaths, TFSControlParametersInterpretator.GetRecursionType(recursive));
            foreach (PendingChange itemChange in changes)
            {
                if (itemChange.IsAdd)
                {
                    items.Add(itemChange.LocalItem);
                }
            }
            return items;
        }

        /// <summary>
        /// Add item
        /// </summary>
        /// <param name="localPath">L,ocal path</param>
        /// <param name="recursive">Recursive</param>
        /// <param name="comment">Comment</param>
        /// <param name="commitInOneChangeset">Defines whether to commit in separate changesets or in one for all actions</param>
        /// <returns>Response</returns>
        protected SourceControlResponse AddItem(string localPath, bool recursive, string comment, bool commitInOneChangeset)
        {
            // Wraps the single path in an array and uses the overload without the added-items
            // collection.
            return AddItems(new string[] { localPath }, recursive, comment, commitInOneChangeset);
        }

        /// <summary>
        /// Delete item
        /// </summary>
        /// <param name="parentInvalidate">Invalidate parent</param>
        /// <param name="comment">Comment</param>
        /// <param name="commitInOneChangeset">Defines whether to commit in separate changesets or in one for all actions</param>
        /// <returns>Response</returns>
        protected internal SourceControlResponse Delete(bool parentInvalidate, string comment, bool commitInOneChangeset)
        {
            string paramsInfo = String.Format("RepositoryPath '{0}', ParentInvalidate '{1}', Comment '{2}'", RepositoryPath, parentInvalidate, comment);

            Logger.Trace(Properties.Resources.METHODIN, "SourceControlResponse Delete(bool parentInvalidate, string comment) [TFSControlItem]");
            Logger.Trace(paramsInfo);

            try
            {
                TFSControlResponse response = new TFSControlResponse();

                // A unique directory under the system temp folder. It is created and mapped only
                // when the item has no local mapping.
                string tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

                try
                {
                    // A mapped item is first brought up to date, the same way Rename does. An
                    // unmapped item is mapped to the temp directory and the workspace refreshed,
                    // so the delete can be pended.
                    if (!String.IsNullOrEmpty(GetLocalPath()))
                    {
                        if (TFSImplementor.Workspace.Get(new string[] { FullRepositoryPath }, VersionSpec.Latest, RecursionType.Full, GetOptions.Preview).NumOperations > 0)
                        {
                            TFSImplementor.Workspace.Get(new string[] { FullRepositoryPath }, VersionSpec.Latest, RecursionType.Full, GetOptions.GetAll); // refresh
                        }
                    }
                    else
                    {
                        IOHelper.CreateDirectory(tempPath);
                        TFSImplementor.LocalPathHelper.SetLocalPath(Item, tempPath, true);
                        TFSImplementor.Workspace.Refresh();
                    }

                    // A folder is deleted with its whole subtree, and a file on its own.
                    RecursionType recursive = (this is TFSControlFolder) ? RecursionType.Full : RecursionType.None;
                    int deletedCount = TFSImplementor.Workspace.PendDelete(FullRepositoryPath, recursive);
                    // The check-in happens only when a delete was pended and changes are not being
                    // collected into one changeset.
                    if (deletedCount > 0)
                    {
                        if (!commitInOneChangeset)
                        {
                            response.Join(CheckIn(FullRepositoryPath, recursive, comment));
                        }
                    }

                    // The collector is created after the check-in, so it gathers output from the
                    // unlabel and mapping steps below.
                    TFSImplementor.Response = new SourceControlResponse();
                    // Cleanup runs only when there are no errors so far: labels are removed, the
                    // mapping is cleared and the temp directory is cleaned.
                    if (!response.IsError)
                    {
                        UnlabelItem(); // remove labels brefore delete. Deleted item couldn't be labeled
                        TFSImplementor.LocalPathHelper.SetLocalPath(Item, String.Empty, true);

                        IOHelper.CleanDirectory(tempPath, true);
                    }
                }
                catch (ActivationException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    response.AddError(Properties.Resources.DELETEFAILED1, RepositoryPath, ExceptionHelper.GetExceptionInfo(e));
                }
                finally
                {
                    // Parent invalidation is requested only when the delete was committed now.
                    // With commitInOneChangeset the parentInvalidate argument is ignored.
                    RefreshAfterDeleteItem(parentInvalidate && !commitInOneChangeset, !response.IsError);
                }

                // The collector is joined only when it is set, and then reset.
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
                Logger.Trace(paramsInfo);
                Logger.Trace(Properties.Resources.METHODOUT, "SourceControlResponse Delete(bool parentInvalidate, string comment) [TFSControlItem]");
            }
        }

        /// <summary>
        /// Check in item
        /// </summary>
        /// <param name="inItem">In item</param>
        /// <param name="recursion">Recursion</param>
        /// <param name="comment">Comment</param>
        /// <returns>Response</returns>
        protected SourceControlResponse CheckIn(string inItem, RecursionType recursion, string comment)
        {
            // Single-path wrapper around the array overload.
            return CheckIn(new string[] { inItem }, recursion, comment);
        }

        /// <summary>
        /// Check in item
        /// </summary>
        /// <param name="inItems">In items</param>
        /// <param name="recursion">Recursion</param>
        /// <param name="comment">Comment</param>
        /// <returns>Response</returns>
        protected SourceControlResponse CheckIn(string[] inItems, RecursionType recursion, string comment)
        {
            // Reading inItems.Length here happens before the try blocks, so a null array throws
            // instead of producing a response.
            string paramsInfo = string.Format("RepositoryPath '{0}', Recursion '{1}', Comment '{2}', Items count '{3}'", RepositoryPath, recursion, comment, inItems.Length);

            Logger.Trace(Properties.Resources.METHODIN, "SourceControlResponse CheckIn(string[] inItems, RecursionType recursion, string comment) [TFSControlItem]");
            Logger.Trace(paramsInfo);

            try
            {
                TFSControlResponse response = new TFSControlResponse();
                try
                {
                    // An empty path list and an empty pending-change list both throw the same
                    // exception. It is caught below and recorded as a failed commit.
                    if (inItems.Length == 0)
                    {
                        throw new OperationException(Properties.Resources.NOPENDINGCHANGES);
                    }

                    // Only changes pending under the given paths with this recursion are checked
                    // in.
                    PendingChange[] changes = TFSImplementor.Workspace.GetPendingChanges(inItems, recursion);
                    if (changes.Length == 0)
                    {
                        throw new OperationException(Properties.Resources.NOPENDINGCHANGES);
                    }

                    if (TFSImplementor.TFSServerVersion == TfsVersion.Tfs2008)
                    {
                        // because on TFS 2008 server we crash SelsaRen if we try add commit policies!
                        WorkspaceCheckInParameters checkinParameters = new WorkspaceCheckInParameters(changes, comment);
                        TFSImplementor.Workspace.CheckIn(checkinParameters);
                    }
                    else
                    {
                        // On other server versions the changes and comment are passed straight to
                        // CheckIn.
                        TFSImplementor.Workspace.CheckIn(changes, comment);
                    }


                    // The committed changes are recorded in the response only after the check-in
                    // call returns.
                    response.Add(changes);
                }
                catch (Exception e)
                {
                    // Every exception, including activation failures, is recorded here; this
                    // method never rethrows.
                    response.AddError(Properties.Resources.FAILEDCOMMITOPERATION, ExceptionHelper.GetExceptionInfo(e));
                }

                Logger.Trace("Response '{0}'", response);
                return response;
            }
            finally
            {
                Logger.Trace(paramsInfo);
                Logger.Trace(Properties.Resources.METHODOUT, "SourceControlResponse CheckIn(string[] inItems, RecursionType recursion, string comment) [TFSControlItem]");
            }
        }

        /// <summary>
        /// Remove all labels from local item
        /// </summary>
        /// <returns>Response</returns>
        protected SourceControlResponse UnlabelItem()
        {
            Logger.Trace(Properties.Resources.METHODIN, "SourceControlResponse UnlabelItem() [TFSControlItem]");

            try
            {
                TFSControlResponse response = new TFSControlResponse();

                // Queries all labels on the server with no name, scope or owner filter and without
                // item details.
                VersionControlLabel[] labels = TFSImplementor.VersionControl.QueryLabels(null, null, null, false);
                foreach (VersionControlLabel label in labels)
                {
                    // Any label whose scope starts with this item's path is deleted, so labels
                    // scoped to descendants are removed as well.
                    if (PathHelper.StartWith(label.Scope, FullRepositoryPath, true))
                    {
                        LabelResult[] labelResult = TFSImplementor.VersionControl.DeleteLabel(label.Name, label.Scope);

                        response.Add(labelResult);
                    }
                }

                // Exceptions from the query or a delete are not caught and propagate to the
                // caller.
                Logger.Trace("Response '{0}'", response);
                return response;
            }
            finally
            {
                Logger.Trace(Properties.Resources.METHODOUT, "SourceControlResponse UnlabelItem() [TFSControlItem]");
            }
        }

        /// <summary>
        /// Get items from server
        /// </summary>
        /// <param name="rootItem">Parent repository path</param>
        /// <param name="serverItems">Items to get</param>
        /// <param name="recursion">Recursion</param>
        /// <param name="version">Version</param>
        /// <param name="localpath">Local path</param>
        /// <param name="overwrite">Overwrite</param>
        /// <returns>Response</returns>
        protected SourceControlResponse Get(string rootItem, string[] serverItems, RecursionType recursion, VersionSpec version, string localpath, bool overwrite)
        {
            string paramsInfo = String.Format("RepositoryPath '{0}', Recursion '{1}', Version '{2}', Localpath '{3}', ServerItems count '{4}'", RepositoryPath, recursion, version, localpath, serverItems.Length);

            Logger.Trace(Properties.Resources.METHODIN, "SourceControlResponse Get(string rootItem, string[] serverItems, RecursionType recursion, VersionSpec version, string localpath, bool overwrite) [TFSControlItem]");
            Logger.Trace(paramsInfo);

            try
            {
                TFSControlResponse response = new TFSControlResponse();

                // Each server item gets its own temporary-workspace fetch, and all the responses
                // are joined.
                foreach (string item in serverItems)
                {
                    // The local target replaces the rootItem part of the path with localpath and
                    // normalizes it to local delimiters; for example, root "$/P", localpath
                    // "C:\out" and item "$/P/src" give "C:\out\src".
                    string itemLocalPath = PathHelper.Normalize(item.Replace(rootItem, localpath), PathNormalizeType.LocalDelimiter);

                    response.Join(Get(item, recursion, version, itemLocalPath, overwrite));
                }

                Logger.Trace("Response '{0}'", response);
                return response;
            }
            finally
            {
                Logger.Trace(paramsInfo);
                Logger.Trace(Properties.Resources.METHODOUT, "SourceControlResponse Get(string rootItem, string[] serverItems, RecursionType recursion, VersionSpec version, string localpath, bool overwrite) [TFSControlItem]");
            }
        }

        /// <summary>
        /// Get item from server
        /// </summary>
        /// <param name="serverItem">Repository path</param>
        /// <param name="recursion">Recursion</param>
        /// <param name="version">Version</param>
        /// <param name="localpath">Local path</param>
        /// <param name="overwrite">Overwrite</param>
        /// <returns>Response</returns>
        protected SourceControlResponse Get(string serverItem, RecursionType recursion, VersionSpec version, string localpath, bool overwrite)
        {
            string paramsInfo = String.Format("RepositoryPath '{0}', Recursion '{1}', Version '{2}', Localpath '{3}', ServerItem '{4}'", RepositoryPath, recursion, version, localpath, serverItem);

            Logger.Trace(Properties.Resources.METHODIN, "SourceControlResponse Get(string serverItem, RecursionType recursion, VersionSpec version, string localpath, bool overwrite) [TFSControlItem]");
            Logger.Trace(paramsInfo);

            try
            {
                TFSControlResponse response = new TFSControlResponse();
                Workspace tempWorkspace = null;
                try
                {
                    // A fixed workspace name is used, so at most one such workspace exists per
                    // login and machine at a time.
                    string workspaceName = "SelsaRen Labels Temporary Workspace";
                    VersionControlServer versionControl = TFSImplementor.VersionControl;
                    tempWorkspace = versionControl.QueryWorkspaces(workspaceName, TFSImplementor.LoginName, Environment.MachineName).FirstOrDefault();
                    // A leftover workspace with that name, for example from an interrupted call,
                    // is deleted first so that creating it again does not collide.
                    tempWorkspace?.Delete();

                    // A server workspace owned by the server's authorized user.
                    var createParemeters = new CreateWorkspaceParameters(workspaceName)
                    {
                        Location = WorkspaceLocation.Server,
                        OwnerName = versionControl.AuthorizedUser
                    };

                    tempWorkspace = versionControl.CreateWorkspace(createParemeters);

                    // Maps only the requested server item to the target local path.
                    tempWorkspace.CreateMapping(new WorkingFolder(serverItem, localpath));
                    // Always fetches the full subtree at the given version with GetAll, so
                    // existing local files are fetched again.
                    tempWorkspace.Get(new string[] { serverItem }, version, RecursionType.Full, GetOptions.GetAll);

                    response.AddSuccess(Properties.Resources.GETTINGLABELSUCCESSFULL);
                }
                catch (Exception e)
                {
                    response.AddError(Properties.Resources.GETFORFAILEDMESSAGE, serverItem, ExceptionHelper.GetExceptionInfo(e));
                }
                finally
                {
                    // The workspace is deleted on success and on failure. An exception from this
                    // delete is not caught and reaches the caller.
                    if (tempWorkspace != null)
                    {
                        tempWorkspace.Delete();
                    }
                }

                Logger.Trace("Response '{0}'", response);
                return response;
            }
            finally
            {
                Logger.Trace(paramsInfo);
                Logger.Trace(Properties.Resources.METHODOUT, "SourceControlResponse Get(string serverItem, RecursionType recursion, VersionSpec version, string localpath, bool overwrite) [TFSControlItem]");
            }
        }

        /// <summary>
        /// Unlock items
        /// </summary>
        /// <param name="paths">Paths to unlock</param>
        /// <returns>Response</returns>
        protected SourceControlResponse UnlockItems(params string[] paths)
        {
            // The response is the collector itself: a fresh collector is set, the lock is cleared,
            // and whatever was gathered is returned.
            TFSImplementor.Response = new SourceControlResponse();
            TFSImplementor.Workspace.SetLock(paths, LockLevel.None);
            SourceControlResponse response = TFSImplementor.Response;
            // Reset so that later operations do not append to the returned response.
            TFSImplementor.Response = null;

            return response;
        }

        /// <summary>
        /// Indicates valid item
        /// </summary>
        protected Item Item
        {
            get
            {
                // Lazy load: the first read after construction by name, or after m_item was
                // cleared, refreshes from the server in smart mode.
                if (m_item == null)
                {
                    Refresh(true);
                }
                return m_item;
            }
        }

        /// <summary>
        /// Indicates whether item is checked out
        /// </summary>
        /// <returns>True if the item is checked out, false otherwise</returns>
        protected internal bool IsCheckedOut()
        {
            Logger.Trace(Properties.Resources.METHODIN, "bool IsCheckedOut [TFSControlItem]");
            try
            {
                // Always queries the server with full recursion and replaces the pending-set
                // cache, which LoadLockInfo then reuses.
                m_pendingSets = TFSImplementor.VersionControl.GetPendingSets(new string[] { Item.ServerItem }, RecursionType.Full);

                Logger.Trace("Login name = {0}", Implementor.LoginName);
                foreach (PendingSet set in m_pendingSets)
                {
                    Logger.Trace("Pending set owner name = {0}", set.OwnerName);
                    foreach (PendingChange change in set.PendingChanges)
                    {
                        Logger.Trace("Pending change type = {0}", change.ChangeType);
                        // Only Edit changes owned by the current login count, compared without
                        // regard to case. For a folder, any edited descendant makes this true.
                        if (((change.ChangeType & ChangeType.Edit) == ChangeType.Edit) && StringHelper.CompareIgnoreCase(set.OwnerName, Implementor.LoginName))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
            finally
            {
                Logger.Trace(Properties.Resources.METHODOUT, "bool IsCheckedOut [TFSControlItem]");
            }
        }
        #endregion


        #region Debug region

        public override string ToString()
        {
            // Default debug dump: no indentation, labeled "this".
            return ToString(0, "this");
        }


        /// <summary>
        /// Returns debug info of the object
        /// </summary>
        /// <param name="alignPosition"></param>
        public override string ToString(int alignPosition, string paramName)
        {
            // Nested lists are printed at alignPosition + 1, so Int32.MaxValue would overflow and
            // is rejected up front.
            if (alignPosition == Int32.MaxValue)
            {
                throw new ArgumentOutOfRangeException("alignPosition", "alignPosition must be lesser than Int32.ManValue");
            }

            // Each level of indentation is a tab; the version and label lists are nested one level
            // deeper than this item.
            string alignStr = StringHelper.GetMultiTabString(alignPosition);
            StringBuilder str = new StringBuilder();
            str.AppendFormat("{0}>>>>> Common item debug info\n", alignStr);
            str.AppendFormat("\t{0}Parameter name : '{1}'\n", alignStr, paramName);
            // Reading Name and the repository path may trigger a server refresh when the item is
            // not loaded yet.
            str.AppendFormat("\t{0}Name : '{1}'\n", alignStr, Name);
            str.AppendFormat("\t{0}>>>>> Repository debug info\n", alignStr);
            str.AppendFormat("\t\t{0}RepositoryPath : '{1}'\n", alignStr, FullRepositoryPath);
            str.AppendFormat("\t\t{0}Revision : '{1}'\n", alignStr, Version);
            str.AppendFormat("\t{0}<<<<< Repository debug info\n", alignStr);

            // Versions and labels are printed only if they were already loaded, so dumping this
            // object never loads them.
            if (m_versions == null)
            {
                str.AppendFormat("\t{0}Version info is NOT loaded\n", alignStr);
            }
            else
            {
                str.Append(m_versions.ToString(alignPosition + 1, "TFSControlItem.versions"));
            }

            if (m_labels == null)
            {
                str.AppendFormat("\t{0}Label info is NOT loaded\n", alignStr);
            }
            else
            {
                str.Append(m_labels.ToString(alignPosition + 1, "TFSControlItem.labels"));
            }

            str.AppendFormat("{0}<<<<< Common item debug info\n", alignStr);

            return str.ToString();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public ISourceControlResponse MarkResolved()
        {
            Logger.Trace(Properties.Resources.METHODIN, "public ISourceControlResponse MarkResolved()");
            TFSControlResponse response = new TFSControlResponse();
            try
            {
                // Queries conflicts only for this item's local path, without recursion.
                Conflict[] conflicts = TFSImplementor.Workspace.QueryConflicts(new string[] { GetLocalPath() }, false);
                // Exactly one conflict is resolved as AcceptYours, which keeps the workspace's
                // version. Zero or several conflicts throw, and the exception becomes an error in
                // the response.
                if (conflicts.Length == 1)
                {
                    conflicts[0].Resolution = Resolution.AcceptYours;
                    TFSImplementor.Workspace.ResolveConflict(conflicts[0]);
                }
                else
                {
                    throw new Exception("File doesn't have conflicts");
                }
            }
            catch (Exception ex)
            {
                response.AddError(Properties.Resources.RESOLVECONFLICTS, ExceptionHelper.GetExceptionInfo(ex));
            }
            finally
            {
                Logger.Trace(Properties.Resources.METHODOUT, "public ISourceControlResponse MarkResolved()");
            }

            // This method never sets the collector itself; it joins whatever is already there and
            // then resets it.
            if (TFSImplementor.Response != null)
            {
                response.Join(TFSImplementor.Response);
                TFSImplementor.Response = null;
            }


            Logger.Trace("Response '{0}'", response);
            return response;
        }

        #endregion
    }
}
