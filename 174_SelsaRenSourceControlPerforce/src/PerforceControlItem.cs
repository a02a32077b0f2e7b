/*
 * Implements the Perforce operations shared by file and folder items in a source-control tree,
 * using the Perforce.P4 .NET API. Subclasses supply the content path, latest version, local path,
 * item type and copy logic, and the base methods turn these into workspace and repository commands
 * through PerforceImplementor, which holds the server repository, workspace, registered files and
 * connection details. Most operations collect failures as errors in a SourceControlResponse and
 * return it instead of throwing. Resolve, conflict detection and check-in move the item's opened
 * files into a temporary numbered changelist, act on it, then return the files to the default
 * changelist 0 or delete the changelist. Changes to the depot end with a refresh of the item or
 * its parent, so cached versions and labels are reloaded.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Actions;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Perforce.Enums;
using SelsaRen.SourceControl.Perforce.Exceptions;
using SelsaRen.SourceControl.Perforce.Properties;
using SelsaRen.SourceControl.Perforce.Utils;
using Perforce.P4;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SelsaRen.SourceControl.Perforce
{
    /// <summary>
    /// Class representing Perforce item
    /// </summary>
    public abstract class PerforceControlItem : SourceControlItem
    {
        #region Fields

        /// <summary>
        /// DIFF command name
        /// </summary>
        private const string DIFF_COMMAND = "diff";

        /// <summary>
        /// DIFF command format
        /// </summary>
        private const string DIFF_FORMAT = "-dc214748364";

        /// <summary>
        /// Item name
        /// </summary>
        protected string m_name;

        /// <summary>
        /// Item version
        /// </summary>
        protected PerforceControlVersion m_version;
        #endregion Fields

        #region Abstract methods

        /// <summary>
        /// Gets  latest version
        /// </summary>
        /// <returns>Latest version instance</returns>
        protected abstract PerforceControlVersion GetLatestVersion();

        /// <summary>
        /// Gets  content path
        /// </summary>
        /// <param name="recursive">Operation type flag</param>
        /// <returns>Content path</returns>
        internal abstract string GetContentPath(bool recursive);

        /// <summary>
        /// Copies specified items
        /// </summary>
        /// <param name="recursive">Operation type flag</param>
        /// <param name="overwrite">Overwrite existing destination items</param>
        /// <param name="sourcePath">Source path</param>
        /// <param name="destinationPath">Destination path</param>
        /// <returns>Boolean result</returns>
        protected abstract bool CopyItems(bool recursive, bool overwrite, string sourcePath, string destinationPath);

        #endregion Abstract methods

        #region Constructors

        /// <summary>
        /// Internal constructor used to create instance of type PerforceControlItem
        /// </summary>
        /// <param name="implementor">Instance of <see cref="SelsaRen.SourceControl.Perforce.PerforceControlImplementor"/> type</param>
        /// <param name="parent">Parent instance</param>
        internal PerforceControlItem(
            SourceControlImplementor implementor,
            ISourceControlFolder parent) :
            base(implementor, parent)
        { }

        #endregion Constructors

        #region Static methods

        /// <summary>
        /// Factory method for creating new PerforceControlItem instance
        /// </summary>
        /// <param name="name">Control item name</param>
        /// <param name="type">Control item type</param>
        /// <param name="parent">Parent instance</param>
        /// <param name="inImplementor">Reference to <see cref="SelsaRen.SourceControl.Perforce.PerforceControlImplementor"/> instance</param>
        /// <returns>Instance of PerforceControlItem</returns>
        internal static PerforceControlItem CreateInstance(
            string name,
            ItemType type,
            ISourceControlFolder parent,
            SourceControlImplementor inImplementor)
        {
            // File maps to PerforceControlFile and Folder maps to PerforceControlFolder; any other
            // ItemType value leaves the switch and reaches the throw below.
            switch (type)
            {
                case ItemType.File:
                    return new PerforceControlFile(name, inImplementor, parent);
                case ItemType.Folder:
                    return new PerforceControlFolder(name, inImplementor, parent);
                default:
                    break;
            }
            // Reached for every type other than File and Folder; the offending value is passed
            // along with the message.
            throw new InvalidArgumentException(Resources.CREATE_ITEM_TYPE_ERROR, type);
        }

        /// <summary>
        /// Factory method for creating root PerforceControlItem instance
        /// </summary>
        /// <param name="localpath">Root local path</param>
        /// <param name="inImplementor">Reference to <see cref="SelsaRen.SourceControl.Perforce.PerforceControlImplementor"/> instance</param>
        /// <returns>Instance of PerforceControlItem</returns>
        internal static PerforceControlItem CreateRootInstance(
            string localpath,
            SourceControlImplementor inImplementor)
        {
            // The root is always a folder, and it is built from the local path and implementor
            // alone, with no parent passed.
            return new PerforceControlFolder(localpath, inImplementor);
        }

        #endregion Static methods

        #region Public methods

        /// <summary>
        /// Marks the item as resolved 
        /// </summary>
        /// <returns>Item resolve state</returns>
        public ISourceControlResponse MarkResolved()
        {
            SourceControlResponse response = new SourceControlResponse();
            List<FileResolveRecord> conflicts = GetConflicts();

            // GetConflicts returns an empty list when nothing is opened under the item or the
            // resolve preview reports nothing, so in that case nothing on the server is touched.
            if (!conflicts.Any())
            {
                response.AddError(Resources.ITEM_IS_ALREADY_RESOLVED, LocalPath);
                return response;
            }

            // A fresh numbered changelist holds only this item's opened files, so the resolve
            // below can be limited to that changelist id.
            Changelist changelist = PerforceImplementor.ServerRepository.CreateChangelist(new Changelist());
            // GetContentPath(true) yields the recursive content path, so for a folder every opened
            // file beneath it is moved.
            PerforceImplementor.Workspace.ReopenFiles(new ReopenCmdOptions(changelist.Id, null), new LocalPath(GetContentPath(true)));

            try
            {
                // MarkResolvedOnly accepts the files as they are without merging; a failure is
                // recorded rather than rethrown so the cleanup below still runs.
                PerforceImplementor.Workspace.ResolveFiles(PerforceImplementor.RegisteredFiles
                    , new ResolveCmdOptions(ResolveFilesCmdFlags.MarkResolvedOnly, changelist.Id));
            }
            catch (Exception exception)
            {
                response.AddError(Resources.RESOLVE_OPERATION_ERROR, exception.Message);
            }

            // Files are moved back to the default changelist 0 first, so the temporary changelist
            // holds no files when it is deleted; this runs whether or not the resolve succeeded.
            PerforceImplementor.Workspace.ReopenFiles(new ReopenCmdOptions(0, null), new LocalPath(GetContentPath(true)));
            PerforceImplementor.ServerRepository.DeleteChangelist(changelist, new ChangeCmdOptions(ChangeCmdFlags.Check));

            return response;
        }

        /// <summary>
        /// Adds label to the current item
        /// </summary>
        /// <param name="labelName">Label name</param>
        /// <param name="version">Label version</param>
        /// <param name="comment">Comment message</param>
        /// <returns>Response object</returns>
        public override ISourceControlResponse AddLabel(string labelName, ISourceControlVersion version, string comment)
        {
            SourceControlResponse response = new SourceControlResponse();
            LocalPath localPath = new LocalPath(GetContentPath(true));
            // Only labels that apply to the item's path are fetched, and the existence test
            // compares label ids with labelName using case-sensitive Equals.
            IList<Label> labels = PerforceImplementor.ServerRepository.GetLabels(null, localPath);
            bool isExisting = labels != null && labels.Any(l => l.Id.Equals(labelName));
            // The files currently synced under the item are the ones that will be tagged into the
            // new label.
            IList<FileSpec> files = PerforceImplementor.Workspace.GetSyncedFiles(null, new LocalPath(GetContentPath(true)));

            // An item with no synced files cannot be labeled, and this is checked before any label
            // is created.
            if (files == null || !files.Any())
            {
                response.AddError(Resources.ADD_LABEL_EMPTY_ITEM_ERROR, Name);
                return response;
            }

            if (!isExisting)
            {
                // Picks the first depot whose id equals DepotName, or is a prefix of it followed
                // by a slash, ignoring case; with DepotName "Main/Proj" a depot "main" matches.
                // First throws when no depot matches.
                Depot depot = PerforceImplementor.ServerRepository.GetDepots()
                    .First(d => PerforceImplementor.DepotName.ToLower().Equals(d.Id.ToLower()) || PerforceImplementor.DepotName.ToLower().StartsWith(string.Format("{0}/", d.Id.ToLower())));

                // The view spans the whole depot, for example "//main/...", so any file in it can
                // be tagged; which files the label actually holds is decided by TagFiles below.
                ViewMap viewMap = new ViewMap(new string[] { string.Format("//{0}/...", depot.Id) });
                // The label is owned by the login name, stamped with the current UTC time for both
                // dates, and left unlocked.
                Label label = new Label(labelName
                    , PerforceImplementor.LoginName
                    , DateTime.UtcNow
                    , DateTime.UtcNow
                    , comment
                    , false
                    , string.Empty
                    , string.Empty
                    , viewMap
                    , null
                    , string.Empty);
                label.Locked = false;
                try
                {
                    // A null result and a thrown exception are both reported, and either one
                    // returns before any file is tagged.
                    label = PerforceImplementor.ServerRepository.CreateLabel(label);
                    if (label == null)
                    {
                        response.AddError(Resources.ADD_LABEL_UNKNOWNERROR);
                        return response;
                    }
                }
                catch (Exception exception)
                {
                    response.AddError(Resources.ADD_LABEL_ERROR, exception.Message);
                    return response;
                }
            }
            else
            {
                // A label with the same name already on this path is an error; files are not
                // retagged into it.
                response.AddError(string.Format(Resources.LABEL_IS_ALREADY_EXISTS, labelName));
                return response;
            }

            try
            {
                // Tags the synced files collected earlier into the label just created.
                PerforceImplementor.ServerRepository.TagFiles(files, labelName, new TagCmdOptions(TagFilesCmdFlags.None, labelName));
            }
            catch (Exception exception)
            {
                response.AddError(Resources.ADD_LABEL_TAG_ERROR, exception.Message);
                return response;
            }

            // This class's RefreshLabels ignores its arguments and reloads the full label list
            // from the server.
            RefreshLabels(string.Empty, DateTime.UtcNow, comment);

            return response;
        }

        #endregion Public methods

        #region Protected methods

        /// <summary>
        /// Deletes item from the source control
        /// </summary>
        /// <param name="comment">Comment message</param>
        /// <param name="recursive">Delete type flag</param>
        /// <returns>Response object</returns>
        protected ISourceControlResponse Delete(
            string comment,
            bool recursive)
        {
            SourceControlResponse response = new SourceControlResponse();

            // Only a recursive delete of the root is refused; a non-recursive delete of the root
            // acts on its non-recursive content path.
            if (SourceControlHelper.IsRoot(this) & recursive)
            {
                response.AddError(Resources.CANNOT_DELETE_ROOT);
                return response;
            }

            // The comment is required because it becomes the description of the changelist that is
            // submitted.
            if (string.IsNullOrEmpty(comment))
            {
                response.AddError(Resources.EMPTY_COMMENT_ERROR);
                return response;
            }

            // Any unresolved conflict under the item blocks the delete, and the conflicting local
            // paths are listed one per line in the error.
            List<FileResolveRecord> conflicts = GetConflicts();

            if (conflicts.Any())
            {
                StringBuilder sb = new StringBuilder(string.Empty);
                foreach (FileResolveRecord resolve in conflicts)
                {
                    sb.Append(string.Format("{0}\n", resolve.LocalFilePath.Path));
                }
                response.AddError(Resources.UNRESOLVED_CONFLICTS_FAILED, sb.ToString());
                return response;
            }

            // A numbered changelist carrying the comment receives the files opened for delete.
            Changelist changelist = PerforceImplementor.ServerRepository.CreateChangelist(new Changelist { Description = comment });

            try
            {
                FileSpec fs = new FileSpec(new LocalPath(GetContentPath(recursive)));
                // If opening the files for delete throws, the method returns without submitting
                // anything.
                PerforceImplementor.Workspace.DeleteFiles(new DeleteFilesCmdOptions(DeleteFilesCmdFlags.None, changelist.Id), fs);
            }
            catch (Exception exception)
            {
                response.AddError(Resources.DELETE_FILE_ERROR, exception.Message);
                return response;
            }

            // On a failed submit, SubmitWithRevertOnError reverts the pending files and deletes
            // the changelist; its errors are merged here and stop the local cleanup below.
            response.Join(SubmitWithRevertOnError(changelist));

            if (response.IsError)
            {
                return response;
            }

            // After a successful submit a folder's local directory is removed when the delete was
            // recursive or the directory has no subdirectories, but the root directory is never
            // removed.
            if (ItemType.Equals(ItemType.Folder) && Directory.Exists(LocalPath))
            {
                if (recursive || !Directory.GetDirectories(LocalPath).Any())
                {
                    if (!SourceControlHelper.IsRoot(this))
                    {
                        Directory.Delete(LocalPath, true);
                    }
                }
            }

            // The root refreshes itself, while any other item refreshes its parent so the parent's
            // listing drops the deleted child.
            if (SourceControlHelper.IsRoot(this))
            {
                Refresh(true);
            }
            else
            {
                ((ISourceControlItem)Parent).Refresh(true);
            }

            return response;
        }

        /// <summary>
        /// Undoes check out item
        /// </summary>
        /// <param name="action">Action type</param>
        /// <param name="recursive">Operation type flag</param>
        /// <returns>Response object</returns>
        protected ISourceControlResponse UndoCheckOutItem(SourceControlUndoCheckoutAction action, bool recursive)
        {
            SourceControlResponse response = new SourceControlResponse();

            // The path is recursive or not according to the flag, and the same list is used by
            // every branch below.
            List<FileSpec> files = new List<FileSpec>() { new LocalPath(GetContentPath(recursive)) };

            switch (action)
            {
                // Leave only releases the lock; the files stay opened with their local changes.
                case SourceControlUndoCheckoutAction.Leave:
                    PerforceImplementor.Workspace.UnlockFiles(files, null);
                    break;
                // Delete submits a deletion of the item through Delete with a generated comment,
                // and its response is merged into this one.
                case SourceControlUndoCheckoutAction.Delete:
                    response.Join(Delete(string.Format("Remove {0} folder.", Name), recursive));
                    break;
                // Revert unlocks first and then reverts, discarding local changes to the files.
                case SourceControlUndoCheckoutAction.Revert:
                    PerforceImplementor.Workspace.UnlockFiles(files, null);
                    PerforceImplementor.Workspace.RevertFiles(files, null);
                    break;
                // Any other action does nothing and returns an empty response.
                default:
                    break;
            }

            return response;
        }

        /// <summary>
        /// Loads labels
        /// </summary>
        protected override SourceControlLabelList LoadLabels()
        {
            // A failure while building the list is logged and rethrown with throw;, which keeps
            // the original stack trace.
            try
            {
                return new PerforceControlLabelList(this);
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
                throw;
            }
        }

        /// <summary>
        /// Loads versions
        /// </summary>
        protected override SourceControlVersionList LoadVersions()
        {
            // Same pattern as LoadLabels: log the exception, then rethrow it unchanged.
            try
            {
                return new PerforceControlVersionList(this);
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
                throw;
            }
        }

        /// <summary>
        /// Loads lock info
        /// </summary>
        protected override void LoadLockInfo()
        {
            // Only files carry lock info; for folders nothing is set, including
            // m_isLockInfoLoaded.
            if (ItemType.Equals(ItemType.File))
            {
                // Defaults are written and the loaded flag set before querying the server, so a
                // missing metadata record leaves the file reported as free with its info marked
                // loaded.
                m_lockStatus = SourceControlLockStatus.Free;
                m_lockedBy = string.Empty;
                m_lockComment = string.Empty;
                m_isLockInfoLoaded = true;
                
                // Selects the registered file whose local path equals this item's LocalPath
                // exactly, with case-sensitive comparison; a null result from GetFileMetaData
                // leaves fileMetaData null through the ?. operator.
                FileMetaData fileMetaData = PerforceImplementor.ServerRepository.GetFileMetaData(PerforceImplementor.RegisteredFiles
                        .Where(f => ((PathSpec)f.LocalPath).Path.Equals(this.LocalPath)).ToList(), null)?.FirstOrDefault();

                if (fileMetaData == null)
                {
                    Logger.Info(Resources.LOGGER_GET_FILE_METADATA_ERROR, LocalPath);
                    return;
                }

                // Checks run in priority order: our own lock, then another client's lock, then
                // files merely opened elsewhere. Our lock records the workspace name, while
                // another's lock records the first entry of OtherLockUserClients.
                if (fileMetaData.OurLock)
                {
                    m_lockStatus = SourceControlLockStatus.Locked;
                    m_lockedBy = PerforceImplementor.WorkspaceName;
                }
                else if (fileMetaData.OtherLock)
                {
                    m_lockStatus = SourceControlLockStatus.Locked;
                    m_lockedBy = fileMetaData.OtherLockUserClients.First();
                }
                else if (fileMetaData.OtherOpenUserClients != null && fileMetaData.OtherOpenUserClients.Any())
                {
                    // Busy means opened by others without a lock, so m_lockedBy stays empty.
                    m_lockStatus = SourceControlLockStatus.Busy;
                }
            }
        }

        /// <summary>
        /// Refreshes label list
        /// </summary>
        /// <param name="name">Name</param>
        /// <param name="dateTime">Date and time</param>
        /// <param name="comment">Comment</param>
        protected override void RefreshLabels(string name, DateTime dateTime, string comment)
        {
            // The name, date and comment are not used; the list is rebuilt from the server and
            // sorted.
            m_labels = LoadLabels();
            m_labels.Sort();
        }

        /// <summary>
        /// Submits the changelist and reverts it on error
        /// </summary>
        /// <param name="changelist">Changelist <see cref="Perforce.P4.Changelist"/> instance</param>
        /// <returns>Response object</returns>
        protected SourceControlResponse SubmitWithRevertOnError(Changelist changelist)
        {
            SourceControlResponse response = new SourceControlResponse();

            try
            {
                // SubmitUnchanged submits files even if their content is unchanged, and the false
                // reopen flag leaves the files closed after the submit.
                changelist.Submit(new SubmitCmdOptions(SubmitFilesCmdFlags.None, changelist.Id, null, null, new ClientSubmitOptions(false, SubmitType.SubmitUnchanged)));
            }
            catch (Exception exception)
            {
                // The changelist is re-read by id so its Files reflect what is still pending under
                // it after the failed submit.
                changelist = PerforceImplementor.ServerRepository.GetChangelist(changelist.Id);

                // Pending files are addressed by depot path for the revert.
                List<FileSpec> pendingFiles = changelist.Files.Select(file => new FileSpec(new DepotPath(file.DepotPath.Path))).ToList();

                // Reverting runs only if files remain, but the changelist is deleted and the error
                // recorded either way.
                if (pendingFiles.Any())
                {
                    PerforceImplementor.Workspace.RevertFiles(pendingFiles, new RevertCmdOptions(RevertFilesCmdFlags.None, changelist.Id));
                }
                PerforceImplementor.ServerRepository.DeleteChangelist(changelist, new ChangeCmdOptions(ChangeCmdFlags.Check));
                response.AddError(Resources.SUBMIT_ERROR, exception.Message);
            }

            return response;
        }

        /// <summary>
        /// Check outs item
        /// </summary>
        /// <param name="setLock">Set lock flag</param>
        /// <param name="recursive">Operation type flag</param>
        /// <param name="overwrite">Overwrite flag</param>
        /// <param name="version">Version <see cref="Perforce.P4.VersionSpec"/> instance</param>
        /// <param name="refresh">Refresh flag</param>
        /// <returns>Response object</returns>
        protected SourceControlResponse CheckOutItem(bool setLock, bool recursive, bool overwrite, VersionSpec version, bool refresh = true)
        {
            SourceControlResponse response = new SourceControlResponse();

            // One file spec covers the item path, recursive or not as requested, and is reused for
            // the lock or unlock step.
            List<FileSpec> files = new List<FileSpec>() { new LocalPath(GetContentPath(recursive)) };

            // Looks up files already opened under the item path before syncing.
            IList<global::Perforce.P4.File> openedFiles = PerforceImplementor.ServerRepository.GetOpenedFiles(files
                , new GetOpenedFilesOptions(GetOpenedFilesCmdFlags.None, string.Empty, string.Empty, string.Empty, 0));

            if (openedFiles != null)
            {
                // With overwrite, opened files are reverted by depot path first, discarding local
                // edits so the forced sync below can replace them.
                if (overwrite)
                {
                    PerforceImplementor.Workspace.RevertFiles(null, openedFiles.Select(f => new FileSpec(new DepotPath(f.DepotPath.Path))).ToArray());
                }
            }

            try
            {
                // Force re-fetches files even when the workspace already has them; otherwise
                // ServerOnly updates the server's record of synced revisions without rewriting
                // workspace files. The version pins the sync to the requested revision.
                SyncFilesCmdOptions options = new SyncFilesCmdOptions(overwrite ? SyncFilesCmdFlags.Force : SyncFilesCmdFlags.ServerOnly, 0);
                PerforceImplementor.Workspace.SyncFiles(options, new FileSpec(new LocalPath(GetContentPath(recursive)), version));
            }
            catch (Exception exception)
            {
                // A sync failure returns at once, skipping the conflict, lock and refresh steps.
                response.AddError(Resources.SYNC_FILES_ERROR, exception.Message);
                return response;
            }

            // Without overwrite, local edits can conflict with the synced revision; each
            // conflicting file is rewritten with the diff command's text output for its path, and
            // its path is listed in the error.
            if (!overwrite)
            {
                List<FileResolveRecord> conflicts = GetConflicts();

                if (conflicts.Any())
                {
                    StringBuilder sb = new StringBuilder(string.Empty);
                    foreach (FileResolveRecord resolve in conflicts)
                    {
                        PerforceImplementor.P4Server.RunCommand(DIFF_COMMAND, 0, false, new string[] { DIFF_FORMAT, resolve.LocalFilePath.Path }, 2);
                        string diff = PerforceImplementor.P4Server.GetTextResults(0);
                        System.IO.File.WriteAllText(resolve.LocalFilePath.Path, diff);
                        sb.Append(string.Format("{0}\n", resolve.LocalFilePath.Path));
                    }
                    // The conflict error is recorded, but the method goes on to the lock and
                    // refresh steps.
                    response.AddError(Resources.UNRESOLVED_CONFLICTS_FAILED, sb.ToString());
                }
            }

            // A file must be opened for edit before it can be locked, so EditFiles runs before
            // LockFiles; without setLock, any lock is released instead.
            if (setLock)
            {
                try
                {
                    PerforceImplementor.Workspace.EditFiles(files, null);
                    PerforceImplementor.Workspace.LockFiles(files, null);
                }
                catch (Exception exception)
                {
                    response.AddError(Resources.LOCK_ERROR, exception.Message);
                }
            }
            else
            {
                PerforceImplementor.Workspace.UnlockFiles(files, null);
            }

            // Callers can pass false to skip the refresh, for example when several items are
            // processed before one refresh.
            if (refresh)
            {
                Refresh(true);
            }

            return response;
        }

        /// <summary>
        /// Check ins pending item
        /// </summary>
        /// <param name="keepLock">Keep lock flag</param>
        /// <param name="recursive">Operation type flag</param>
        /// <param name="comment">Comment message</param>
        /// <returns>Response object</returns>
        protected SourceControlResponse CheckInItem(bool keepLock, bool recursive, string comment)
        {
            SourceControlResponse response = new SourceControlResponse();
            List<FileResolveRecord> conflicts = GetConflicts();
            // Unresolved conflicts block the check-in before anything changes on the server.
            if (conflicts.Any())
            {
                StringBuilder sb = new StringBuilder(string.Empty);
                foreach (FileResolveRecord resolve in conflicts)
                {
                    sb.Append(string.Format("{0}\n", resolve.LocalFilePath.Path));
                }
                response.AddError(Resources.UNRESOLVED_CONFLICTS_FAILED, sb.ToString());
                return response;
            }

            List<FileSpec> files = new List<FileSpec>() { new FileSpec(new LocalPath(GetContentPath(recursive))) };
            // The files synced under the item path act as a filter on the default changelist
            // below.
            IList<FileSpec> pendingFilePaths = PerforceImplementor.Workspace.GetSyncedFiles(files, null);
            // Changelist 0 is the default pending changelist. If it holds opened files A and B but
            // only A is synced under this folder, only A is selected.
            Changelist changelist = PerforceImplementor.ServerRepository.GetChangelist(0);
            List<FileMetaData> pendingFiles = new List<FileMetaData>();

            if (changelist.Files != null && changelist.Files.Any())
            {
                pendingFiles = changelist.Files
                    .Where(file => pendingFilePaths.Any(f => f.DepotPath.Path.Equals(file.DepotPath.Path))).ToList();
            }

            // With no matching opened file there is nothing to submit, and no changelist is
            // created.
            if (!pendingFiles.Any())
            {
                response.AddError(Resources.CHECKIN_NOTHING_TO_CHECKIN);
                return response;
            }

            // Only the selected files move into a new numbered changelist carrying the comment, so
            // other files in the default changelist stay untouched.
            changelist = PerforceImplementor.ServerRepository.CreateChangelist(new Changelist { Description = comment, Files = pendingFiles });

            try
            {
                // Unlike SubmitWithRevertOnError, a failure here does not revert; the files are
                // reopened into the default changelist so local edits are kept.
                changelist.Submit(new SubmitCmdOptions(SubmitFilesCmdFlags.None, changelist.Id, null, string.Empty, new ClientSubmitOptions(false, SubmitType.SubmitUnchanged)));
            }
            catch (Exception exception)
            {
                PerforceImplementor.Workspace.ReopenFiles(pendingFiles.Select(f => new FileSpec(f.DepotPath)).ToList(), new ReopenCmdOptions(0, null));
                // The changelist is re-read by id and then deleted once its files have been moved
                // back.
                PerforceImplementor.ServerRepository.DeleteChangelist(PerforceImplementor.ServerRepository.GetChangelist(changelist.Id)
                    , new ChangeCmdOptions(ChangeCmdFlags.Check));

                // After a failed submit, conflicts are checked again; if any exist, each
                // conflicting file is rewritten with its diff output and a conflict error is
                // returned instead of the generic submit error.
                conflicts = GetConflicts();
                if (conflicts.Any())
                {
                    StringBuilder sb = new StringBuilder(string.Empty);
                    foreach (FileResolveRecord resolve in conflicts)
                    {
                        PerforceImplementor.P4Server.RunCommand(DIFF_COMMAND, 0, false, new string[] { DIFF_FORMAT, resolve.LocalFilePath.Path }, 2);
                        string diff = PerforceImplementor.P4Server.GetTextResults(0);
                        System.IO.File.WriteAllText(resolve.LocalFilePath.Path, diff);
                        sb.Append(string.Format("{0}\n", resolve.LocalFilePath.Path));
                    }
                    response.AddError(Resources.UNRESOLVED_CONFLICTS_FAILED, sb.ToString());
                    return response;
                }

                response.AddError(Resources.SUBMIT_ERROR, exception.Message);

                return response;
            }

            // The submit leaves the files closed because its reopen flag is false, so keeping the
            // lock means opening them for edit and locking them again.
            if (keepLock)
            {
                try
                {
                    PerforceImplementor.Workspace.EditFiles(files, null);
                    PerforceImplementor.Workspace.LockFiles(files, null);
                }
                catch (Exception exception)
                {
                    response.AddError(Resources.LOCK_ERROR, exception.Message);
                }
            }

            Refresh(true);

            return response;
        }

        /// <summary>
        /// Gets item conflicts
        /// </summary>
        /// <returns>List of conflicts</returns>
        protected List<FileResolveRecord> GetConflicts()
        {
            List<FileResolveRecord> ret = new List<FileResolveRecord>();

            // The path is always recursive, whatever recursive flag the calling operation uses.
            List<FileSpec> filesPath = new List<FileSpec> { new LocalPath(GetContentPath(true)) };
            // When the opened-files query returns null, no changelist is created and the list
            // stays empty.
            if (PerforceImplementor.ServerRepository.GetOpenedFiles(filesPath
                , new GetOpenedFilesOptions(GetOpenedFilesCmdFlags.None, string.Empty, string.Empty, string.Empty, 0)) != null)
            {
                // A temporary changelist limits the resolve preview below to this item's opened
                // files.
                Changelist pendingChangelist = PerforceImplementor.ServerRepository.CreateChangelist(new Changelist());
                PerforceImplementor.Workspace.ReopenFiles(new ReopenCmdOptions(pendingChangelist.Id, null), new LocalPath(GetContentPath(true)));
                // NoMerge previews which files need resolving without merging or changing them.
                IList<FileResolveRecord> resolves = PerforceImplementor.Workspace.ResolveFiles(PerforceImplementor.RegisteredFiles
                    , new ResolveCmdOptions(ResolveFilesCmdFlags.NoMerge, pendingChangelist.Id));
                // Files are moved back to the default changelist 0 and the temporary changelist
                // deleted before the result is used, so opened files end up in changelist 0
                // afterwards.
                PerforceImplementor.Workspace.ReopenFiles(new ReopenCmdOptions(0, null), new LocalPath(GetContentPath(true)));
                PerforceImplementor.ServerRepository.DeleteChangelist(pendingChangelist, new ChangeCmdOptions(ChangeCmdFlags.Check));

                // A null or empty resolve result yields an empty list, so callers can call Any()
                // without a null check.
                if (resolves != null && resolves.Any())
                {
                    ret = resolves.ToList();
                }
            }

            return ret;
        }

        /// <summary>
        /// Refreshes the current version
        /// </summary>
        protected void RefreshCurrentVersion()
        {
            // Replaces the cached version every time, whereas the Version property loads it only
            // once.
            m_version = GetLatestVersion();
        }

        /// <summary>
        /// Gets specified version
        /// </summary>
        /// <param name="version">Version <see cref="Perforce.P4.VersionSpec"/> instance</param>
        /// <param name="localPath">Local path</param>
        /// <param name="recursive">Operation type flag</param>
        /// <param name="overwrite">Overwrite flag</param>
        /// <returns>Response object</returns>
        protected ISourceControlResponse GetByVersionItem(VersionSpec version, string localPath, bool recursive, bool overwrite)
        {
            SourceControlResponse response = new SourceControlResponse();

            // A destination inside the workspace root is synced in place; a destination outside it
            // is filled from a temporary checkout that is then copied.
            if (!PathValidator.IsExternalPath(localPath, PerforceImplementor.LocalPath))
            {
                IList<global::Perforce.P4.File> files = PerforceImplementor.ServerRepository.GetOpenedFiles(new List<FileSpec>() { new LocalPath(GetContentPath(recursive)) }, null);

                // Any file opened under the item blocks the operation unless overwrite is set.
                if (files != null && files.Count != 0 && !overwrite)
                {
                    response.AddError(Resources.GET_BY_VERSION_WITH_LOCAL_CHANGES_FAILED);
                    return response;
                }

                // CheckOutItem with setLock false syncs to the version and releases any lock; with
                // overwrite it first reverts local edits.
                response.Join(CheckOutItem(false, recursive, overwrite, version));
            }
            else
            {
                // Check provided local path
                response.Join(PathValidator.ValidateDestination(localPath, Name, overwrite));
                // A failed destination check keeps the validator's errors and adds a general
                // failure message.
                if (response.IsError)
                {
                    response.AddError(Resources.GET_BY_VERSION_FAILED);
                    return response;
                }

                // Create item for version in the temp folder
                string tempPath = PerforceImplementor.TempStorageManager.UpdateItemInTempStorage(PerforceImplementor.LocalPath
                    , PerforceImplementor.Host
                    , PerforceImplementor.DepotName
                    , PerforceImplementor.LoginName
                    , PerforceImplementor.Password
                    , GetContentPath(recursive)
                    , version);

                // Copy item from temp storage to the local folder
                if (!CopyItems(recursive, overwrite, tempPath, localPath))
                {
                    // A failed copy is recorded, but the temporary storage is still removed below.
                    response.AddError(Resources.GET_BY_VERSION_COPY_FAILED);
                }

                // The temporary storage is removed with the same arguments that were used to
                // create it.
                PerforceImplementor.TempStorageManager.DeleteTempStorage(PerforceImplementor.LocalPath
                    , PerforceImplementor.Host
                    , PerforceImplementor.DepotName
                    , PerforceImplementor.LoginName
                    , PerforceImplementor.Password
                    , GetContentPath(recursive)
                    , version);
            }

            return response;
        }

        #endregion Protected methods

        #region Public override methods

        /// <summary>
        /// Sets the instance parameters to debug string
        /// </summary>
        /// <param name="alignPosition">Align position</param>
        /// <param name="paramName">Parameter name</param>
        /// <returns>Foramatted string</returns>
        public override string ToString(int alignPosition, string paramName)
        {
            // Int32.MaxValue is rejected because nested lists are printed with alignPosition + 1,
            // which would overflow.
            if (alignPosition == Int32.MaxValue)
            {
                throw new ArgumentOutOfRangeException("alignPosition", Resources.TOSTRING_OUTOFRANGE_ERROR);
            }

            // Every line is prefixed with alignPosition tabs, and nested blocks add more tabs on
            // top of these.
            string tabs = StringHelper.GetMultiTabString(alignPosition);
            StringBuilder builder = new StringBuilder();

            builder.AppendFormat("{0}>>>>> Common item debug info\n", tabs);

            builder.AppendFormat("\t{0}Parameter name : '{1}'\n", tabs, paramName);
            builder.AppendFormat("\t{0}Name : '{1}'\n", tabs, Name);

            builder.AppendFormat("\t{0}>>>>> Repository debug info\n", tabs);
            builder.AppendFormat("\t\t{0}LocalPath : '{1}'\n", tabs, GetLocalPath());

            builder.AppendFormat("\t{0}<<<<< Repository debug info\n", tabs);

            // Versions and labels are printed only if already loaded; this method does not load
            // them, so producing debug text makes no server call.
            if (m_versions == null)
            {
                builder.AppendFormat("\t{0}Version info is NOT loaded\n", tabs);
            }
            else
            {
                // Nested lists are indented one level deeper than this item.
                builder.Append(m_versions.ToString(alignPosition + 1, "SourceSafeControlItem.versions"));
            }

            if (m_labels == null)
            {
                builder.AppendFormat("\t{0}Label info is NOT loaded\n", tabs);
            }
            else
            {
                builder.Append(m_labels.ToString(alignPosition + 1, "SourceSafeControlItem.labels"));
            }

            builder.AppendFormat("{0}<<<<< Common item debug info\n", tabs);

            return builder.ToString();
        }

        #endregion Public override methods

        #region Public properties

        /// <summary>
        /// Item name
        /// </summary>
        public override string Name
        {
            get
            {
                // The root always reports "$", whatever m_name holds.
                if (SourceControlHelper.IsRoot(this))
                {
                    return "$";
                }
                return m_name;
            }
        }

        /// <summary>
        /// Item version
        /// </summary>
        public override ISourceControlVersion Version
        {
            get
            {
                // The first read calls GetLatestVersion and caches the result; later reads return
                // the cache until RefreshCurrentVersion replaces it.
                return m_version ?? (m_version = GetLatestVersion());
            }
        }

        /// <summary>
        /// Returns control item local path
        /// </summary>
        public abstract string LocalPath { get; }

        /// <summary>
        /// Reference to <see cref="SelsaRen.SourceControl.Perforce.PerforceControlImplementor"/> instance
        /// </summary>
        internal PerforceControlImplementor PerforceImplementor
        {
            get
            {
                // The as cast yields null when the implementor is not a
                // PerforceControlImplementor, and every server call in this class goes through
                // this property.
                return Implementor as PerforceControlImplementor;
            }
        }

        /// <summary>
        /// Control item type
        /// </summary>
        internal abstract ItemType ItemType { get; }

        #endregion Public properties
    }
}
