/*
 * Wraps one file or folder of a Git working copy and runs through the implementor's NGit client
 * the operations shared by both kinds: check-in, get-by-version, marking conflicts resolved,
 * tagging, and loading labels and lock state. Check-in commits locally and marks that commit with
 * a rollback branch. It then pushes, and if the push is rejected it parks leftovers on a stash
 * branch, pulls, pushes again, and replays the stash through Unstash. Get-by-version either
 * switches the working copy itself to the active branch or a new temp_ branch, or copies the item
 * out of temporary storage prepared by TempStorageManager. Every step acts on the single
 * repository behind GitImplementor, so a branch switch made for one item changes the working files
 * seen by all items.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Git.Entities;
using SelsaRen.SourceControl.Git.Enums;
using SelsaRen.SourceControl.Git.Exceptions;
using SelsaRen.SourceControl.Git.Properties;
using SelsaRen.SourceControl.Git.Utils;
using NGit;
using NGit.Api;
using NGit.Api.Errors;
using NGit.Dircache;
using NGit.Revwalk;
using NGit.Transport;
using Sharpen;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;

using ExceptionHelper = SelsaRen.Common.SourceControl.Helpers.ExceptionHelper;
using PathHelper = SelsaRen.Common.SourceControl.Helpers.PathHelper;
using SourceControlHelper = SelsaRen.Common.SourceControl.Helpers.SourceControlHelper;
using IOHelper = SelsaRen.Common.SourceControl.Helpers.IOHelper;
using InvalidArgumentException = SelsaRen.SourceControl.Git.Exceptions.InvalidArgumentException;
using OperationException = SelsaRen.SourceControl.Git.Exceptions.OperationException;
using VersionException = SelsaRen.SourceControl.Git.Exceptions.VersionException;

namespace SelsaRen.SourceControl.Git
{
    /// <summary>
    /// GIT control item base class.
    /// </summary>
    public abstract class GitControlItem : SourceControlItem
    {
        /// <summary>
        /// Entity supplying the item's name and, in CreateInstance, the File or Folder type that
        /// picks the concrete subclass.
        /// </summary>
        private readonly RepositoryItemEntity m_entity;
        /// <summary>
        /// Prefix of branches GetByVersion creates to check out a version other than the active
        /// branch tip; a new GUID follows it, so two such branches get distinct names.
        /// </summary>
        private const string TEMP_BRANCH_PREFIX = "temp_";

        internal GitControlItem(RepositoryItemEntity entity,
            SourceControlImplementor implementor,
            ISourceControlFolder parent) : base(implementor, parent)
        {
            m_entity = entity;
        }

        #region ISourceControlItem Members

        /// <summary>
        /// Gets the name of the GIT control item
        /// </summary>
        public override string Name => SourceControlHelper.IsRoot(this) ? "$" : m_entity.Name;

        /// <summary>
        /// Gets the version of GIT control item.
        /// </summary>
        public override ISourceControlVersion Version
        {
            // Returns the first entry of Versions after the obsolete check; an item with no
            // versions makes this getter throw VersionException instead of returning null.
            get
            {
                this.CheckObsoleteStatus();

                if (Versions.Count > 0)
                    return Versions.First();

                throw new VersionException(Resources.UNABLE_TO_LOAD_VERSION, RepositoryPath);
            }
        }

        /// <summary>
        /// Gets the local path for GIT control item.
        /// </summary>
        public abstract string LocalPath { get; }

        /// <summary>
        /// Copies the items from <paramref name="tempRepository"/> to <paramref name="localPath"/>.
        /// </summary>
        /// <param name="recursive">True if copying must be recursive (in all sub items).</param>
        /// <param name="overwrite">True if existing items must be overwritten.</param>
        /// <param name="localPath">Destination path.</param>
        /// <param name="tempRepository">Path of the temporary repository.</param>
        /// <returns>True if copied, otherwise false.</returns>
        protected abstract bool CopyItems(bool recursive, bool overwrite, string localPath, string tempRepository);
        #endregion

        /// <summary>
        /// Gets the implementer property as <see cref="GitControlImplementor"/>.
        /// </summary>
        internal GitControlImplementor GitImplementor => (GitControlImplementor)Implementor;

        #region Internal methods

        internal static GitControlItem CreateInstance(RepositoryItemEntity entity,
            GitControlFolder parent, SourceControlImplementor inImplementor)
        {
            // A null entity yields null without throwing; a type other than File or Folder falls
            // out of the switch to the exception below.
            if (entity == null)
                return null;

            switch (entity.Type)
            {
                case ItemType.File:
                    return new GitControlFile(entity, inImplementor, parent);
                case ItemType.Folder:
                    return new GitControlFolder(entity, inImplementor, parent);
            }

            throw new InvalidArgumentException(Resources.ERROR_ITEM_TYPE, entity.Type);
        }
        #endregion

        /// <summary>
        /// Sends an item to GIT repository.
        /// </summary>
        /// <param name="keepLock">True, if file must be checked in and locked again; otherwise, false.</param>
        /// <param name="recursive">True, if check-in must be recursive (in all sub items).</param>
        /// <param name="comment">Comment for check-in.</param>
        /// <returns><see cref="ISourceControlResponse"/></returns>
        public ISourceControlResponse CheckIn(bool keepLock, bool recursive, string comment)
        {
            // Uses CommitItems as the local commit step, which stages this item's changed and
            // modified files before committing; SafeCommit passes Commit instead.
            return CheckIn(keepLock, recursive, comment, CommitItems);
        }

        /// <summary>
        /// Marks item like resolved.
        /// </summary>
        /// <returns><see cref="ISourceControlResponse"/></returns>
        public ISourceControlResponse MarkResolved()
        {
            var response = new SourceControlResponse();

            // Only a repository in MERGING state is accepted; MERGING_RESOLVED or any rebase state
            // gets an error and nothing is staged.
            if (GitImplementor.Client.GetRepository().GetRepositoryState() != RepositoryState.MERGING)
            {
                response.AddError(Resources.MARKRESOLVED_NOTINMERGE_ERROR);
                return response;
            }

            List<string> filePaths;
            try
            {
                var status = GitImplementor.Client.Status().Call();
                filePaths = GetAllConflictItems(status);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                response.AddError(Resources.MARKRESOLVED_STATUS_ERROR);
                return response;
            }

            try
            {
                // A folder resolves only conflicts whose parent directory is the folder or lies
                // below it. Both sides end with a backslash, so a conflict in C:\repo\src2 does
                // not match a folder at C:\repo\src, while one in C:\repo\src\sub does.
                if (this is GitControlFolder)
                {
                    foreach (var filePath in filePaths)
                    {
                        var itemCompletePath = PathHelper.Combine(GitImplementor.Root.LocalPath, filePath);
                        if ($"{System.IO.Directory.GetParent(itemCompletePath)}\\".StartsWith($"{LocalPath}\\",
                            StringComparison.OrdinalIgnoreCase))
                        {
                            // A conflicting file still on disk is staged with add, which clears
                            // its conflict entry; one the user deleted is staged as a removal
                            // instead.
                            if (File.Exists(itemCompletePath))
                                GitImplementor.Client.Add().AddFilepattern(filePath).Call();
                            else
                                GitImplementor.Client.Rm().AddFilepattern(filePath).Call();
                        }
                    }
                }

                // A file item is resolved only when its path, made relative to the root by
                // ToGitFriendlyPathString, is among the conflicting paths; otherwise nothing is
                // staged and the response has no errors.
                if (this is GitControlFile)
                {
                    var gitFriendlyItemPath = LocalPath.ToGitFriendlyPathString(GitImplementor.Root.LocalPath);
                    if (filePaths.Contains(gitFriendlyItemPath))
                    {
                        if (File.Exists(LocalPath))
                            GitImplementor.Client.Add().AddFilepattern(gitFriendlyItemPath).Call();
                        else
                            GitImplementor.Client.Rm().AddFilepattern(gitFriendlyItemPath).Call();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                response.AddError(Resources.MARKRESOLVED_UNEXPECTED_ERROR, ex.Message);
                return response;
            }

            return response;
        }

        /// <summary>
        /// Creates a label (tag in terms of GIT).
        /// </summary>
        /// <param name="labelName">Name of label.</param>
        /// <param name="version">Version of GIT control item to which label must be referenced.
        /// Could be <see cref="SourceControlVersion.Latest"/> for referencing the latest version.</param>
        /// <param name="comment">Comment for labeling.</param>
        /// <returns><see cref="ISourceControlResponse"/></returns>
        public override ISourceControlResponse AddLabel(string labelName, ISourceControlVersion version, string comment)
        {
            SourceControlResponse response = new SourceControlResponse();
            try
            {
                // A GitControlVersion gives the commit the tag points at; any other version, such as
                // the latest marker, leaves it unset so HEAD is tagged. The
                // tags are then pushed so the label reaches the remote.
                GitImplementor.Client.Tag().SetObjectId((version as GitControlVersion)?.Commit).
                    SetTagger(new PersonIdent(GitImplementor.LoginName, string.Empty)).
                    SetMessage(comment).SetName(labelName).Call();

                try
                {
                    // A failed tag push only adds a warning: the tag stays local and the success
                    // message is still added below.
                    GitImplementor.Client.Push().SetPushTags().Call();
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    response.AddWarning(Resources.NOT_AUTHORIZED_GITHUB, ExceptionHelper.GetExceptionInfo(ex));
                }

                // Reloads every tag; the arguments passed here are ignored by RefreshLabels.
                RefreshLabels(string.Empty, DateTime.UtcNow, comment);
            }
            catch (JGitInternalException ex)
            {
                // A JGitInternalException from tag creation or from the label reload is reported
                // as a duplicate label name.
                Logger.Exception(ex);
                response.AddError(Resources.ADDLABEL_DUBLICATE_ERROR, labelName);
                return response;
            }
            catch (InvalidTagNameException ex)
            {
                Logger.Exception(ex);
                response.AddError(string.Format(Resources.ADDLABEL_NOTVALID, labelName, ex.Message));
                return response;
            }

            response.AddSuccess(Resources.ADDLABEL_SUCCESS, labelName);
            return response;
        }

        /// <summary>
        /// Loads the lock information for the item.
        /// </summary>
        protected override void LoadLockInfo()
        {
            // Git items carry no lock here: every item reports Free with no owner and no comment,
            // and is flagged as loaded.
            m_lockComment = string.Empty;
            m_lockStatus = SourceControlLockStatus.Free;
            m_lockedBy = string.Empty;
            m_isLockInfoLoaded = true;
        }

        /// <summary>
        /// Loads the label information for the item
        /// </summary>
        /// <returns><see cref="SourceControlLabelList"/></returns>
        protected override SourceControlLabelList LoadLabels()
        {
            SourceControlLabelList labels = new SourceControlLabelList(this);
            try
            {
                // Reads every tag of the repository, not only tags touching this item, so all
                // items list the same labels.
                var tags = GitImplementor.Client.GetRepository().GetTags();

                labels.AddRange(
                    tags.Select(tag => new GitControlLabel(tag.Key, tag.Value, GitImplementor.Client.GetRepository()))
                        .Cast<ISourceControlLabel>()
                );
            }
            catch (NoHeadException ex)
            {
                // NoHeadException returns the labels gathered so far, normally none; any other
                // failure is rethrown as OperationException.
                Logger.Exception(ex);
                return labels;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                throw new OperationException(Resources.LOADLABELS_ERROR, ex.Message);
            }

            return labels;
        }

        /// <summary>
        /// Refreshes the labels for the item.
        /// </summary>
        /// <param name="name">A name of component specified name.</param>
        /// <param name="dateTime">Time of execution for <paramref name="name"/> method in UTC format.</param>
        /// <param name="comment">A comment that was typed by user.</param>
        protected override void RefreshLabels(string name, DateTime dateTime, string comment)
        {
            // Rebuilds the full tag list through LoadLabels and sorts it by the list's own
            // ordering; name, dateTime and comment are not used.
            m_labels = LoadLabels();
            m_labels.Sort();
        }

        /// <summary>
        /// Copies items from repository in local storage.
        /// </summary>
        /// <param name="recursive">True if versioning must be recursive (in all sub files), others false.</param>
        /// <param name="overwrite">True if must be overwritten when file already exist, others false.</param>
        /// <param name="versionName">Name of version.</param>
        /// <param name="localPath">Full path to repository on local storage.</param>
        /// <returns>Object <see cref="SourceControlResponse"/></returns>
        protected ISourceControlResponse GetByVersion(string versionName,
            string localPath, bool recursive, bool overwrite)
        {
            var response = new SourceControlResponse();
            try
            {
                // Three cases work inside the working copy: a null or empty localPath, the
                // repository folder itself, or a path below it. The trailing backslash keeps
                // C:\repo2 from matching a repository at C:\repo, and the Equals check covers the
                // root, which lacks that backslash.
                if (string.IsNullOrEmpty(localPath) ||
                    localPath.StartsWith($"{GitImplementor.LocalPath}\\", StringComparison.OrdinalIgnoreCase) ||
                    localPath.Equals(GitImplementor.LocalPath, StringComparison.OrdinalIgnoreCase))
                {
                    // An in-repository get switches the whole working copy, so a non-recursive
                    // request is refused.
                    if (!recursive)
                    {
                        response.AddError(Resources.GET_BY_VERSION_WITHOUT_RECURSIVE_FAILED);
                        return response;
                    }
                    // Untracked files count as changes, so one stray new file blocks the get
                    // unless overwrite is set.
                    bool isChanged = !IsRepositoryClean();
                    if (isChanged && !overwrite)
                    {
                        response.AddError(Resources.GET_BY_VERSION_WITHOUT_OVERWRITE_FAILED, localPath);
                        return response;
                    }

                    if (isChanged)
                    {
                        // Hard reset discards tracked edits and Clean then deletes untracked
                        // files, so with overwrite all local work is lost before the checkout.
                        GitImplementor.Client.Reset().SetMode(ResetCommand.ResetType.HARD).Call();
                        GitImplementor.Client.Clean().Call();
                    }

                    // Branch checked out now, recorded before switching so it can be deleted once
                    // it is no longer current.
                    var activeTemporaryBranchName = GitImplementor.Client.GetRepository().GetBranch();
                    // versionName is compared with the full hex id of the active branch tip. Only
                    // an exact match checks out the active branch itself; any other value,
                    // including an abbreviated id of that tip, creates a new temp_ branch starting
                    // at versionName.
                    if (GitImplementor.Client.GetRepository().GetRef(GitImplementor.Activebranch).GetObjectId().Name.Equals(versionName))
                    {
                        GitImplementor.Client.Checkout().SetName(GitImplementor.Activebranch).Call();
                    }
                    else
                    {
                        GitImplementor.Client
                            .Checkout()
                            .SetStartPoint(versionName)
                            .SetName($"{TEMP_BRANCH_PREFIX}{Guid.NewGuid().ToString()}")
                            .SetCreateBranch(true).Call();
                    }

                    // The previously current branch is deleted with force unless it was the active
                    // branch. Example: on temp_A, getting the tip id switches to the active branch
                    // and deletes temp_A.
                    if (activeTemporaryBranchName != GitImplementor.Activebranch)
                        GitImplementor.Client.BranchDelete().SetForce(true).SetBranchNames(activeTemporaryBranchName).Call();
                }
                else
                {
                    // Destinations outside the working copy get a copy: the target folder is
                    // validated, the requested version is prepared in temporary storage, and
                    // CopyItems moves this item's files from there.
                    response.Join(ValidateDestination(localPath, overwrite));
                    if (response.IsError)
                    {
                        response.AddError(Resources.GET_BY_LABEL_FAILED);
                        return response;
                    }

                    string tempPath;

                    try
                    {
                        tempPath = GitImplementor.TempStorageManager.UpdateTempStorage(GitImplementor.LocalPath,
                            GitImplementor.RemoteUrl, versionName, GitImplementor.Activebranch);
                    }
                    catch (Exception ex)
                    {
                        response.AddError(Resources.GET_BY_VERSION_FAILED_WITH_EXCEPTION, versionName,
                            ExceptionHelper.GetExceptionInfo(ex));
                        return response;
                    }

                    // A failed copy adds an error but still falls through to the refresh below.
                    if (!CopyItems(recursive, overwrite, localPath, tempPath))
                    {
                        response.AddError(Resources.GET_BY_VERSION_COPY_FAILED);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                response.AddError(Resources.GET_BY_VERSION_FAILED_WITH_EXCEPTION, versionName, ExceptionHelper.GetExceptionInfo(ex));
            }

            // Runs after both paths and after a caught failure, but not after the early returns
            // above, so a refused get does not refresh the tree.
            try
            {
                GitImplementor.Root.Refresh(true);
            }
            catch (Exception ex)
            {
                response.AddError(Resources.REFRESH_AFTER_GET_FAILED, ExceptionHelper.GetExceptionInfo(ex));
                return response;
            }
            return response;
        }



        /// <summary>
        /// Checks GIT repository status.
        /// </summary>
        /// <returns><see cref="ISourceControlResponse"/></returns>
        protected ISourceControlResponse CheckMergeStatus()
        {
            var state = GitImplementor.Client.GetRepository().GetRepositoryState();
            var response = new SourceControlResponse();
            // Any merge or rebase state counts as unfinished: the response then carries two
            // errors, the second listing each conflicting path on its own line. In every other
            // state the response is returned empty.
            if (state == RepositoryState.MERGING ||
                state == RepositoryState.MERGING_RESOLVED ||
                state == RepositoryState.REBASING_MERGE ||
                state == RepositoryState.REBASING_INTERACTIVE ||
                state == RepositoryState.REBASING ||
                state == RepositoryState.REBASING_REBASING)
            {
                var status = GitImplementor.Client.Status().Call();
                var conflictsBuilder = new StringBuilder(string.Empty);
                foreach (var conflictItemPath in status.GetConflicting())
                {
                    conflictsBuilder.Append($"{conflictItemPath}\n");
                }

                response.AddError(Resources.MERGE_CONFLICT_STATE);
                response.AddError(Resources.LIST_OF_CONFLICTS, conflictsBuilder.ToString());
            }
            return response;
        }

        /// <summary>
        /// Tries to safely commit some changes;
        /// </summary>
        /// <param name="comment">Comment</param>
        /// <param name="resultResponse">Where to add results if any.</param>
        protected void SafeCommit(string comment, ISourceControlResponse resultResponse)
        {
            // Runs the full check-in flow with Commit as the local step, which commits only what
            // is already staged and logs its own errors; the results are joined into
            // resultResponse instead of being returned.
            var response = CheckIn(false, true, comment, Commit);
            resultResponse.Join(response);
        }

        /// <summary>
        /// Clear readonly items from <paramref name="targetDir"/> recursive
        /// </summary>
        protected void ClearReadOnlyDirectory(string targetDir)
        {
            // Sets each file's attributes to Normal so read-only files can be deleted, then
            // deletes it; subfolders are walked recursively, and the directories themselves stay
            // in place, empty, for the caller to remove.
            System.IO.Directory.GetFiles(targetDir).ToList().ForEach(f =>
            {
                File.SetAttributes(f, FileAttributes.Normal);
                File.Delete(f);
            });
            System.IO.Directory.GetDirectories(targetDir).ToList().ForEach(ClearReadOnlyDirectory);
        }

        /// <summary>
        /// Sees that repository has not any local changes;
        /// </summary>
        /// <returns>True if clean, otherwise false.</returns>
        protected bool IsRepositoryClean()
        {
            var status = GitImplementor.Client.Status().Call();
            // Clean means all seven status sets are empty, so a single untracked file makes the
            // repository count as changed.
            return status.GetAdded().Count == 0 &&
                   status.GetChanged().Count == 0 &&
                   status.GetConflicting().Count == 0 &&
                   status.GetMissing().Count == 0 &&
                   status.GetModified().Count == 0 &&
                   status.GetRemoved().Count == 0 &&
                   status.GetUntracked().Count == 0;
        }

        /// <summary>
        /// Parse from absolute path to GIT repository view.
        /// </summary>
        /// <param name="path">Absolute path</param>
        /// <returns>GIT repository view</returns>
        protected string PathToPattern(string path)
        {
            // Example: with LocalPath C:\repo, C:\repo\src\a.cs becomes \src\a.cs, then src\a.cs,
            // then src/a.cs. Replace is case-sensitive and removes every occurrence of LocalPath,
            // not only a leading one.
            return path.Replace(GitImplementor.LocalPath, string.Empty).
                TrimStart('\\').Replace('\\', '/');
        }

        /// <summary>
        /// Invalidates the item state.
        /// </summary>
        public override void Invalidate()
        {
            var message = $"RepositoryPath '{RepositoryPath}'";
            Logger.Trace("", "void Invalidate() [GitControlItem]");
            Logger.Trace(message);
            // Clears cached state through CleanState between trace lines; the finally block writes
            // the closing trace even when CleanState throws.
            try
            {
                CleanState();
            }
            finally
            {
                Logger.Trace(message);
                Logger.Trace("", "void Invalidate() [GitControlItem]");
            }
        }
        #region Private methods

        /// <summary>
        /// Checks the <paramref name="destinationPath"/>.
        /// </summary>
        /// <param name="destinationPath">Full file system path of destination (target) folder.</param>
        /// <param name="overwrite">Overwrite the file if it exists.</param>
        /// <returns><see cref="ISourceControlResponse"/>.</returns>
        private ISourceControlResponse ValidateDestination(string destinationPath, bool overwrite)
        {
            var response = new SourceControlResponse();
            // Trailing backslashes are dropped first, so C:\out\ and C:\out are checked the same
            // way.
            destinationPath = destinationPath.TrimEnd('\\');

            if (!PathHelper.IsValidPath(destinationPath))
            {
                response.AddError(Resources.VALIDATE_DESTINATION_FAILED);
                return response;
            }

            if (!IOHelper.IsExistFileSystemObject(destinationPath))
            {
                response.AddError(Resources.VALIDATE_DESTINATION_FOLDER_DOESNT_EXIST, destinationPath);
                return response;
            }

            // The item keeps its Name under the destination: C:\out with an item named lib is
            // checked as C:\out\lib, and an existing object there is an error only without
            // overwrite.
            var itemLocalPath = PathHelper.Combine(destinationPath, Name, PathNormalizeType.LocalDelimiter);

            if (IOHelper.IsExistFileSystemObject(itemLocalPath) && !overwrite)
            {
                response.AddError(Resources.VALIDATE_DESTINATION_WHEN_ITEM_ALREADY_EXISTS_FAILED, destinationPath);
                return response;
            }

            return response;
        }

        private bool CommitItems(NGit.Api.Status status, string comment, bool amendCommit)
        {
            // Only changed and modified paths are staged here; untracked files are not added,
            // though anything already in the index is still committed.
            var changedOrUntrackedFilePaths = GetAllChangedItems(status);
            if (this is GitControlFolder)
            {
                foreach (var filePath in changedOrUntrackedFilePaths)
                {
                    var itemCompletePath = PathHelper.Combine(GitImplementor.Root.LocalPath, filePath);
                    // Same parent-directory filter as MarkResolved: only paths at or below this
                    // folder are staged.
                    if ($"{System.IO.Directory.GetParent(itemCompletePath)}\\".StartsWith($"{LocalPath}\\", StringComparison.OrdinalIgnoreCase))
                        GitImplementor.Client.Add().AddFilepattern(filePath).Call();
                }
            }
            if (this is GitControlFile)
            {
                var gitFriendlyItemPath = LocalPath.ToGitFriendlyPathString(GitImplementor.Root.LocalPath);
                if (changedOrUntrackedFilePaths.Contains(gitFriendlyItemPath))
                    GitImplementor.Client.Add().AddFilepattern(gitFriendlyItemPath).Call();
            }

            // Author and committer are both LoginName with an empty email, and amendCommit
            // rewrites the previous commit instead of adding one. Errors propagate to the caller,
            // so this method never returns false.
            GitImplementor.Client.Commit().SetMessage(comment).
                SetCommitter(GitImplementor.LoginName, string.Empty).
                SetAuthor(GitImplementor.LoginName, string.Empty).
                SetAmend(amendCommit).Call();

            return true;
        }

        private ISourceControlResponse CheckIn(bool keepLock, bool recursive, string comment,
            Func<NGit.Api.Status, string, bool, bool> localCommitFunc)
        {
            var response = new SourceControlResponse();
            // keepLock and non-recursive check-ins are both refused before any Git command runs.
            if (keepLock)
            {
                response.AddError(Resources.CHECKIN_WITH_LOCK_FAILED);
                return response;
            }

            if (!recursive)
            {
                response.AddError(Resources.CHECKIN_WITHOUT_RECURSIVE_FAILED, LocalPath);
                return response;
            }

            // The state is read once, before any step changes it; later checks use this snapshot.
            var repositoryState = GitImplementor.Client.GetRepository().GetRepositoryState();
            if (repositoryState == RepositoryState.MERGING_RESOLVED ||
               repositoryState == RepositoryState.REBASING_INTERACTIVE)
            {
                // In MERGING_RESOLVED or REBASING_INTERACTIVE, Clean deletes untracked files
                // before anything is committed.
                GitImplementor.Client.Clean().Call();
            }

            // When HEAD is on any other branch, such as a temp_ branch left by GetByVersion,
            // FromDetachedToMaster carries this item's files onto the active branch and stages
            // them; if that returns false the check-in stops with an error.
            if (!GitImplementor.Client.GetRepository().GetBranch().Equals(GitImplementor.Activebranch) &&
                !FromDetachedToMaster())
            {
                response.AddError(Resources.FROMDETACHEDTOMASTER_FAILED, GitImplementor.Activebranch);
                return response;
            }

            // A resolved merge with no rollback branch is not committed here: HEAD~0 names HEAD
            // itself, so the mixed reset only unstages the index, and the returned response holds
            // no success message.
            if (repositoryState == RepositoryState.MERGING_RESOLVED)
            {
                var branch = GitImplementor.Client.BranchList().Call().FirstOrDefault(
                        b => b.GetName().Equals($"refs/heads/{Utils.Constants.ROLL_BACK_BRANCH_NAME}"));

                if (branch == null)
                {
                    GitImplementor.Client.Reset().SetRef("HEAD~0").
                        SetMode(ResetCommand.ResetType.MIXED).Call();
                    return response;
                }
            }

            // An unresolved merge can only continue when a rollback branch from an earlier
            // check-in exists; otherwise it is an error.
            if (repositoryState == RepositoryState.MERGING)
            {
                var branch = GitImplementor.Client.BranchList().Call().FirstOrDefault(
                    b => b.GetName().Equals($"refs/heads/{Utils.Constants.ROLL_BACK_BRANCH_NAME}"));

                if (branch == null)
                {
                    response.AddError(Resources.MERGE_CONFLICT_UNSTASH);
                    return response;
                }
            }

            var status = GitImplementor.Client.Status().Call();
            Logger.Trace(Resources.LOGGER_CHECKIN_COMMIT_TRACKED_FILES);

            // The rollback branch is created after each commit below. If it still exists and
            // points at HEAD, the previous check-in stopped after committing, so this commit
            // amends that one instead of adding a second.
            var unstashRequired = false;
            var stashBranch = GitImplementor.Client.BranchList().Call().FirstOrDefault(
                b => b.GetName().Equals($"refs/heads/{Utils.Constants.ROLL_BACK_BRANCH_NAME}"));

            if (stashBranch != null &&
                stashBranch.GetObjectId().Equals(GitImplementor.Client.GetRepository().Resolve(NGit.Constants.HEAD)))
            {
                unstashRequired = true;
            }

            // The return value is not checked: CommitItems throws on failure, while Commit returns
            // false and the flow goes on to push.
            localCommitFunc(status, comment, unstashRequired);

            try
            {
                // Marks the commit just made; if the branch already exists the exception is only
                // logged and the branch keeps its earlier position.
                GitImplementor.Client.BranchCreate().SetName(Utils.Constants.ROLL_BACK_BRANCH_NAME).Call();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            var shouldMergeAndRepush = false;

            try
            {
                // A push that completes without an OK update for the active branch leads to the
                // pull-and-retry path below; a thrown exception ends the check-in instead.
                shouldMergeAndRepush = !PushToRemoteRepository();
            }
            catch (JGitInternalException ex)
            {
                // A message containing "push not permitted" becomes an error, every other push
                // failure a warning; in both cases refresh and Unstash are skipped and the
                // rollback branch stays.
                if (ex.InnerException?.Message != null && ex.InnerException.Message.Contains("push not permitted"))
                {
                    response.AddError(Resources.PUSH_NOT_PERMITTED, ExceptionHelper.GetExceptionInfo(ex));
                    return response;
                }

                response.AddWarning(Resources.NOT_AUTHORIZED_GITHUB, ExceptionHelper.GetExceptionInfo(ex));
                return response;
            }
            catch (Exception ex)
            {
                response.AddWarning(Resources.NOT_AUTHORIZED_GITHUB, ExceptionHelper.GetExceptionInfo(ex));

                if (ex.InnerException != null)
                    response.AddWarning(ex.InnerException.Message, ExceptionHelper.GetExceptionInfo(ex.InnerException));
                return response;
            }

            if (shouldMergeAndRepush)
            {
                // Leftovers are parked on a stash branch so the pull starts from a clean tree;
                // MapMasterToOrigin is called before the pull.
                Stash();
                GitImplementor.MapMasterToOrigin();
                var result = GitImplementor.Client.Pull().Call();

                var conflicts = result.GetMergeResult().GetConflicts();
                // On pull conflicts the paths are listed, one per line, in a warning and the
                // check-in returns, leaving the stash and rollback branches in place.
                if (conflicts != null && conflicts.Values.Any())
                {
                    var conflictBuilder = new StringBuilder(string.Empty);
                    foreach (var resultConflict in conflicts)
                    {
                        conflictBuilder.Append($"{resultConflict.Key}\n");
                    }

                    response.AddWarning(Resources.MERGE_CONFLICT_CHECKIN, conflictBuilder.ToString());
                    return response;
                }

                Logger.Trace(Resources.LOGGER_CHECKIN_SECOND_PUSH);

                // A second rejected push restarts the public CheckIn, which always uses
                // CommitItems as its commit step, whatever step this call began with; each further
                // rejection repeats the cycle.
                if (!PushToRemoteRepository())
                {
                    return CheckIn(false, true, comment);
                }
            }

            try
            {
                GitImplementor.Root.Refresh(true);
            }
            catch (Exception ex)
            {
                response.AddError(Resources.REFRESH_AFTER_CHECKIN_FAILED, ExceptionHelper.GetExceptionInfo(ex));
            }

            // Replays the most recent stash branch onto the active branch; an error here lists the
            // current conflicting paths.
            var unstash = Unstash();
            if (unstash.IsError)
            {
                response.AddError(Resources.MERGE_CONFLICT_UNSTASH);
                var conflictsBuilder = new StringBuilder(string.Empty);
                foreach (var conflictItemPath in GitImplementor.Client.Status().Call().GetConflicting())
                {
                    conflictsBuilder.Append($"{conflictItemPath}\n");
                }

                response.AddError(Resources.LIST_OF_CONFLICTS, conflictsBuilder.ToString());
                return response;
            }

            // Success is added only when no error was recorded, so a failed refresh leaves the
            // response without the success message.
            if (!response.IsError)
            {
                GitImplementor.Client.BranchDelete().SetBranchNames(Utils.Constants.ROLL_BACK_BRANCH_NAME)
                    .SetForce(true).Call();
                response.AddSuccess(Resources.CHECKIN_SUCCESS);
            }

            return response;
        }

        /// <summary>
        /// Changed (staged) and modified (unstaged) paths only; added and untracked files are left
        /// out.
        /// </summary>
        private List<string> GetAllChangedItems(NGit.Api.Status status)
        {
            var list = new List<string>();
            list.AddRange(status.GetChanged());
            list.AddRange(status.GetModified());
            return list;
        }

        /// <summary>
        /// Returns the conflicting paths as a mutable list so MarkResolved can search it with
        /// Contains.
        /// </summary>
        private List<string> GetAllConflictItems(NGit.Api.Status status)
        {
            var list = new List<string>();
            list.AddRange(status.GetConflicting());
            return list;
        }

        /// <summary>
        /// All four sets, so FromDetachedToMaster also stages new and untracked files carried over
        /// from another branch.
        /// </summary>
        private List<string> GetAllChangedAndUntrackedItems(NGit.Api.Status status)
        {
            var list = new List<string>();
            list.AddRange(status.GetChanged());
            list.AddRange(status.GetModified());
            list.AddRange(status.GetAdded());
            list.AddRange(status.GetUntracked());
            return list;
        }
        private bool PushToRemoteRepository()
        {
            try
            {
                // The collection timer runs for the whole push and is stopped in finally, whether
                // the push returns or throws.
                StartCollectTimer();
                PushResult pushResult;
                // SSH pushes get no timeout; HTTPS and LOCAL use a 30-second one. Any other mode
                // throws.
                switch (GitImplementor.SessionMode)
                {
                    case GitControlImplementor.ConnectionMode.SSH:
                        pushResult = GitImplementor.Client.Push().Call().FirstOrDefault();
                        break;
                    case GitControlImplementor.ConnectionMode.HTTPS:
                    case GitControlImplementor.ConnectionMode.LOCAL:
                        pushResult = GitImplementor.Client.Push().SetTimeout(30).Call().FirstOrDefault();
                        break;
                    default:
                        throw new InvalidArgumentException(Resources.UNEXPECTED_CONNECTION_MODE);
                }

                // Success needs the first push result to hold an update for refs/heads/<active
                // branch> with status OK; no result, no update for that ref, or any other status
                // returns false.
                if (pushResult != null)
                    return pushResult.GetRemoteUpdate($"refs/heads/{GitImplementor.Activebranch}")?.GetStatus() ==
                           RemoteRefUpdate.Status.OK;
            }
            finally
            {
                StopCollectTimer();
            }

            return false;
        }

        /// <summary>
        /// Static, so every item shares one timer.
        /// </summary>
        private static System.Timers.Timer s_collectTimer;

        /// <summary>
        /// Creates a 300 ms timer whose handler forces a full garbage collection on each tick;
        /// Elapsed fires on thread-pool threads, so collections run while the push blocks.
        /// </summary>
        private static void StartCollectTimer()
        {
            if (s_collectTimer == null)
            {
                s_collectTimer = new System.Timers.Timer(300);

                s_collectTimer.Elapsed += (sender, args) =>
                {
                    GC.Collect();
                };
            }

            if (!s_collectTimer.Enabled)
            {
                s_collectTimer.Start();
            }
        }

        private static void StopCollectTimer()
        {
            // Stops and drops the timer, so the next push builds a new one.
            s_collectTimer?.Stop();

            s_collectTimer = null;
        }

        /// <summary>
        /// Commits only what is already in the index, with LoginName as author and committer; any
        /// exception is logged and reported as false.
        /// </summary>
        private bool Commit(NGit.Api.Status status, string comment, bool amendCommit)
        {
            var userName = GitImplementor.LoginName;
            try
            {
                GitImplementor.Client.Commit().SetMessage(comment).
                    SetCommitter(userName, string.Empty).
                    SetAuthor(userName, string.Empty).
                    SetAmend(amendCommit).Call();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }

            return true;
        }

        private void Stash()
        {
            // Nothing to park when the tree is clean, so no stash branch is created.
            if (IsRepositoryClean())
                return;

            // Name built from STASH_BRANCH_NAME_TEMPLATE with the whole seconds since the Unix
            // epoch, cast to int.
            var temporaryBranchName =
                string.Format(Utils.Constants.STASH_BRANCH_NAME_TEMPLATE,
                    (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds);

            // Switching to a new branch keeps uncommitted edits, so adding everything and
            // committing captures them there; going back to the active branch and cleaning leaves
            // the working copy without them.
            GitImplementor.Client.BranchCreate().SetName(temporaryBranchName).Call();
            GitImplementor.Client.Checkout().SetName(temporaryBranchName).Call();
            GitImplementor.Client.Add().AddFilepattern(".").Call();
            GitImplementor.Client.Commit().SetMessage("Untracked Files").
                SetCommitter(GitImplementor.LoginName, string.Empty).
                SetAuthor(GitImplementor.LoginName, string.Empty).
                Call();
            GitImplementor.Client.Checkout().SetName(GitImplementor.Activebranch).Call();
            GitImplementor.Client.Clean().Call();
        }

        private ISourceControlResponse Unstash()
        {
            var response = new SourceControlResponse();
            // Removes the rollback branch first, so after any Unstash call the next check-in does
            // not amend.
            GitImplementor.Client.BranchDelete().SetBranchNames(Utils.Constants.ROLL_BACK_BRANCH_NAME)
                .SetForce(true).Call();

            // Stash branches are found by the refs/heads/stash- prefix of their full ref name.
            var stashBranches = GitImplementor.Client.GetRepository().GetAllRefs().
                Where(r => r.Value.GetName().StartsWith("refs/heads/stash-"));

            if (stashBranches.Count().Equals(0))
                return response;

            if (stashBranches.Count() > 1)
                Logger.Warning(Resources.LOGGER_MORE_THAN_ONE_ERROR);

            // Picks the branch with the largest number after "stash-"; a suffix that is not an int
            // makes int.Parse throw. Only this branch is replayed, and any others stay.
            var lastStashBranch = stashBranches.OrderByDescending(r =>
                int.Parse(r.Value.GetName().Replace(@"refs/heads/stash-", string.Empty))).FirstOrDefault();

            // Stays OK when the checkout or rebase throws, so that case goes down the plain merge
            // path below.
            var rebaseStatus = RebaseResult.Status.OK;

            try
            {
                GitImplementor.Client.Checkout().SetName(lastStashBranch.Value.GetName()).Call();
                var rebaseResult = GitImplementor.Client.Rebase().SetUpstream(GitImplementor.Activebranch).Call();
                rebaseStatus = rebaseResult.GetStatus();
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);

                //handle line endings. StatusInternal considers that it differs every time. 
                //It is not a conflict.
                response.AddWarning(Resources.UNSTASH_ENDLINE_TYPE_CONFLICT);
            }

            // A rebase stopped by a conflict is aborted and the stash branch is merged into the
            // active branch instead; on merge conflicts the method returns with the merge
            // unfinished and without the reset below.
            if (rebaseStatus == RebaseResult.Status.STOPPED)
            {
                GitImplementor.Client.Rebase().SetUpstream(GitImplementor.Activebranch).SetOperation(RebaseCommand.Operation.ABORT).
                    Call();
                GitImplementor.Client.Checkout().SetName(GitImplementor.Activebranch).Call();
                var mergeResult = GitImplementor.Client.Merge().Include(lastStashBranch.Value).Call();
                var conflicts = mergeResult.GetConflicts();
                GitImplementor.Client.BranchDelete().SetForce(true).SetBranchNames(lastStashBranch.Value.GetName()).Call();

                if (conflicts != null && conflicts.Values.Any())
                {
                    response.AddError(Resources.MERGE_CONFLICT_UNSTASH);
                    return response;
                }
            }
            else
            {
                // A failed rebase discards the stash: the branch is deleted without merging and an
                // error returned.
                if (rebaseStatus == RebaseResult.Status.FAILED)
                {
                    GitImplementor.Client.Checkout().SetName(GitImplementor.Activebranch).Call();
                    GitImplementor.Client.BranchDelete().SetForce(true).SetBranchNames(lastStashBranch.Value.GetName()).Call();
                    response.AddError(Resources.STASH_REBASE_UNEXPECTED_ERROR);
                    return response;
                }

                // After a clean rebase the stash commit sits on top of the active branch, so this
                // merge moves the active branch forward onto it.
                GitImplementor.Client.Checkout().SetName(GitImplementor.Activebranch).Call();
                GitImplementor.Client.Merge().Include(lastStashBranch.Value).Call();
            }

            // Moves the active branch back one first-parent step, keeping files: after a
            // fast-forward this drops the "Untracked Files" commit, after a merge commit it drops
            // the merge, and the stashed changes remain as uncommitted edits.
            GitImplementor.Client.Reset().SetRef($"{NGit.Constants.HEAD}~{1}").SetMode(ResetCommand.ResetType.MIXED).
                Call();

            // Deletes the replayed stash branch, which the active branch no longer contains after
            // the reset.
            GitImplementor.Client.BranchDelete().SetForce(true).SetBranchNames(lastStashBranch.Value.GetName()).Call();

            return response;
        }

        private bool FromDetachedToMaster()
        {
            // Files are parked in a buffer folder inside temporary storage while the branch is
            // switched.
            var tempStoragePath = GitImplementor.TempStorageManager.TempStoragePath;
            var tempBufferPath = $"{tempStoragePath}\\buffer";
            var itemName = SourceControlHelper.IsRoot(this) ? new DirectoryInfo(GitImplementor.LocalPath).Name : Name;
            var itemBasePath = System.IO.Directory.GetParent(LocalPath).ToString();

            // Any buffer left from an earlier call is emptied and recreated.
            if (System.IO.Directory.Exists(tempBufferPath))
                IOHelper.CleanDirectory(tempBufferPath, true);

            System.IO.Directory.CreateDirectory(tempBufferPath);

            if (this is GitControlFile)
            {
                // A failed copy into the buffer returns false before any branch is switched.
                if (!IOHelper.CopyFile(LocalPath, $"{tempBufferPath}\\{itemName}", true))
                    return false;
            }
            else
            {
                if (!IOHelper.CopyDirectory(LocalPath, $"{tempBufferPath}\\{itemName}", true))
                    return false;

                // For the root item the copy holds the whole working copy; its .git folder and
                // .gitignore are removed so copying back does not overwrite the repository's
                // metadata or the active branch's ignore rules.
                if (System.IO.Directory.Exists($"{tempBufferPath}\\{itemName}\\.git") && SourceControlHelper.IsRoot(this))
                {
                    // Files under .git can be read-only, so their attributes are reset before the
                    // directory is deleted.
                    ClearReadOnlyDirectory($"{tempBufferPath}\\{itemName}\\.git");
                    IOHelper.DeleteDirectory($"{tempBufferPath}\\{itemName}\\.git", true);
                }

                if (System.IO.File.Exists($"{tempBufferPath}\\{itemName}\\.gitignore") && SourceControlHelper.IsRoot(this))
                {
                    System.IO.File.SetAttributes($"{tempBufferPath}\\{itemName}\\.gitignore", FileAttributes.Normal);
                    IOHelper.DeleteFile($"{tempBufferPath}\\{itemName}\\.gitignore");
                }
            }

            var previousBranchName = GitImplementor.Client.GetRepository().GetBranch();

            // Checkout replaces the working files with the active branch's versions; the buffer
            // copy is what keeps the edits made on the previous branch.
            GitImplementor.Client.Checkout().SetName(GitImplementor.Activebranch).Call();


            // The branch left behind, such as a temp_ branch, is deleted with force.
            if (previousBranchName != GitImplementor.Activebranch)
                GitImplementor.Client.BranchDelete().SetForce(true).SetBranchNames(previousBranchName).Call();

            // The item's parent folder may not exist on the active branch, so it is recreated
            // before copying back.
            if (!System.IO.Directory.Exists(itemBasePath))
                System.IO.Directory.CreateDirectory(itemBasePath);

            if (this is GitControlFile)
            {
                // A failed copy back returns false after the branch switch and deletion above have
                // already happened.
                if (!IOHelper.CopyFile($"{tempBufferPath}\\{itemName}", $"{itemBasePath}\\{itemName}", true))
                    return false;
            }
            else
            {
                if (!IOHelper.CopyDirectory($"{tempBufferPath}\\{itemName}", $"{itemBasePath}\\{itemName}", true))
                    return false;
            }

            // Unlike CommitItems, added and untracked paths are staged too, so files that existed
            // only on the previous branch enter the next commit.
            var changedOrUntrackedFilePaths = GetAllChangedAndUntrackedItems(GitImplementor.Client.Status().Call());

            if (this is GitControlFolder)
            {
                foreach (var filePath in changedOrUntrackedFilePaths)
                {
                    var itemCompletePath = PathHelper.Combine(GitImplementor.Root.LocalPath, filePath);
                    if ($"{System.IO.Directory.GetParent(itemCompletePath)}\\".StartsWith($"{LocalPath}\\",
                        StringComparison.OrdinalIgnoreCase))
                        GitImplementor.Client.Add().AddFilepattern(filePath).Call();
                }
            }

            if (this is GitControlFile)
            {
                var gitFriendlyItemPath = LocalPath.ToGitFriendlyPathString(GitImplementor.Root.LocalPath);
                if (changedOrUntrackedFilePaths.Contains(gitFriendlyItemPath))
                    GitImplementor.Client.Add().AddFilepattern(gitFriendlyItemPath).Call();
            }
            return true;
        }
        #endregion
    }
}
