/*
 * Exposes a Git working-copy folder to the source-control layer: it syncs with the remote,
 * reverts, adds, deletes, renames and cleans content, and reads history to list changes or pull
 * single files out of past commits. Every call that syncs is sent to the root folder, and the root
 * fetches, pulls when origin is ahead and then refreshes its tree, versions and labels. Changes to
 * the tree follow a fixed order: check the merge state, make sure HEAD is on the active branch,
 * change the files on disk, stage them, pass the comment to SafeCommit, then refresh the root.
 * History lookups run git log, limited to this folder's path unless the folder is the root. They
 * diff each chosen commit against its first parent. The folder's path is built from its parent
 * chain, and only the root stores a path of its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using SelsaRen.SourceControl.Git.Entities;
using SelsaRen.SourceControl.Git.Enums;
using SelsaRen.SourceControl.Git.Exceptions;
using SelsaRen.SourceControl.Git.Utils;
using NGit;
using NGit.Api;
using NGit.Api.Errors;
using NGit.Diff;
using NGit.Dircache;
using NGit.Revwalk;
using NGit.Treewalk;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Actions;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SourceControlResponse = SelsaRen.Common.SourceControl.SourceControlResponse;
using File = System.IO.File;
using SelsaRen.SourceControl.Git.Properties;
using Path = System.IO.Path;
using SelsaRen.Common.Logging;
using AuthenticationException = SelsaRen.SourceControl.Git.Exceptions.AuthenticationException;
using OperationException = SelsaRen.SourceControl.Git.Exceptions.OperationException;
using NotImplementedException = System.NotImplementedException;

namespace SelsaRen.SourceControl.Git
{
    /// <summary>
    ///     Repository Folder. Used by client
    /// </summary>
    public class GitControlFolder : GitControlItem, ISourceControlFolder
    {
        /// <summary>
        /// Working-copy path kept only for the root folder. Every other folder holds an empty
        /// string here, and GetLocalPath builds its path from the parent chain instead.
        /// </summary>
        private string m_rootlocalPath;

        /// <summary>
        ///     Instantiate Repository folder
        /// </summary>
        internal GitControlFolder(
            RepositoryItemEntity entity,
            SourceControlImplementor implementor,
            ISourceControlFolder parent)
            : base(entity, implementor, parent)
        {
            // Runs after the base constructor, so Parent is already set when IsRoot is evaluated
            // inside SetLocalPath. For a non-root folder the entity path is dropped here, and
            // LocalPath is computed again on every read.
            SetLocalPath(entity.Path, false);
        }

        /// <summary>
        ///     Gets Local path
        /// </summary>
        public override string LocalPath => GetLocalPath();
        
        /// <summary>
        ///     Gets all item's children
        /// </summary>
        public ISourceControlItemList Items
        {
            get
            {
                // Each read runs LoadItems before handing back the cached list, so callers never
                // get the list before that loading step has run.
                LoadItems();
                return m_items;
            }

            // The child list can only be changed through its own Add/Remove/Clear methods.
            // Replacing it through this setter always throws.
            set => throw new NotImplementedException();
        }

        /// <summary>
        ///     Gets author load items recursive.
        /// </summary>
        public bool LoadItemsRecursive { get; set; }

        /// <summary>
        ///     Gets root repository path
        /// </summary>
        /// <remarks>
        ///     Used to set path to load important versioning data -
        ///     $\Database\AdventureWorks2014\Projects goes to
        ///     $\Database\AdventureWorks2014
        /// </remarks>
        /// <value>The get root repo path.</value>
        public string GetRootRepoPath => "$/" + Implementor.Activebranch;

        /// <summary>
        ///     Gets current item lock status on the underlying repository
        /// </summary>
        /// <param name="needRefresh"> Gets author determines if current item lock status
        ///     should be refreshed from repository or current stored lock
        ///     status could be used
        /// </param>
        /// <returns>Lock status of the item</returns>
        public override SourceControlLockStatus GetLockStatus(bool needRefresh)
        {
            // Folders are never locked by this provider. needRefresh is not consulted, and every
            // call reports Free.
            return SourceControlLockStatus.Free;
        }

        /// <summary>
        ///     Reloads item's properties from the Models.Repository
        /// </summary>
        /// <param name="isSmartUpdate">
        ///     true - only existing item's properties will be reloaded
        ///     without creating new instances for controls
        /// </param>
        public override void Refresh(bool isSmartUpdate)
        {
            // Only the root turns on recursive loading, so a refresh that starts at the root
            // reloads the whole tree. A refresh of a subfolder leaves its flag unchanged.
            if (SourceControlHelper.IsRoot(this))
            {
                LoadItemsRecursive = true;
            }

            // A new empty list replaces the old children before versions and labels are reloaded.
            // Labels are sorted before the base refresh runs, so the base sees them in order.
            SetItems(new GitControlItemList(this));
            m_versions = LoadVersions();
            m_labels = LoadLabels();
            m_labels.Sort();
            base.Refresh(isSmartUpdate);
        }

        /// <summary>
        ///     Add new subfolder under current folder
        /// </summary>
        /// <param name="newFolderName">Folder name</param>
        /// <param name="comment">Comment</param>
        /// <param name="projectId">Project Id</param>
        /// <returns></returns>
        public ISourceControlResponse AddProject(
            string newFolderName,
            string comment,
            string projectId)
        {
            // Creating projects is not available on this folder type, and every call throws.
            throw new NotImplementedException();
        }

        /// <summary>
        ///     Deletes current folder (Project) from the underlying
        ///     repository
        /// </summary>
        /// <returns>Item state after the delete operation</returns>
        public ISourceControlResponse DeleteProject()
        {
            // Deleting a project is not available on this folder type, and every call throws. Use
            // Delete to remove a folder.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sets the local path
        /// </summary>
        /// <param name="localPath"></param>
        /// <param name="recursive"></param>
        public void SetLocalPath(string localPath, bool recursive)
        {
            // Only the root keeps the given path. A non-root folder stores an empty string, so
            // GetLocalPath falls back to Parent.LocalPath plus "\\" plus Name.
            m_rootlocalPath = SourceControlHelper.IsRoot(this) ? localPath : string.Empty;
        }

        /// <summary>
        ///     Checks out current item from the underlying repository
        /// </summary>
        /// <param name="setLock">
        ///     true - means setting lock on the
        ///     underlying repository for the current item
        ///     false - means updating the local version of
        ///     the current folder
        /// </param>
        /// <param name="recursive">
        ///     true - means recursive checking out of all items beyond current
        ///     folder false - means a usual checkout from the underlying
        ///     repository
        /// </param>
        /// <param name="comment">Checkout action comment</param>
        /// <param name="overwrite">
        ///     Shows if existing item should be overwritten
        ///     when checking out
        /// </param>
        /// <param name="timeout">
        ///     Shows how long method should wait for current lock to be completed
        /// </param>
        /// <returns>Item state after the checkout operation</returns>
        /// <remarks>
        ///     Get is called in case setLock is false. CheckOut(true, ...) is called
        ///     in case setLock is true.
        ///     Given that Get and CheckOut are mutually exclusive (and sometimes
        ///     even the same), we implement here only CheckOut(),
        ///     setLock parameter acts as whether the file is checked out with
        ///     lock or not
        /// </remarks>
        public virtual ISourceControlResponse CheckOut(
            bool setLock,
            bool recursive,
            string comment,
            bool overwrite,
            int timeout = 10)
        {
            // Syncing always works on the whole working copy. A subfolder sends the call to
            // Implementor.Root with timeout 0, and the root goes through the steps below whichever
            // folder started it.
            if (!SourceControlHelper.IsRoot(this))
            {
                return Implementor.Root.CheckOut(
                    setLock,
                    recursive,
                    comment,
                    overwrite,
                    0);
            }

            // An unresolved merge ends the checkout at once. Otherwise this same response object
            // collects every later warning and error and is returned on every path.
            ISourceControlResponse hasConflicts = CheckMergeStatus();
            if (hasConflicts.IsError)
            {
                return hasConflicts;
            }

            // MapMasterToOrigin runs before any branch test. If HEAD is not on the active branch,
            // a plain checkout of that branch is tried first.
            GitImplementor.MapMasterToOrigin();
            if (!GitImplementor.Client.GetRepository().GetBranch().Equals(GitImplementor.Activebranch))
            {
                // Checking out a name with no local ref raises RefNotFoundException. The catch
                // then creates a local branch that tracks OriginActivebranch and checks it out.
                try
                {
                    // Check if active branch exist locally
                    GitImplementor.Client.Checkout().SetName(GitImplementor.Activebranch).Call();
                }
                catch (RefNotFoundException)
                {
                    // Create local branch from origin and checkout
                    GitImplementor.Client.BranchCreate()
                        .SetName(GitImplementor.Activebranch)
                        .SetUpstreamMode(CreateBranchCommand.SetupUpstreamMode.TRACK)
                        .SetStartPoint(GitImplementor.OriginActivebranch)
                        .Call();
                    // Creating the branch does not move HEAD, so it still has to be checked out
                    // here.
                    GitImplementor.Client.Checkout().SetName(GitImplementor.Activebranch).Call();
                }
            }

            // If repositories are not synchronized
            if (CountCommitsBetweenRefs(GitImplementor.OriginActivebranch, GitImplementor.Activebranch) != 0)
            {
                // A log range counts commits that the second ref can reach and the first cannot,
                // so a non-zero count here means local commits that origin lacks. For example, two
                // unpushed commits give 2. The method then returns a sync warning without pulling.
                hasConflicts.AddWarning(Resources.SYNCHRHONIZE_REPOSITORIES);
                return hasConflicts;
            }

            // This is the reverse direction. If origin has no commits missing locally, there is
            // nothing to pull, and the response is returned unchanged. Each count fetches from the
            // remote before it measures.
            if (CountCommitsBetweenRefs(GitImplementor.Activebranch, GitImplementor.OriginActivebranch) == 0)
            {
                return hasConflicts;
            }

            try
            {
                // The pull runs only when origin is strictly ahead and the local branch has
                // nothing unpushed. InvalidConfigurationException is reported as a checkout
                // against an empty remote, with LocalPath as the message argument.
                GitImplementor.Client.Pull().Call();
            }
            catch (InvalidConfigurationException ex)
            {
                Logger.Exception(ex);
                hasConflicts.AddError(Resources.CHCKOUT_WITH_EMPTY_REMOTE_REPOSITORY_FAILED, LocalPath);
                return hasConflicts;
            }

            try
            {
                // The smart refresh reloads items, versions and labels from the pulled state. If
                // it fails, the error is logged and reported, but the pulled commits stay in the
                // working copy.
                Refresh(true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                hasConflicts.AddError(
                    Resources.REFRESH_AFTER_CHECKOUT_FAILED,
                    ExceptionHelper.GetExceptionInfo(ex));
                return hasConflicts;
            }

            return hasConflicts;
        }

        /// <summary>
        ///     Undoes previously applied checkout operation from
        ///     from the underlying repository
        /// </summary>
        /// <param name="action">
        ///     Undo action to be used
        ///     (with changes of file or not)
        /// </param>
        /// <param name="recursive"></param>
        /// <returns>Item state after the checkin operation</returns>
        public ISourceControlResponse UndoCheckOut(
            SourceControlUndoCheckoutAction action,
            bool recursive)
        {
            // The repository state is read once, before any reset, and every branch below decides
            // from this single snapshot.
            var repositoryState = GitImplementor.Client.GetRepository().GetRepositoryState();
            var response = new SourceControlResponse();

            // This is true for a merge in progress and for each rebase state. MERGING_RESOLVED is
            // left out on purpose here and is rejected further down.
            var mergingChanges = repositoryState == RepositoryState.MERGING
                || repositoryState == RepositoryState.REBASING
                || repositoryState == RepositoryState.REBASING_MERGE
                || repositoryState == RepositoryState.REBASING_REBASING
                || repositoryState == RepositoryState.REBASING_INTERACTIVE;

            if (mergingChanges)
            {
                // When the helper branch named by ROLL_BACK_BRANCH_NAME exists, three steps run. A
                // hard reset restores the branch and working tree to that branch's commit. The
                // helper branch is force-deleted. A mixed reset to HEAD~1 then moves the branch
                // back one more commit and keeps that commit's changes as unstaged edits.
                var rollBackBranch = GitImplementor.Client
                    .BranchList()
                    .Call()
                    .FirstOrDefault(b => b.GetName().Equals("refs/heads/" + Utils.Constants.ROLL_BACK_BRANCH_NAME));

                if (rollBackBranch != null)
                {
                    GitImplementor.Client
                        .Reset()
                        .SetRef(Utils.Constants.ROLL_BACK_BRANCH_NAME)
                        .SetMode(ResetCommand.ResetType.HARD)
                        .Call();

                    // Force deletion removes the helper branch without the merged-state check that
                    // a normal branch delete applies.
                    GitImplementor.Client
                        .BranchDelete()
                        .SetBranchNames(Utils.Constants.ROLL_BACK_BRANCH_NAME)
                        .SetForce(true)
                        .Call();

                    // The ref string is built as "HEAD~1", which is the first parent of the commit
                    // that the hard reset just restored.
                    GitImplementor.Client.Reset()
                        .SetRef(string.Format("{0}~{1}", NGit.Constants.HEAD, 1))
                        .SetMode(ResetCommand.ResetType.MIXED)
                        .Call();

                    return response;
                }
            }

            // This is reached during a merge or rebase only when no helper branch exists. The
            // lookup runs again, and a hard reset to "HEAD~0" (HEAD itself) drops staged and
            // working-tree changes, which ends the undo.
            if (mergingChanges)
            {
                var rollBackBranch = GitImplementor.Client
                    .BranchList()
                    .Call()
                    .FirstOrDefault(b => b.GetName().Equals("refs/heads/" + Utils.Constants.ROLL_BACK_BRANCH_NAME));

                if (rollBackBranch == null)
                {
                    GitImplementor.Client.Reset()
                        .SetRef(string.Format("{0}~{1}", NGit.Constants.HEAD, 0))
                        .SetMode(ResetCommand.ResetType.HARD)
                        .Call();

                    return response;
                }
            }

            // Once conflicts are marked resolved, an undo is refused with an error rather than
            // throwing the resolution away.
            if (repositoryState == RepositoryState.MERGING_RESOLVED)
            {
                response.AddError(Resources.UNDO_ERROR_AFTER_RESOLVING);
                return response;
            }

            // Revert and Delete both go through Revert, which removes untracked files and checks
            // out tracked paths. Leave changes nothing and only reports success. Any other value
            // is an error.
            switch (action)
            {
                case SourceControlUndoCheckoutAction.Revert:
                    response = (SourceControlResponse)Revert(recursive);
                    break;
                case SourceControlUndoCheckoutAction.Leave:
                    response.AddSuccess(Resources.OPERATION_COMPLETED);
                    break;
                case SourceControlUndoCheckoutAction.Delete:
                    response = (SourceControlResponse)Revert(recursive);
                    break;
                default:
                    response.AddError(Resources.UNDO_CHECKOUT_INVALID_ACTION_TYPE);
                    return response;
            }

            return response;
        }

        /// <summary>
        ///     Gets current item from the
        ///     underlying repository
        /// </summary>
        /// <param name="recursive">
        ///     true - means recursive getting of all items beyond current
        ///     folder false - means a usual getting from the underlying
        ///     repository
        /// </param>
        /// <param name="overwrite">
        ///     Shows if existing item should be overwritten
        ///     when getting
        /// </param>
        /// <returns>Response with recursive and overwrite parameters</returns>
        public ISourceControlResponse Get(bool recursive, bool overwrite)
        {
            // Get is a checkout without a lock. On failure GET_FAILED is added after whatever
            // errors CheckOut has already recorded.
            ISourceControlResponse response = CheckOut(false, recursive, "", overwrite);
            if (response.IsError)
            {
                response.AddError(Resources.GET_FAILED);
            }

            return response;
        }

        /// <summary>
        ///     Gets current item from the underlying repository by
        ///     label name
        /// </summary>
        /// <param name="labelName">
        ///     Label name to be used for getting of current
        ///     item by
        /// </param>
        /// <param name="localPath">Defines if local path</param>
        /// <param name="recursive">
        ///     true - means recursive getting of all items beyond current
        ///     folder false - means a usual getting from the underlying
        ///     repository
        /// </param>
        /// <param name="overwrite">
        ///     Shows if existing item should be overwritten
        ///     when getting
        /// </param>
        /// <returns>Item state after the get by label operation</returns>
        /// <remarks>
        ///     Pass an empty string for "labelName" parameter to
        ///     indicate the latest version
        /// </remarks>
        public ISourceControlResponse GetByLabel(
            string labelName,
            string localPath,
            bool recursive,
            bool overwrite)
        {
            // The merge check runs before the label is resolved, so an unresolved merge blocks
            // even a request for the latest version.
            ISourceControlResponse response = CheckMergeStatus();
            if (response.IsError)
            {
                return response;
            }

            // A null or empty label means the latest version, and the latest-version path does its
            // own checkout and pull.
            if (string.IsNullOrEmpty(labelName))
            {
                return GetLatestVersion(localPath, recursive, overwrite);
            }

            // The label name must match exactly, including case. An unknown name returns an error
            // that carries that name.
            ISourceControlLabel label = Labels.FirstOrDefault(l => l.Name.Equals(labelName));
            if (label == null)
            {
                response.AddError(Resources.GET_BY_LABEL_LABEL_DOESNT_EXIST, labelName);
                return response;
            }

            // Only Git labels carry a commit. A label of any other type gives a generic failure
            // instead of a version lookup.
            GitControlLabel gitLabel = label as GitControlLabel;
            if (gitLabel == null)
            {
                response.AddError(Resources.GET_BY_LABEL_FAILED);
                return response;
            }

            // The label's commit hash is passed to the string overload of GetByVersion. If that
            // fails, GET_BY_LABEL_FAILED is added to its errors.
            response = GetByVersion(gitLabel.Commit.Name, localPath, recursive, overwrite);
            if (response.IsError)
            {
                response.AddError(Resources.GET_BY_LABEL_FAILED);
            }

            return response;
        }

        /// <summary>
        ///     Gets current item from the underlying repository by
        ///     version number
        /// </summary>
        /// <param name="version">
        ///     Version number to be used for getting of current
        ///     item by
        /// </param>
        /// <param name="localPath">Defines if local path</param>
        /// <param name="recursive">
        ///     true - means recursive getting of all items beyond current
        ///     folder false - means a usual getting from the underlying
        ///     repository
        /// </param>
        /// <param name="overwrite">
        ///     Shows if existing item should be overwritten
        ///     when getting
        /// </param>
        /// <returns>Item state after the get by version operation</returns>
        public ISourceControlResponse GetByVersion(
            ISourceControlVersion version,
            string localPath,
            bool recursive,
            bool overwrite)
        {
            ISourceControlResponse hasConflict = CheckMergeStatus();
            if (hasConflict.IsError)
            {
                return hasConflict;
            }

            // A null version or any type other than GitControlVersion fails with
            // GET_BY_VERSION_FAILED. A Git version is passed on by the hex name of its commit.
            GitControlVersion gitVersion = version as GitControlVersion;
            if (gitVersion != null)
            {
                return GetByVersion(gitVersion.Commit.Name, localPath, recursive, overwrite);
            }

            hasConflict.AddError(Resources.GET_BY_VERSION_FAILED);
            return hasConflict;
        }

        /// <summary>
        ///     Gets the latest version of the current item from the
        ///     underlying repository
        /// </summary>
        /// <param name="localPath">Local path</param>
        /// <param name="recursive">
        ///     true - means recursive getting of all items beyond current
        ///     folder false - means a usual getting from the underlying
        ///     repository
        /// </param>
        /// <param name="overwrite">
        ///     Shows if existing item should be overwritten
        ///     when getting
        /// </param>
        /// <returns>
        ///     Item state after the get latest version
        ///     operation
        /// </returns>
        public ISourceControlResponse GetLatestVersion(
            string localPath,
            bool recursive,
            bool overwrite)
        {
            ISourceControlResponse hasConflict = CheckMergeStatus();
            if (hasConflict.IsError)
            {
                return hasConflict;
            }

            // What others pushed is fetched and merged first, through the checkout's pull.
            hasConflict = CheckOut(false, recursive, string.Empty, overwrite);
            if (hasConflict.IsError)
            {
                return hasConflict;
            }

            // The branch tip is read after the checkout, so after a pull it names the fetched
            // state. When the checkout only warned that local commits are unpushed, this is the
            // local tip. Its hex name goes to the string overload of GetByVersion.
            hasConflict = GetByVersion(
                GitImplementor.Client.GetRepository()
                    .GetRef(GitImplementor.Activebranch)
                    .GetObjectId().Name,
                localPath,
                recursive,
                overwrite);

            if (hasConflict.IsError)
            {
                hasConflict.AddError(Resources.GET_LATEST_VERSION_FAILED);
            }

            return hasConflict;
        }

        /// <summary>
        ///     Gets the list of all changes for current version in the format
        ///     [File name, Change type]
        /// </summary>
        /// <param name="version">Version number</param>
        /// <param name="tempPath">
        ///     Path to the temp folder, that contain current
        ///     repository in state for expected version
        /// </param>
        /// <returns>List of changes</returns>
        public Dictionary<string, CommitChangeType> GetListOfChangesForVersion(
            long version,
            string tempPath)
        {
            // The version is looked up by its number in the already loaded Versions list. The
            // tempPath argument is not read in this method.
            ISourceControlVersion currentVersion = Versions
                .FirstOrDefault(versionTemp => versionTemp.VersionNumber == version);

            Dictionary<string, CommitChangeType> list =
                new Dictionary<string, CommitChangeType>();

            GitControlVersion gitControlVersion = currentVersion
                as GitControlVersion;
            // This folder's path is converted against the root's path. For the root itself the
            // result is empty, and the log below then covers the whole repository.
            string folderRootPath = LocalPath
                .ToGitFriendlyPathString(GitImplementor.Root.LocalPath);

            string parentName = string.Empty;
            if (Parent != null)
            {
                // A parent named "$" counts as no parent, so children of that top item keep their
                // full paths, apart from the folder-root stripping below.
                parentName = Parent.Name == "$" ? string.Empty : Parent.Name;
            }

            try
            {
                // The log is taken in the order the library returns it. It is only scanned to find
                // the one commit whose hash matches the requested version.
                IEnumerable<RevCommit> revisions =
                    string.IsNullOrEmpty(folderRootPath)
                        ? GitImplementor.Client.Log().Call().ToList()
                        : GitImplementor.Client.Log().AddPath(folderRootPath).Call().ToList();

                foreach (RevCommit commit in revisions)
                {
                    // Only the matching commit is diffed. The break at the end of this block stops
                    // the scan once that commit's entries are collected.
                    if (commit.Name == gitControlVersion.Commit.Name)
                    {
                        TreeWalk treewalk =
                            new TreeWalk(GitImplementor.Client.GetRepository());

                        // A commit with parents is compared against its first parent only. The
                        // first commit is compared against an empty tree, so every file in it is
                        // listed as an ADD.
                        if (commit.ParentCount > 0)
                        {
                            RevTree rev = commit.Parents[0].Tree;
                            treewalk.AddTree(rev);
                        }
                        else
                        {
                            EmptyTreeIterator firstCommitTreeWalk = new EmptyTreeIterator();
                            treewalk.AddTree(firstCommitTreeWalk);
                        }

                        treewalk.AddTree(commit.Tree);
                        // With recursive walking on, entries are individual files in subfolders
                        // rather than whole subtrees.
                        treewalk.Recursive = true;

                        foreach (DiffEntry entry in DiffEntry.Scan(treewalk))
                        {
                            // Entries whose old and new blob ids are the same are skipped, so only
                            // content changes are reported.
                            if (entry.GetOldId().Name != entry.GetNewId().Name)
                            {
                                // Change types that are not handled below, such as COPY, keep
                                // these defaults: Add with an empty name.
                                CommitChangeType type = CommitChangeType.Add;
                                string itemName = string.Empty;

                                switch (entry.GetChangeType())
                                {
                                    case DiffEntry.ChangeType.ADD:
                                        type = CommitChangeType.Add;
                                        // ADD, MODIFY and RENAME report the path after the change.
                                        // DELETE reports the path before it, because the new side
                                        // of a delete has no real path.
                                        itemName = entry.GetNewPath();
                                        break;

                                    case DiffEntry.ChangeType.MODIFY:
                                        type = CommitChangeType.Modify;
                                        itemName = entry.GetNewPath();
                                        break;

                                    case DiffEntry.ChangeType.DELETE:
                                        type = CommitChangeType.Delete;
                                        itemName = entry.GetOldPath();
                                        break;

                                    case DiffEntry.ChangeType.RENAME:
                                        type = CommitChangeType.Rename;
                                        itemName = entry.GetNewPath();
                                        break;
                                }

                                // When the log was limited to this folder, only paths under it are
                                // kept. For the root every entry passes.
                                if (string.IsNullOrEmpty(folderRootPath)
                                    || itemName.StartsWith(folderRootPath))
                                {
                                    // The parent's name plus one separator is cut from the front.
                                    // For example, with parent "Db", the path "Db/Tables/x.sql"
                                    // becomes "Tables/x.sql".
                                    if (!string.IsNullOrEmpty(parentName))
                                    {
                                        itemName = itemName.Remove(
                                            0,
                                            parentName.Length + 1);
                                    }
                                    else if (!string.IsNullOrEmpty(folderRootPath)
                                             && !PathHelper.IsReservedFolderName(folderRootPath))
                                    {
                                        // With no parent name, this folder's own root path plus
                                        // its separator is cut instead, unless PathHelper treats
                                        // that path as a reserved folder name.
                                        itemName = itemName.Remove(0,
                                            folderRootPath.Length + 1);
                                    }

                                    itemName = PathHelper.Normalize(itemName);

                                    // Static-data entries are cut down to start at "StaticData".
                                    // For example, "Tables/StaticData/dbo.X.sql" becomes
                                    // "StaticData/dbo.X.sql".
                                    if (itemName.Contains("StaticData"))
                                    {
                                        int pos = itemName.IndexOf("StaticData", StringComparison.Ordinal);
                                        itemName = itemName.Remove(0, pos);
                                    }

                                    // Keys are the final normalized names, so two entries that end
                                    // up with the same name cannot both be added to the
                                    // dictionary.
                                    list.Add(itemName, type);
                                }
                            }
                        }

                        break;
                    }
                }
            }
            catch (NoHeadException ex)
            {
                // NoHeadException means the repository has no commits yet. Whatever has been
                // collected so far, usually nothing, is returned instead of an error.
                Logger.Exception(ex);
                return list;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                // Any other failure is logged and raised again as OperationException with the
                // LOADVERSIONS_ERROR text and the original message.
                throw new
                    OperationException(
                        Resources.LOADVERSIONS_ERROR,
                        ex.Message);
            }

            return list;
        }

        /// <summary>
        ///     Gets the versions list for deleted file
        /// </summary>
        /// <param name="versionNumber">Deletion version</param>
        /// <param name="tempPath">
        ///     Path to the temp location that contains
        ///     current repository in state for the expected version
        /// </param>
        /// <param name="name">Deleted file name</param>
        /// <returns>List with versions in which deleted file is present</returns>
        public IEnumerable<Tuple<long, DateTime, string>> GetListOfVersionForDeletedFile(
            long versionNumber,
            string tempPath,
            string name)
        {
            // Each entry is a version number, the commit date and the committer's name, for
            // commits that touched a path ending with the given name. tempPath is not read here.
            List<Tuple<long, DateTime, string>> listOfVersions = new List<Tuple<long, DateTime, string>>();

            string rootFolderName = LocalPath
                .ToGitFriendlyPathString(GitImplementor.Root.LocalPath);

            try
            {
                // The log is limited to this folder unless this is the root, exactly as in
                // LoadVersions.
                IEnumerable<RevCommit> revisions =
                    string.IsNullOrEmpty(rootFolderName)
                        ? GitImplementor.Client.Log().Call().ToList()
                        : GitImplementor.Client.Log().AddPath(rootFolderName).Call().ToList();

                foreach (RevCommit commit in revisions)
                {
                    TreeWalk treewalk =
                        new TreeWalk(GitImplementor.Client.GetRepository());

                    // Only commits with a parent are diffed, so the first commit never adds an
                    // entry.
                    if (commit.ParentCount > 0)
                    {
                        treewalk.AddTree(commit.Parents[0].Tree);
                        treewalk.AddTree(commit.Tree);
                        treewalk.Recursive = true;

                        foreach (DiffEntry entry in DiffEntry.Scan(treewalk))
                        {
                            var itemName = entry.GetNewPath();
                            var oldName = entry.GetOldPath();

                            // This is a suffix match on either side of the change. For a DELETE
                            // the new path is the library's null path, so only the old path can
                            // match.
                            if (itemName.EndsWith(name) || oldName.EndsWith(name))
                            {
                                // The committer, not the author, supplies the user name.
                                string userName = commit.GetCommitterIdent().GetName();

                                DateTime commitTime = default(DateTime);
                                long ver = 0;
                                // The number and date come from the loaded Versions list. If no
                                // version holds this commit, the entry keeps number 0 and the
                                // default DateTime.
                                foreach (GitControlVersion commitVersion in Versions.Cast<GitControlVersion>())
                                {
                                    if (commitVersion.Commit.Name == commit.Name)
                                    {
                                        ver = commitVersion.VersionNumber;
                                        commitTime = commitVersion.Date;
                                        break;
                                    }
                                }

                                // One tuple is added per matching diff entry, so a commit that
                                // touched several matching paths appears several times.
                                listOfVersions.Add(new Tuple<long, DateTime, string>(ver, commitTime, userName));
                            }
                        }
                    }
                }
            }
            catch (NoHeadException ex)
            {
                Logger.Exception(ex);
                return listOfVersions;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                throw new
                    OperationException(
                        Resources.LOADVERSIONS_ERROR,
                        ex.Message);
            }

            return listOfVersions;
        }

        /// <summary>
        ///     Downloads and extracts needed file for specific version from repository to the temp location
        ///     via renaming temp file into needed one
        /// </summary>
        /// <param name="versionNumber">Number of version for file, that will be downloaded</param>
        /// <param name="itemName">Name of file, that will be downloaded</param>
        /// <param name="temporaryFolderPath">Download destination in temp folder</param>
        public void GetSelectedItemForRevision(long versionNumber, string itemName, string temporaryFolderPath)
        {
            // The version is found by number, and its commit hash is then searched for in the
            // full, unfiltered log of the current branch.
            GitControlVersion currentVersion = Versions.FirstOrDefault(
                versionTemp => versionTemp.VersionNumber == versionNumber)
                as GitControlVersion;

            var revisions = GitImplementor.Client.Log().Call().ToList();
            string requestedItemName = itemName;

            string parentName = string.Empty;
            if (Parent != null)
            {
                // Unlike GetListOfChangesForVersion, the full parent name is used here with no
                // special case for "$".
                parentName = Parent.Name;
            }

            // If no diff entry of the matching commit fits the requested name, the method returns
            // without copying anything and without reporting.
            foreach (RevCommit commit in revisions)
            {
                if (commit.Name == currentVersion.Commit.Name)
                {
                    TreeWalk treewalk = new TreeWalk(GitImplementor.Client.GetRepository());

                    // A first commit has no parent and is not diffed, so files added only by the
                    // very first commit are never found here.
                    if (commit.ParentCount > 0)
                    {
                        treewalk.AddTree(commit.Parents[0].Tree);
                        treewalk.AddTree(commit.Tree);
                        treewalk.Recursive = true;

                        var diffEntries = DiffEntry.Scan(treewalk);

                        foreach (DiffEntry entry in diffEntries)
                        {
                            bool isStaticData = false;
                            string fullItemName = string.Empty;
                            bool isFolderItem = false;
                            // The requested name is reset for each entry, because the static-data
                            // branch below puts a "Tables\\" prefix in front of it.
                            itemName = requestedItemName;

                            switch (entry.GetChangeType())
                            {
                                case DiffEntry.ChangeType.ADD:
                                case DiffEntry.ChangeType.MODIFY:
                                    // RENAME and COPY entries leave fullItemName empty, so they
                                    // can never match the requested name.
                                    fullItemName = entry.GetNewPath();
                                    break;

                                case DiffEntry.ChangeType.DELETE:
                                    fullItemName = entry.GetOldPath();
                                    // This flag is declared for each entry, so only a DELETE
                                    // entry is treated as deleted.
                                    isFolderItem = true;
                                    break;
                            }

                            string simpleFullName = fullItemName;

                            // Static-data files are compared from "Tables" onward. The "Tables\"
                            // prefix is added to the requested name for each matching entry.
                            if (fullItemName.Contains(@"Tables/StaticData"))
                            {
                                isStaticData = true;
                                // For example, "Db/Tables/StaticData/dbo.X.sql" becomes
                                // "Tables/StaticData/dbo.X.sql" before it is compared.
                                simpleFullName = fullItemName
                                    .Substring(fullItemName.IndexOf("Tables", StringComparison.Ordinal));

                                itemName = "Tables\\" + itemName;
                            }

                            // Three forms count as a match: the bare requested name, this folder's
                            // Name plus "\\" plus the name, and the parent name plus "\\" plus the
                            // name, each compared with the normalized repository path.
                            if (string.Equals(itemName, PathHelper.Normalize(simpleFullName))
                                || string.Equals(Name + "\\" + itemName, PathHelper.Normalize(simpleFullName))
                                || string.Equals(parentName + "\\" + itemName, PathHelper.Normalize(simpleFullName)))
                            {
                                string tempRepository = string.Empty;

                                if (isFolderItem)
                                {
                                    // For a deleted file the file's own history is needed, so its
                                    // path is built under this folder and converted against the
                                    // root.
                                    string filePath =
                                        (LocalPath + "\\" + itemName)
                                        .ToGitFriendlyPathString(GitImplementor.Root.LocalPath);

                                    var revisionsForFile = GitImplementor.Client.Log().AddPath(filePath).Call().ToList();

                                    bool fileFound = false;

                                    // The log lists newer commits first, so the commit right after
                                    // the deleting one is the previous change to the file, when it
                                    // still existed. That snapshot is loaded into temp storage. If
                                    // no such commit follows, tempRepository stays empty.
                                    foreach (RevCommit fileCommit in revisionsForFile)
                                    {
                                        if (fileFound)
                                        {
                                            tempRepository =
                                                GitImplementor.TempStorageManager.UpdateTempStorage(
                                                    GitImplementor.LocalPath,
                                                    GitImplementor.RemoteUrl,
                                                    fileCommit.Name,
                                                    GitImplementor.Activebranch);
                                            break;
                                        }

                                        if (fileCommit.Name == currentVersion.Commit.Name)
                                        {
                                            fileFound = true;
                                        }
                                    }
                                }
                                else
                                {
                                    // For an added or modified file, the matching commit's own
                                    // snapshot already holds the wanted content, so it is loaded
                                    // into temp storage.
                                    tempRepository =
                                        GitImplementor.TempStorageManager.UpdateTempStorage(
                                            GitImplementor.LocalPath,
                                            GitImplementor.RemoteUrl,
                                            commit.Name,
                                            GitImplementor.Activebranch);
                                }

                                // CopyFile returns true only when an ordinary file was copied,
                                // which ends the search. A static-data file returns false, so its
                                // companion zip is looked for next.
                                if (CopyFile(
                                    itemName,
                                    temporaryFolderPath,
                                    tempRepository,
                                    fullItemName,
                                    parentName,
                                    isStaticData))
                                {
                                    return;
                                }

                                // Copy static data's metadata file
                                if (isStaticData)
                                {
                                    // The zip is read from the same side of the diff as the data
                                    // file: the new path normally, the old path when the data file
                                    // was deleted.
                                    bool needNewFile = entry.GetChangeType() != DiffEntry.ChangeType.DELETE;
                                    string zipEntryName = string.Empty;

                                    foreach (DiffEntry diffEntry in diffEntries)
                                    {
                                        zipEntryName = needNewFile ? diffEntry.GetNewPath() : diffEntry.GetOldPath();

                                        if (!zipEntryName.EndsWith(".zip"))
                                        {
                                            continue;
                                        }

                                        // Everything before the zip's last dot must match the data
                                        // file path up to the same length. For example,
                                        // "Db/Tables/StaticData/dbo.X.zip" matches
                                        // "Db/Tables/StaticData/dbo.X.sql".
                                        int pos = zipEntryName.LastIndexOf(".", StringComparison.Ordinal);
                                        if (pos <= fullItemName.Length
                                            && zipEntryName.Substring(0, pos) == fullItemName.Substring(0, pos))
                                        {
                                            break;
                                        }
                                    }

                                    if (!string.IsNullOrEmpty(zipEntryName))
                                    {
                                        // The metadata file is saved under the requested name with
                                        // ".sql" replaced by ".zip", and the method ends whether
                                        // or not that copy finds a source.
                                        string metaFileToCopy = itemName.Replace(".sql", ".zip");
                                        CopyFile(metaFileToCopy, temporaryFolderPath, tempRepository, zipEntryName, parentName, false);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Copies needed file from the Temp Location to Temp Folder into needed download place
        /// </summary>
        /// <param name="itemName">Document for Downloading</param>
        /// <param name="temporaryFolderPath">Destination in Temp Persistence</param>
        /// <param name="tempRepository">Source in Temp Location</param>
        /// <param name="repoPath">Relative path to document in Temp Location Repository</param>
        /// <param name="parentName">Parent of File</param>
        /// <param name="isStatic">Item is file or static file meta</param>
        /// <returns>Bool if file succesfully coppied</returns>
        private bool CopyFile(
            string itemName,
            string temporaryFolderPath,
            string tempRepository,
            string repoPath,
            string parentName,
            bool isStatic)
        {
            // The source is the temp repository root plus the normalized repository path. The
            // destination starts as the temp folder plus that same path.
            string documentTempLocationPath = tempRepository + @"\" +
                                              PathHelper.Normalize(repoPath);
            string documentTempPersistentPath = temporaryFolderPath + @"\" +
                                                PathHelper.Normalize(repoPath);

            if (string.Equals(Name + @"\" + itemName, PathHelper.Normalize(repoPath)))
            {
                // When the path matched in the "Name\\item" form, this folder's name is removed
                // from the destination, so the file lands directly in the temp folder.
                documentTempPersistentPath = documentTempPersistentPath.Replace(Name + @"\", string.Empty);
            }

            if (string.Equals(parentName + @"\" + itemName, PathHelper.Normalize(repoPath)))
            {
                // When the path matched in the "parent\\item" form, the parent's name is removed
                // from the destination in the same way.
                documentTempPersistentPath =
                    documentTempPersistentPath.Replace(Parent.Name + @"\", string.Empty);
            }

            if (File.Exists(documentTempLocationPath))
            {
                PathHelper.CreateFolderForPath(documentTempPersistentPath);
                // Missing destination folders are created first, and an existing file at the
                // destination is overwritten.
                File.Copy(documentTempLocationPath, documentTempPersistentPath, true);
                // A copied static-data file still returns false, so the caller goes on to copy its
                // metadata zip.
                return !isStatic;
            }

            // When the source file is missing from the temp snapshot, nothing is copied and false
            // is returned.
            return false;
        }

        /// <summary>
        ///     Add new subfolder under current folder from the underlying
        ///     repository
        /// </summary>
        /// <param name="localPath">Path to the new subfolder</param>
        /// <param name="comment">Comment</param>
        /// <returns>Response with result and information</returns>
        public ISourceControlResponse AddFolder(string localPath, string comment)
        {
            // Folder additions all go through AddFolderToRepository, which commits only when at
            // least one file was staged.
            return AddFolderToRepository(localPath, comment);
        }

        /// <summary>
        ///     Add new subfile under current folder from the underlying
        ///     repository
        /// </summary>
        /// <param name="localPath">Path to the file</param>
        /// <param name="comment">Comment</param>
        /// <returns>Response with result and information</returns>
        public ISourceControlResponse AddFile(string localPath, string comment)
        {
            ISourceControlFile addedFile;
            // The created file object is thrown away here, and only the response is returned.
            return AddFileToRepository(localPath, comment, out addedFile);
        }

        /// <summary>
        ///     Add new subfile under current folder from the underlying
        ///     repository
        /// </summary>
        /// <param name="localPath">Path to the file</param>
        /// <param name="comment">Comment</param>
        /// <param name="addedFile">Added file</param>
        /// <returns>Response with result and information</returns>
        public ISourceControlResponse AddFile(string localPath, string comment, out ISourceControlFile addedFile)
        {
            // The out value is the GitControlFile created for the added file, or null when nothing
            // was added.
            return AddFileToRepository(localPath, comment, out addedFile);
        }

        /// <summary>
        ///     Add new files under current folder from the underlying
        ///     repository
        /// </summary>
        /// <param name="filesPaths">Paths to the files for adding</param>
        /// <param name="comment">Comment</param>
        /// <returns>Response with result and information</returns>
        public ISourceControlResponse AddFiles(IEnumerable<string> filesPaths, string comment)
        {
            ISourceControlResponse hasConflict = CheckMergeStatus();
            if (hasConflict.IsError)
            {
                return hasConflict;
            }

            // Unlike AddFolder, this method does not try to switch branches. Being on any other
            // branch is simply reported as an error.
            if (!GitImplementor.Client.GetRepository().GetBranch().Equals(GitImplementor.Activebranch))
            {
                hasConflict.AddError(Resources.DETACHED_HEAD_ERROR);
                return hasConflict;
            }

            try
            {
                ISourceControlFile addedFile;
                // Files are copied and staged one by one. Files that cannot be copied are recorded
                // as errors and skipped, and SafeCommit runs only if at least one file was staged.
                if (CreateFilesCommit(filesPaths, hasConflict, out addedFile).Any())
                {
                    SafeCommit(comment, hasConflict);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from copying or staging, including the rethrown ArgumentException
                // that carries the offending path, end up in this formatted error.
                hasConflict.AddError(
                    "Could not add file. Details: \"File path '{0}' is invalid.\".",
                    ex.Message,
                    ExceptionHelper.GetExceptionInfo(ex));
                return hasConflict;
            }

            try
            {
                // The whole tree is refreshed from the root after a successful add, because the
                // new files were added to Items by hand.
                GitImplementor.Root.Refresh(true);
            }
            catch (Exception ex)
            {
                hasConflict.AddError(
                    Resources.REFRESH_AFTER_ADDFILES_FAILED,
                    ExceptionHelper.GetExceptionInfo(ex));
                return hasConflict;
            }

            return hasConflict;
        }

        /// <summary>
        ///     Deletes files and files under current folder from the underlying
        ///     repository Folder
        /// </summary>
        /// <param name="comment">Comment</param>
        /// <returns>Response with result and information</returns>
        public ISourceControlResponse Delete(string comment)
        {
            ISourceControlResponse hasConflict = CheckMergeStatus();
            if (hasConflict.IsError)
            {
                return hasConflict;
            }

            // The root folder can never be deleted. The request is refused before anything on disk
            // is touched.
            if (SourceControlHelper.IsRoot(this))
            {
                hasConflict.AddError(Resources.DELETE_ROOT_ERROR);
                return hasConflict;
            }

            if (!GitImplementor.Client.GetRepository().GetBranch().Equals(GitImplementor.Activebranch))
            {
                hasConflict.AddError(Resources.DETACHED_HEAD_ERROR);
                return hasConflict;
            }

            // A sibling folder with a GUID name is used as a place to move the folder to, so it
            // cannot collide with an existing folder.
            string tempFolderName = Path.GetFullPath(LocalPath + "/../" + Guid.NewGuid());
            // The file list is taken before the move, because these paths no longer exist
            // afterwards and are needed later to stage the removals.
            List<string> deletedFiles = Directory.GetFiles(LocalPath, "*.*", SearchOption.AllDirectories).ToList();

            try
            {
                // Moving comes first. If the folder cannot be moved, for example because a file in
                // it is in use, the error is reported before anything is deleted.
                Directory.Move(LocalPath, tempFolderName);
            }
            catch (Exception ex)
            {
                hasConflict.AddError(
                    string.Format(
                        Resources.CANT_DELETE_FOLDER,
                        LocalPath,
                        ex.Message));
                return hasConflict;
            }

            try
            {
                // Only the moved copy is deleted. If this fails, the folder is already gone from
                // its old path but its files have not yet been removed from the index.
                Directory.Delete(tempFolderName, true);
            }
            catch (Exception ex)
            {
                hasConflict.AddError(
                    string.Format(
                        Resources.CANT_DELETE_FOLDER,
                        LocalPath,
                        ex.Message));
                return hasConflict;
            }

            try
            {
                // Each captured file is removed from the index with its own Rm call, based on its
                // old path.
                deletedFiles.ForEach(f => GitImplementor.Client.Rm().AddFilepattern(PathToPattern(f)).Call());
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                hasConflict.AddError(
                    string.Format(
                        Resources.CANT_DELETE_FOLDER_FROM_REPO,
                        LocalPath));
                return hasConflict;
            }

            SafeCommit(comment, hasConflict);
            // The folder is removed from its parent's child list after SafeCommit runs, whatever
            // the commit reported.
            Parent.Items.Remove(this);

            try
            {
                GitImplementor.Root.Refresh(true);
            }
            catch (Exception ex)
            {
                // A refresh failure after deletion is only a warning, because the delete has
                // already been carried out.
                hasConflict.AddWarning(Resources.REFRESH_AFTER_DELETE_FAILED, ExceptionHelper.GetExceptionInfo(ex));
                return hasConflict;
            }

            return hasConflict;
        }

        /// <summary>
        ///     Removes all files and folders under current
        ///     repository Folder
        /// </summary>
        /// <param name="comment">Comment</param>
        /// <returns>Response with result and information</returns>
        public ISourceControlResponse Clean(string comment)
        {
            ISourceControlResponse hasConflict = CheckMergeStatus();
            if (hasConflict.IsError)
            {
                return hasConflict;
            }

            // Cleaning the root is refused, like deleting it.
            if (SourceControlHelper.IsRoot(this))
            {
                hasConflict.AddError(Resources.CLEAN_ROOT_ERROR);
                return hasConflict;
            }

            if (!GitImplementor.Client.GetRepository().GetBranch().Equals(GitImplementor.Activebranch))
            {
                hasConflict.AddError(Resources.DETACHED_HEAD_ERROR);
                return hasConflict;
            }

            string tempFolderName = Path.GetFullPath(LocalPath + "/../" + Guid.NewGuid());
            List<string> deletedFiles = Directory.GetFiles(LocalPath, "*.*", SearchOption.AllDirectories).ToList();

            try
            {
                // The folder is moved out and straight back to check that nothing inside is
                // locked. If both moves succeed, nothing has changed on disk.
                Directory.Move(LocalPath, tempFolderName);
                Directory.Move(tempFolderName, LocalPath);
            }
            catch (Exception ex)
            {
                hasConflict.AddError(
                    string.Format(
                        Resources.CANT_CLEAN_FOLDER,
                        LocalPath,
                        ex.Message));
                return hasConflict;
            }

            try
            {
                // The folder is deleted and created again empty, so the folder itself survives
                // while its contents are gone.
                Directory.Delete(LocalPath, true);
                Directory.CreateDirectory(LocalPath);
            }
            catch (Exception ex)
            {
                hasConflict.AddError(
                    string.Format(
                        Resources.CANT_CLEAN_FOLDER,
                        LocalPath,
                        ex.Message));
                return hasConflict;
            }

            try
            {
                // Every file captured before the clean is removed from the index, one Rm call per
                // file.
                deletedFiles.ForEach(f => GitImplementor.Client.Rm().AddFilepattern(PathToPattern(f)).Call());
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                hasConflict.AddError(Resources.CANT_DELETE_CLEAN_FROM_REPO);
                return hasConflict;
            }

            SafeCommit(comment, hasConflict);
            // Items.Clear runs after SafeCommit, leaving this folder with no children until the
            // root refresh below reloads them.
            Items.Clear();

            try
            {
                GitImplementor.Root.Refresh(true);
            }
            catch (Exception ex)
            {
                hasConflict.AddError(
                    Resources.REFRESH_AFTER_ADDFILES_FAILED,
                    ExceptionHelper.GetExceptionInfo(ex));
                return hasConflict;
            }

            return hasConflict;
        }

        /// <summary>
        /// Clears the labels
        /// </summary>
        /// <returns>Response with result and information</returns>
        public ISourceControlResponse ClearLabels()
        {
            SourceControlResponse response = new SourceControlResponse();
            try
            {
                // All tag names are collected first, so one DeleteTag call can remove every tag
                // together.
                IList<Ref> tags = GitImplementor.Client.TagList().Call();
                string[] tagsToDelete = new string[tags.Count];
                for (int i = 0; i < tags.Count; i++)
                {
                    var tag = tags[i];
                    tagsToDelete[i] = tag.GetName();
                }

                GitImplementor.Client.DeleteTag().SetTags(tagsToDelete).Call();
                // Tag files are also deleted directly from the .git/refs/tags folder under
                // RemoteUrl, if that folder exists.
                string tagFolder = PathHelper.Combine(
                    GitImplementor.RemoteUrl,
                    ".git/refs/tags");

                if (Directory.Exists(tagFolder))
                {
                    var files = Directory.GetFiles(tagFolder);
                    if (files.Count() != 0)
                    {
                        foreach (string f in files)
                        {
                            File.Delete(f);
                        }
                    }
                }

                // The labels are reloaded with empty values once the tags are gone.
                RefreshLabels(string.Empty, DateTime.UtcNow, string.Empty);
            }
            catch (Exception ex)
            {
                // Any failure, whether from the library or from the file system, is returned as a
                // single error that holds the exception message.
                response.AddError(ex.Message);
                return response;
            }

            response.AddSuccess(Resources.LABELS_DELETED);
            return response;
        }

        /// <summary>
        ///     Renames folder in the underlying repository
        /// </summary>
        /// <param name="newName">New folder name</param>
        /// <param name="comment">Comment</param>
        /// <returns>Response with rename operation results</returns>
        public override ISourceControlResponse Rename(string newName, string comment)
        {
            ISourceControlResponse hasConflict = CheckMergeStatus();
            if (hasConflict.IsError)
            {
                return hasConflict;
            }

            if (!GitImplementor.Client.GetRepository().GetBranch().Equals(GitImplementor.Activebranch))
            {
                hasConflict.AddError(Resources.DETACHED_HEAD_ERROR);
                return hasConflict;
            }

            // The new path is a sibling of the current folder. For example, "C:\\wc\\Db\\Old"
            // renamed to "New" becomes "C:\\wc\\Db\\New". An existing folder at that path blocks
            // the rename.
            string newPath = Path.GetFullPath(LocalPath + "/../" + newName);
            if (Directory.Exists(newPath))
            {
                hasConflict.AddError(
                    string.Format(
                        Resources.CANT_RENAME_EXISTS,
                        "folder",
                        newName));
                return hasConflict;
            }

            // The old file paths are captured before the move and then removed from the index. The
            // new paths are listed after the move and then staged, so the rename is recorded as
            // removals plus additions.
            List<string> deletedFiles = Directory.GetFiles(LocalPath, "*.*", SearchOption.AllDirectories).ToList();
            List<string> addedFiles;

            try
            {
                Directory.Move(LocalPath, newPath);
            }
            catch (Exception ex)
            {
                hasConflict.AddError(
                    string.Format(
                        Resources.CANT_RENAME_FOLDER,
                        LocalPath,
                        ex.Message));
                return hasConflict;
            }

            addedFiles = Directory.GetFiles(newPath, "*.*", SearchOption.AllDirectories).ToList();
            try
            {
                deletedFiles.ForEach(f => GitImplementor.Client.Rm().AddFilepattern(PathToPattern(f)).Call());
                // All Rm calls run before any Add call. An exception in either loop stops the
                // remaining calls and returns an error. The folder stays moved on disk.
                addedFiles.ForEach(f => GitImplementor.Client.Add().AddFilepattern(PathToPattern(f)).Call());
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                hasConflict.AddError(
                    string.Format(
                        Resources.CANT_RENAME_IN_LOCAL_REPO,
                        "folder",
                        LocalPath));
                return hasConflict;
            }

            SafeCommit(comment, hasConflict);

            // The tree is changed only when the commit reported no error. A new folder object for
            // the new path replaces this one in the parent, while this instance keeps its old
            // name.
            if (!hasConflict.IsError)
            {
                Parent.Items.Remove(this);
                GitControlFolder folder = new GitControlFolder(
                    new RepositoryItemEntity(newPath, ItemType.Folder),
                    GitImplementor,
                    Parent);

                Parent.Items.Add(folder);
                try
                {
                    GitImplementor.Root.Refresh(true);
                }
                catch (Exception ex)
                {
                    hasConflict.AddError(
                        Resources.REFRESH_AFTER_RENAME_FAILED,
                        ExceptionHelper.GetExceptionInfo(ex));
                }
            }

            return hasConflict;
        }

        /// <summary>
        ///     Returns the item with the specified path. In case more than one items
        ///     with the specified path is found, in the current folder, returns the first
        ///     one. In case of items with the same path which don't belong to the same parent
        ///     folder, should be searched from the parent folder
        /// </summary>
        /// <param name="path">Path to search</param>
        /// <returns> Source control item</returns>
        public ISourceControlItem Find(string path)
        {
            // A null, empty or "/" path refers to this folder itself.
            if (string.IsNullOrEmpty(path) || path.Equals("/"))
            {
                return this;
            }

            // For more than one segment, the first segment is taken to be this folder's own name
            // and the second is searched for. For example, "Db/Tables/x.sql" searches for
            // "Tables", then calls Tables.Find("Tables/x.sql"), which finds "x.sql".
            string[] folders = path.Split(new[] {"/"}, StringSplitOptions.RemoveEmptyEntries);
            if (folders.Any())
            {
                string folderToSearch = string.Empty;
                if (folders.Count() == 1)
                {
                    folderToSearch = folders[0];
                }
                else if (folders.Count() > 1)
                {
                    folderToSearch = folders[1];
                }

                foreach (ISourceControlItem item in Items)
                {
                    // Child names are matched ignoring case, but the check that the last segment
                    // has been reached below is case-sensitive.
                    if (item.Name.Equals(folderToSearch, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (item is GitControlFolder)
                        {
                            // A folder is returned when its name is the last segment. Otherwise
                            // the search goes on inside it with the first segment dropped.
                            if (item.Name.Equals(folders[folders.Length - 1]))
                            {
                                return item;
                            }

                            return
                                ((GitControlFolder)item).Find(
                                    string.Join("/", folders.Skip(1).ToArray()));
                        }

                        if (item is GitControlFile)
                        {
                            // A file is returned as soon as its name matches, even if more
                            // segments follow it in the path.
                            return item;
                        }
                    }
                }
            }

            // No matching child, or no segments left after splitting, gives null.
            return null;
        }

        /// <summary>
        ///     Returns a string that represents the current object, with possibility
        ///     to mark param name in log. When the object is string then the
        ///     paramText should not be 0
        /// </summary>
        public override string ToString(int alignPosition, string paramName)
        {
            if (alignPosition == int.MaxValue)
            {
                // int.MaxValue is rejected because the nested lists below are printed at
                // alignPosition + 1.
                throw new ArgumentOutOfRangeException("alignPosition",Resources.TOSTRING_OUTOFRANGE_ERROR);
            }

            string tabString = StringHelper.GetMultiTabString(alignPosition);
            var tempSb = new System.Text.StringBuilder();

            tempSb.AppendFormat("{0}>>>>> Common item debug info\n", tabString);
            tempSb.AppendFormat("\t{0}Parameter name : '{1}'\n", tabString, paramName);
            tempSb.AppendFormat("\t{0}Name : '{1}'\n", tabString, Name);

            tempSb.AppendFormat("\t{0}>>>>> Repository debug info\n", tabString);
            tempSb.AppendFormat("\t\t{0}LocalPath : '{1}'\n", tabString, GetLocalPath());
            tempSb.AppendFormat("\t{0}<<<<< Repository debug info\n", tabString);
            // Versions and labels are loaded lazily, so either can still be null here. In that
            // case a "NOT loaded" line is written instead of a nested dump.
            if (m_versions == null)
            {
                tempSb.AppendFormat("\t{0}Version info is NOT loaded\n", tabString);
            }
            else
            {
                tempSb.Append(m_versions.ToString(alignPosition + 1, "SourceSafeControlItem.versions"));
            }

            if (m_labels == null)
            {
                tempSb.AppendFormat("\t{0}Label info is NOT loaded\n", tabString);
            }
            else
            {
                tempSb.Append(m_labels.ToString(alignPosition + 1, "SourceSafeControlItem.labels"));
            }

            tempSb.AppendFormat("{0}<<<<< Common item debug info\n", tabString);

            return tempSb.ToString();
        }

        /// <summary>
        ///     Gets repository item instance
        /// </summary>
        protected override SourceControlItemList GetListInstance()
        {
            // Child lists made by the base class are Git lists that belong to this folder.
            return new GitControlItemList(this);
        }

        /// <summary>
        ///     Gets local path to the item dir
        /// </summary>
        protected override string GetLocalPath()
        {
            // The path is built by walking up the parents. For example, with the root at "C:\\wc",
            // the folder "Db" and its child "Tables", the child's path is "C:\\wc\\Db\\Tables".
            return SourceControlHelper.IsRoot(this) ? m_rootlocalPath : Parent.LocalPath + "\\" + Name;
        }

        /// <summary>
        ///     Used internally to load current item version info
        /// </summary>
        protected override SourceControlVersionList LoadVersions()
        {
            SourceControlVersionList versionList = new SourceControlVersionList(this);
            // For the root the converted path is empty, and the whole repository log is used.
            string rootFolderName = LocalPath
                .ToGitFriendlyPathString(GitImplementor.Root.LocalPath);

            try
            {
                // Commits are sorted by commit time with the newest first, whatever order the log
                // returned.
                IEnumerable<RevCommit> revisions =
                    string.IsNullOrEmpty(rootFolderName)
                        ? GitImplementor.Client.Log().Call().OrderByDescending(c => c.CommitTime).ToList()
                        : GitImplementor.Client.Log().AddPath(rootFolderName).Call().OrderByDescending(c => c.CommitTime)
                            .ToList();

                foreach (RevCommit revision in revisions)
                {
                    versionList.Add(new GitControlVersion(revision));
                }
            }
            catch (NoHeadException ex)
            {
                // An empty repository has no HEAD and gives an empty version list rather than an
                // error.
                Logger.Exception(ex);
                return versionList;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                throw new
                    OperationException(
                        Resources.LOADVERSIONS_ERROR,
                        ex.Message);
            }

            return versionList;
        }

        /// <summary>
        /// Copies items
        /// </summary>
        /// <param name="recursive">Recursive</param>
        /// <param name="overwrite">Overwrite</param>
        /// <param name="localPath">Local path</param>
        /// <param name="tempRepository">Temporary repository</param>
        protected override bool CopyItems(bool recursive, bool overwrite, string localPath, string tempRepository)
        {
            bool isCopy = false;
            // The root uses the folder name of the working copy on disk, and every other folder
            // uses its own Name.
            string folderName = SourceControlHelper.IsRoot(this) ?
                new DirectoryInfo(GitImplementor.LocalPath).Name
                : Name;
            if (recursive)
            {
                // A recursive copy takes this folder's whole subtree from the temp repository,
                // found by this folder's relative path.
                isCopy = IOHelper.CopyDirectory(
                    PathHelper.Combine(
                        tempRepository,
                        LocalPath.ToGitFriendlyPathString(GitImplementor.LocalPath)),
                    localPath,
                    overwrite);
            }
            else
            {
                // A non-recursive copy creates the folder and copies only its direct files. It
                // stops at the first failed copy and returns false. With no files, it returns
                // false.
                IOHelper.CreateDirectory(
                    PathHelper.Combine(localPath, folderName));
                foreach (ISourceControlItem item in
                    this.Items.Where(i => i is GitControlFile))
                {
                    isCopy = IOHelper.CopyFile(
                        PathHelper.Combine(
                            tempRepository,
                            ((GitControlFile)item).LocalPath.ToGitFriendlyPathString(GitImplementor.LocalPath)),
                        PathHelper.Combine(localPath, folderName + "\\" + item.Name),
                        overwrite);
                    if (!isCopy)
                    {
                        break;
                    }
                }
            }

            // Copies of the root also bring the .git folder and .gitignore along. Both are removed
            // from the destination, and read-only attributes are cleared first so the delete can
            // go through.
            if (Directory.Exists(localPath + "\\.git") && SourceControlHelper.IsRoot(this))
            {
                ClearReadOnlyDirectory(localPath + "\\.git");

                IOHelper.DeleteDirectory(localPath + "\\.git", true);
            }

            if (File.Exists(localPath + "\\.gitignore") && SourceControlHelper.IsRoot(this))
            {
                File.SetAttributes(localPath + "\\.gitignore", FileAttributes.Normal);
                IOHelper.DeleteFile(localPath + "\\.gitignore");
            }

            return isCopy;
        }

        /// <summary>
        /// Each source file is copied into this folder under its own file name, without
        /// overwriting, then staged and added to Items. The paths staged are returned, and
        /// addedFile is left as the last file created, or null.
        /// </summary>
        private IEnumerable<string> CreateFilesCommit(
            IEnumerable<string> filesPaths,
            ISourceControlResponse resultResponse,
            out ISourceControlFile addedFile)
        {
            addedFile = null;
            var addedFiles = new List<string>();
            foreach (string filePath in filesPaths)
            {
                try
                {
                    var destinationFilePath = PathHelper.Combine(GetLocalPath(), Path.GetFileName(filePath));
                    if (!IOHelper.CopyFile(filePath, destinationFilePath, false))
                    {
                        resultResponse.AddError(Resources.COPY_FILE_ERROR, filePath, destinationFilePath, string.Empty, string.Empty);
                        // A failed copy, for example because a file of that name already exists,
                        // is recorded as an error and the remaining files are still processed.
                        continue;
                    }
                    var pattern = PathToPattern(destinationFilePath);
                    GitImplementor.Client.Add().AddFilepattern(pattern).Call();
                    addedFile = new GitControlFile(
                        new RepositoryItemEntity(
                            destinationFilePath,
                            ItemType.File),
                        Implementor,
                        this);

                    Items.Add(addedFile);
                    addedFiles.Add(destinationFilePath);
                }
                catch (ArgumentException ex)
                {
                    if (ex.Message.Equals("Illegal characters in path."))
                    {
                        // An illegal-characters error is raised again as a new ArgumentException
                        // whose message is the source path, so callers can report which file
                        // failed.
                        throw new ArgumentException(filePath);
                    }

                    throw;
                }
            }

            return addedFiles;
        }

        /// <summary>
        /// Copies a directory tree into the working copy depth-first. It creates or reuses a folder
        /// item for each level, stages every file and collects the staged paths in addedFiles.
        /// </summary>
        private void CreateFolderCommit(
            string sourceDirName,
            string destinationDirName,
            ISourceControlFolder destinationFolder,
            IList<string> addedFiles)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            List<DirectoryInfo> dirs = dir.GetDirectories().ToList();
            List<FileInfo> files = dir.GetFiles().ToList();

            if (destinationDirName.Length > 200)
            {
                // A destination path longer than 200 characters throws before anything is copied
                // at this level. The exception is not caught here and goes up to the caller.
                throw new PathTooLongException(
                    "Change the working copy location in the add-in options to avoid the error");
            }

            if (!Directory.Exists(destinationDirName))
            {
                Directory.CreateDirectory(destinationDirName);
            }

            // An existing child folder item is reused, matched by name ignoring case. Only when
            // there is none is a new item created and added to the destination folder.
            ISourceControlFolder dirItem = GetChildFolder(
                destinationFolder,
                dir.Name);

            if (dirItem == null)
            {
                dirItem = new GitControlFolder(
                    new RepositoryItemEntity(
                        destinationDirName,
                        ItemType.Folder),
                    Implementor,
                    destinationFolder);

                destinationFolder.Items.Add(dirItem);
            }

            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destinationDirName, file.Name);

                try
                {
                    // A file already present at the destination is not copied again, but it is
                    // still added to the items, staged and counted as added.
                    if (!File.Exists(temppath))
                    {
                        file.CopyTo(temppath, false);
                    }

                    dirItem.Items.Add(new GitControlFile(
                        new RepositoryItemEntity(
                            temppath,
                            ItemType.File),
                        Implementor,
                        dirItem));

                    GitImplementor.Client.Add().AddFilepattern(PathToPattern(temppath)).Call();

                    addedFiles.Add(temppath);
                }
                catch (Exception ex)
                {
                    // A failure on one file is logged and skipped, so the other files and
                    // subfolders are still processed.
                    Logger.Exception(ex);
                }
            }

            // Subfolders are handled after this level's files, with the folder item for this level
            // as their destination.
            dirs.ForEach(s => CreateFolderCommit(
                s.FullName,
                Path.Combine(destinationDirName, s.Name),
                dirItem,
                addedFiles));
        }

        private GitControlFolder GetChildFolder(ISourceControlFolder folder, string name)
        {
            // Only folder children are checked, and names are compared ignoring case. The first
            // match is returned, or null if none matches.
            foreach (GitControlFolder item in folder.Items.Where(i => i is GitControlFolder))
            {
                if (item.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return item;
                }
            }

            return null;
        }

        private ISourceControlResponse Revert(bool recursive)
        {
            SourceControlResponse response = new SourceControlResponse();
            try
            {
                // Untracked files are removed first. Then each child path is checked out again
                // from the index, which drops local edits to tracked files.
                GitImplementor.Client.Clean().Call();
                foreach (ISourceControlItem item in this.Items)
                {
                    // Without the recursive flag, only direct file children are restored.
                    // Subfolders are checked out only when recursive is set.
                    if (recursive || item is GitControlFile)
                    {
                        GitImplementor.Client.Checkout().AddPath(
                            ((GitControlItem)item).LocalPath.ToGitFriendlyPathString(GitImplementor.Root.LocalPath))
                                .Call();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                response.AddError(Resources.UNDO_CKECKOUT_REVERT_ERROR, ex.Message);
                return response;
            }

            response.AddSuccess(Resources.OPERATION_COMPLETED);

            return response;
        }

        private int CountCommitsBetweenRefs(string firstRefName, string secondRefName)
        {
            try
            {
                // Every count fetches from the remote first, so each call needs a network round
                // trip and compares against fresh origin refs.
                GitImplementor.Client.Fetch().Call();
                Ref firstRef =
                    GitImplementor.Client.GetRepository().GetRef(firstRefName);
                Ref secondRef =
                    GitImplementor.Client.GetRepository().GetRef(secondRefName);

                // Checks if repository is empty
                if (firstRef != null && secondRef != null)
                {
                    // The result is the number of commits reachable from the second ref but not
                    // from the first. A missing ref, as in an empty repository, is logged and
                    // counts as 0.
                    return GitImplementor.Client.Log().AddRange(
                        firstRef.GetObjectId(),
                        secondRef.GetObjectId()).Call().Count();
                }
                Logger.Error(
                    "CountCommitsBetweenRefs: Unable to get master or originMaster branch!");

                return 0;
            }
            catch (NullReferenceException ex)
            {
                Logger.Exception(ex);
                // Any failure, including a missing ref that surfaces as NullReferenceException, is
                // reported as a connection problem.
                throw new
                    AuthenticationException(
                        Resources.COULD_NOT_CONNECT);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                throw new
                    AuthenticationException(
                        Resources.COULD_NOT_CONNECT);
            }
        }

        private ISourceControlResponse AddFileToRepository(
            string localPath,
            string comment,
            out ISourceControlFile addedFile)
        {
            addedFile = null;
            ISourceControlResponse hasConflict = CheckMergeStatus();
            if (hasConflict.IsError)
            {
                return hasConflict;
            }

            // As in AddFiles, being off the active branch is an error, and no branch switch is
            // tried.
            if (!GitImplementor.Client.GetRepository().GetBranch().Equals(GitImplementor.Activebranch))
            {
                hasConflict.AddError(Resources.DETACHED_HEAD_ERROR);
                return hasConflict;
            }

            // The single path is wrapped in a list. SafeCommit runs only when that file was
            // actually copied and staged.
            if (CreateFilesCommit(new List<string>{localPath}, hasConflict, out addedFile).Any())
            {
                SafeCommit(comment, hasConflict);
            }

            return hasConflict;
        }

        private ISourceControlResponse AddFolderToRepository(string localPath, string comment)
        {
            List<string> addedFiles = new List<string>();
            ISourceControlResponse hasConflict = CheckMergeStatus();
            if (hasConflict.IsError)
            {
                return hasConflict;
            }

            // Unlike the file methods, adding a folder while off the active branch first tries to
            // create a local branch that tracks origin and check it out. Only if that fails is the
            // detached-head error returned.
            if (!GitImplementor.Client.GetRepository().GetBranch().Equals(GitImplementor.Activebranch))
            {
                try
                {
                    // Create active branch if not exists remote
                    GitImplementor.MapMasterToOrigin();
                    GitImplementor.Client.BranchCreate()
                        .SetName(GitImplementor.Activebranch)
                        .SetStartPoint(GitImplementor.OriginActivebranch)
                        .SetUpstreamMode(CreateBranchCommand.SetupUpstreamMode.TRACK)
                        .Call();
                    GitImplementor.Client.Checkout()
                        .SetName(GitImplementor.Activebranch)
                        .Call();
                }
                catch (Exception)
                {
                    hasConflict.AddError(Resources.DETACHED_HEAD_ERROR);
                    return hasConflict;
                }
            }

            DirectoryInfo dir = new DirectoryInfo(localPath);
            // A missing source directory is reported as an error before anything is created in the
            // working copy.
            if (!dir.Exists)
            {
                hasConflict.AddError(
                    string.Format(
                        Resources.DIR_NOT_FOUND,
                        localPath));

                return hasConflict;
            }

            // The source tree is copied under this folder using the source directory's own name,
            // for example "C:\\src\\Data" goes to LocalPath plus "\\Data".
            CreateFolderCommit(
                localPath,
                Path.Combine(LocalPath, dir.Name),
                this,
                addedFiles);

            // When no files were staged, for example because the source tree holds only empty
            // folders, no commit is made.
            if (addedFiles.Any())
            {
                SafeCommit(comment, hasConflict);
            }

            return hasConflict;
        }
    }
}
