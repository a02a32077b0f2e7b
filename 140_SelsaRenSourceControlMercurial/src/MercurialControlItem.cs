/*
 * Provides the Mercurial side of a general source control item model. Labels map to Mercurial
 * tags, renames to hg rename plus a commit, and a check-in to a commit followed by pull, merge and
 * push. An item can also be fetched at a given version into the working copy or into an outside
 * folder, and an interrupted merge can be rolled back. Check-in state that must outlive a single
 * call is kept in the repository itself, as two local tags marking a soft-reset and a hard-reset
 * changeset; the abort paths strip back to them and RemoveTempTags clears them. Most helpers open
 * their own Repository through MercurialImplementor.CreateRepository, and the version and label
 * lists are loaded lazily and cached in fields.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Mercurial.Enums;
using SelsaRen.SourceControl.Mercurial.Exceptions;
using SelsaRen.SourceControl.Mercurial.Properties;
using SelsaRen.SourceControl.Mercurial.Utils;
using SelsaRen.SourceControl.Mercurial.Utils.Extensions;
using Mercurial;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Environment = System.Environment;

namespace SelsaRen.SourceControl.Mercurial
{
    /// <summary>
    /// Abstract base for the file and folder items that CreateInstance builds; subclasses supply
    /// LocalPath and CopyItems, and the rest of the Mercurial behaviour lives here.
    /// </summary>
    public abstract class MercurialControlItem : SourceControlItem
    {
        #region Fields

        // Item's name
        protected string m_name;

        // Item's version
        protected MercurialControlVersion m_version;

        /// <summary>
        /// Read only when LoadVersions builds the version list, which receives it as a constructor
        /// argument.
        /// </summary>
        protected bool m_loadVersionsWithFollowRenames;

        #endregion Fields


        #region Properties

        /// <summary>
        /// A direct cast, so it throws InvalidCastException if the implementor passed to the
        /// constructor is not a MercurialControlImplementor.
        /// </summary>
        internal MercurialControlImplementor MercurialImplementor => (MercurialControlImplementor)Implementor;

        public override string Name
        {
            get
            {
                // The root item is addressed by the repository path '$'
                if (SourceControlHelper.IsRoot(this)) return "$";

                return m_name;
            }
        }

        public override ISourceControlVersion Version
        {
            get
            {
                CheckObsoleteStatus();
                // Load values only once
                return m_version ?? (m_version = GetCurrentVersion());
            }
        }

        public bool LoadVersionsWithFollowRenames
        {
            get => m_loadVersionsWithFollowRenames;
            set => m_loadVersionsWithFollowRenames = value;
        }

        /// <summary>
        /// Used throughout as this item's working-copy path: archive include pattern, status
        /// filter, rename source and copy source.
        /// </summary>
        public abstract string LocalPath { get; }
        #endregion Properties


        #region Construction

        internal MercurialControlItem(SourceControlImplementor implementor, ISourceControlFolder parent) : base(implementor, parent)
        {
        }

        #endregion Construction


        #region Methods

        #region Static methods

        /// <summary>
        /// Only File and Folder are accepted; any other ItemType throws InvalidArgumentException
        /// with the type in the message.
        /// </summary>
        internal static MercurialControlItem CreateInstance (string name, ItemType type, ISourceControlFolder parent, SourceControlImplementor inImplementor)
        {
            switch (type)
            {
                case ItemType.File:
                    return new MercurialControlFile(name, inImplementor, parent);
                case ItemType.Folder:
                    return new MercurialControlFolder(name, inImplementor, parent);
                default:
                    throw new InvalidArgumentException(Resources.ERROR_ITEM_TYPE, type);
            }
        }

        /// <summary>
        /// The root is always a folder, built from the repository's local path and given no parent.
        /// </summary>
        internal static MercurialControlItem CreateRootInstance(string localpath, SourceControlImplementor inImplementor)
        {
            return new MercurialControlFolder(localpath, inImplementor);
        }

        #endregion Static methods


        #region ISourceControlItem Members

        /// <summary>
        /// Rejects an empty comment, a working parent that is not a head, and a label name already
        /// present in the root's labels (exact, case-sensitive match). It then tags the given
        /// version's hash and runs CheckIn with ActionType.None. CommitChangesByState returns true
        /// for None, so the tag commit is pulled, merged and pushed like any other change. Finally
        /// the label list is reloaded.
        /// </summary>
        public override ISourceControlResponse AddLabel(string labelName, ISourceControlVersion version, string comment)
        {
            ISourceControlResponse response = new SourceControlResponse();

            try
            {
                if (string.IsNullOrEmpty(comment))
                {
                    response.AddError(Resources.EMPTY_COMMENT_ERROR);
                    return response;
                }

                // Creating the tag commits onto the working parent, so it is refused when that
                // parent is not one of the heads.
                SourceControlResponse branchStateResponse = CheckDefaultBranch(MercurialImplementor.CreateRepository());
                if (branchStateResponse.IsError)
                {
                    response.Join(branchStateResponse);
                    return response;
                }

                // Check for the existing label
                if (MercurialImplementor.Root.Labels.FirstOrDefault(l => l.Name.Equals(labelName)) != null)
                {
                    response.AddError(Resources.LABEL_IS_ALREADY_EXISTS, labelName);
                    return response;
                }

                // Add new label to the repository
                MercurialImplementor.CreateRepository().Tag(new TagCommand()
                    .WithTimeout(300)
                    .WithName(labelName)
                    .WithOverrideAuthor(MercurialImplementor.LoginName)
                    .WithRevision(new RevSpec(((MercurialControlVersion)version).Hash))
                    .WithReplaceExisting(true)
                    .WithMessage(comment));

                //Check-in a new label
                response = CheckIn(false, true, comment, ActionType.None);

                // The override below ignores these arguments; it reloads every tag from the
                // repository and sorts the result.
                RefreshLabels(string.Empty, DateTime.UtcNow, comment);
            }
            catch (Exception eX)
            {
                // Any exception, including an InvalidCastException when the version is not a
                // MercurialControlVersion, ends up in the response instead of propagating.
                Logger.Exception(eX);
                response.AddError(eX.Message);
            }

            return response;
        }

        /// <summary>
        /// Validates the request, moves the item with hg rename, and then checks in through the
        /// parent folder. Both the old and the new path lie under the parent's LocalPath, so the
        /// AddRemove status filter in CommitChangesByState sees the removed and the added entries
        /// together.
        /// </summary>
        public override ISourceControlResponse Rename(string newName, string comment)
        {
            var response = new SourceControlResponse();

            if (SourceControlHelper.IsRoot(this))
            {
                response.AddError(Resources.RENAME_ROOT_ERROR);
                return response;
            }

            // comment cannot be empty
            if (string.IsNullOrEmpty(comment))
            {
                response.AddError(Resources.EMPTY_COMMENT_ERROR);
                return response;
            }

            SourceControlResponse branchStateResponse = CheckDefaultBranch(MercurialImplementor.CreateRepository());
            if (branchStateResponse.IsError)
            {
                response.Join(branchStateResponse);
                return response;
            }

            response.Join(Rename(newName));

            // Rename stopped if an error occurred
            if (response.IsError) return response;
            
            // Parent is cast to MercurialControlItem, so the parent must come from this provider.
            response.Join(((MercurialControlItem)Parent).CheckIn(false, true, comment, ActionType.AddRemove));
            
            return response;
        }

        #region LockItem / UnlockItem / GetLatestVersion
        /// <summary>
        /// Locks are not modelled for Mercurial, so every item always reports as free.
        /// </summary>
        public override SourceControlLockStatus GetLockStatus(bool needRefresh)
        {
            return SourceControlLockStatus.Free;
        }

        /// <summary>
        /// Lists the merge-conflict entries through resolve. An empty list means no merge is in
        /// progress, and an error is returned. Otherwise every entry is marked resolved in one
        /// command.
        /// </summary>
        public ISourceControlResponse MarkResolved()
        {
            var response = new SourceControlResponse();
            var repository = MercurialImplementor.CreateRepository();
            var statusCommund = new ResolveCommand().WithAction(ResolveAction.ListResolved);
            var mergeConflictList = repository.Resolve(statusCommund).ToList();
            if (mergeConflictList.Any() == false)
            {
                response.AddError(Resources.MARK_RESOLVED_REPOSITORY_IS_NOT_IN_MERGE);
                return response;
            }
            repository.Resolve(new ResolveCommand().WithAction(ResolveAction.MarkResolved).WithSelectAll(true));
            return response;
        }

        #endregion LockItem / UnlockItem / GetLatestVersion

        #endregion ISourceControlItem Members


        #region Overrided methods
        /// <summary>
        /// Builds one label per repository tag, skipping the built-in 'tip'. Each tag costs a
        /// separate log query that looks up its changeset by name. Any failure is logged and
        /// rethrown, so the caller gets no partial list.
        /// </summary>
        protected override SourceControlLabelList LoadLabels()
        {
            var labelsList = new SourceControlLabelList(this);
            try
            {
                foreach (var tag in this.MercurialImplementor.CreateRepository().Tags())
                {
                    //Filter 'tip' tag
                    if (tag.Name == "tip") continue;

                    // First throws when the log returns nothing; that exception reaches the catch
                    // below and is rethrown.
                    Changeset log = this.MercurialImplementor.CreateRepository().Log(new LogCommand()
                        .WithAdditionalArgument($"-r \"{tag.Name}\"")
                        .WithDisplayRemoved()).First();
                    labelsList.Add(new MercurialControlLabel(tag, log));
                }
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
                throw;
            }

            return labelsList;
        }

        /// <summary>
        /// Builds the list for this item, passing the rename-following flag; exceptions are logged
        /// and then rethrown unchanged.
        /// </summary>
        protected override SourceControlVersionList LoadVersions()
        {
            try
            {
                return new MercurialControlVersionList(this, m_loadVersionsWithFollowRenames);
            }
            catch (Exception eX)
            {
                Logger.Exception(eX);
                throw;
            }
        }

        /// <summary>
        /// No lock data is queried: the fields are set to the free state and flagged as loaded.
        /// </summary>
        protected override void LoadLockInfo()
        {
            m_lockComment = string.Empty;
            m_lockStatus = SourceControlLockStatus.Free;
            m_lockedBy = string.Empty;
            m_isLockInfoLoaded = true;
        }

        /// <summary>
        /// Replaces the cached labels with a fresh load and sorts them in place.
        /// </summary>
        protected override void RefreshLabels(string name, DateTime dateTime, string comment)
        {
            m_labels = LoadLabels();
            // Sort the labels by date
            m_labels.Sort();
        }
        #endregion Overrided methods

        #region protected methods

        // ISourceControlItem interface
        protected ISourceControlResponse CheckIn(bool keepLock, bool recursive, string comment, ActionType state, int timeout = 10)
        {
            // Rejects an empty comment, keepLock set to true, and recursive set to false. It then
            // blocks on unresolved conflicts, finishes any interrupted unshelve, makes sure the
            // working parent is a head, commits, pulls and merges until nothing is incoming,
            // pushes, clears the temporary tags and unshelves. The timeout is applied only to the
            // push command.
            SourceControlResponse response = new SourceControlResponse();

            if (string.IsNullOrEmpty(comment))
            {
                response.AddError(Resources.EMPTY_COMMENT_ERROR);
                return response;
            }

            if (keepLock)
            {
                response.AddError(Resources.CHECKIN_WITH_LOCK_FAILED);
                return response;
            }

            if (!recursive)
            {
                response.AddError(Resources.CHECKIN_WITHOUT_RECURSIVE_FAILED);
                return response;
            }
            
            Repository repository = MercurialImplementor.CreateRepository();

            // Do not allow to 'Check in', unless all unresolved conflicts are resolved
            var unresolvedConflictsResponse = CheckUnresolvedConflicts(repository);
            // CheckUnresolvedConflicts reports conflicts as a warning, never as an error, so the
            // warning flag is what stops the check-in here.
            if (unresolvedConflictsResponse.IsWarning)
            {
                Implementor.Root.Refresh(true);
                return unresolvedConflictsResponse;
            }
            
            #region Continue to unstash if exists
            // When an interrupted unshelve was pending, continuing it is all this call does. It
            // returns an empty response, so nothing is committed or pushed until the next
            // check-in.
            if (ContinueUnstash(repository))
            {
                Implementor.Root.Refresh(true);
                return response;
            }
            #endregion

            // Check if HEAD (can be HEAD or detached) state is reachable from default branch
            if (CheckDefaultBranch(repository).IsError
                && !FromDetachedToMaster(repository, comment))
            {
                // Reached only when the working parent is not a head and FromDetachedToMaster also
                // failed. The relocation is attempted only in the non-head case, because of the
                // short-circuit.
                response.AddError(Resources.CHECKIN_FROM_DETACHED_HEAD_FAILED);
                return response;
            }

            // Commit all changes (if there are changes only) and pull/update/stash/merge operations (if 'Get Latest Version' was triggered before)
            Logger.Info(Resources.LOGGER_CHECKIN_COMMIT_CHANGES);
            // Order matters because of short-circuiting. A pending merge commit is made first,
            // then the requested changes. Outgoing changesets are the fallback when nothing new
            // was committed but earlier local commits still wait to be pushed. With
            // ActionType.None the second test is always true, so the label path never falls into
            // the "nothing to check in" branch.
            if (CommitResolved(repository, comment) || CommitChangesByState(comment, state) || repository.Outgoing(MercurialImplementor.AuthenticateCommand(new OutgoingCommand())).Any())
            {
                // Pulls repeatedly until the remote has nothing new. An error or warning from any
                // round, such as unresolved merge conflicts, ends the check-in with the temporary
                // tags still in place for a later abort.
                while (repository.Incoming(MercurialImplementor.AuthenticateCommand(new IncomingCommand())).Any())
                {
                    Logger.Info(Resources.LOGGER_CHECKIN_PULL);

                    var pullMergeResponse = PullWithMerge(repository, comment);
                    if (pullMergeResponse.IsError || pullMergeResponse.IsWarning)
                    {
                        Implementor.Root.Refresh(true);
                        return pullMergeResponse;
                    }
                }
            }
            else
            {
                response.AddError(Resources.CHECKIN_NOTHING_TO_CHECKIN);
                return response;
            }

            try
            {
                // A failed refresh only adds a warning; the push still runs.
                MercurialImplementor.Root.Refresh(true);
            }
            catch (Exception eX)
            {
                Logger.Exception(eX);
                response.AddWarning(Resources.REFRESH_AFTER_CHECKIN_FAILED, eX.Message);
            }


            try
            {
                Logger.Info(Resources.LOGGER_CHECKIN_PUSH);
                // Pushes to the configured RemoteUrl.
                repository.Execute(MercurialImplementor.AuthenticateCommand(new PushCommand().WithTimeout(timeout).WithDestination(MercurialImplementor.RemoteUrl)));
            }
            catch (Exception eX)
            {
                Logger.Exception(eX);
                response.AddError(Resources.CHECKIN_PUSH_ERROR, eX.Message);
                // Returning here skips RemoveTempTags, so the reset tags remain and
                // CheckIsPushCompleted will report the push as incomplete.
                return response;
            }

            // Remove temporary tags if unstash was activated before
            RemoveTempTags(repository);

            #region Unstash
            // Restores anything PullWithMerge shelved before merging; any error raised by the
            // unshelve is absorbed inside UnstashChanges.
            response.Join(UnstashChanges(repository));
            #endregion

            return response;
        }

        /// <summary>
        /// Unshelves without the default merge tool and deletes every shelve. Every file Status
        /// then reports as untracked is passed to a single forget command, and the tree is
        /// refreshed. On failure, unresolved conflicts are returned as a warning; otherwise the
        /// exception is logged unless its message holds the "no shelve" marker. In every other case
        /// the result is an empty response.
        /// </summary>
        protected ISourceControlResponse UnstashChanges(Repository repository)
        {
            try
            {
                Logger.Info(Resources.LOGGER_CHECKIN_UNSTASH);
                repository.Execute(new MercurialUnshelveCommand().WithoutDefaultMergeTool());

                repository.Execute(new MercurialShelveCommand().CleanAllShelvedChanges());

                var untrackedFiles = repository.Status().Where(f => f.State == FileState.Untracked);
                var forgetCommand = new ForgetCommand();
                foreach (var file in untrackedFiles)
                {
                    forgetCommand.WithPath(file.Path);
                }
                repository.Forget(forgetCommand);

                Implementor.Root.Refresh(true);

                Logger.Info(Resources.LOGGER_UNSTASH_SUCCESS);
            }
            catch (Exception exception)
            {
                var unresolvedConflictsResponse = CheckUnresolvedConflicts(repository);
                if (unresolvedConflictsResponse.IsWarning)
                {
                    Implementor.Root.Refresh(true);
                    return unresolvedConflictsResponse;
                }

                // The "no shelve found" failure is normal when nothing was shelved, so only other
                // messages are logged as exceptions.
                if (!exception.Message.Contains(Constants.STASH_NOT_FOUND_EXMESSAGE))
                    Logger.Exception(exception);
                Logger.Info(Resources.LOGGER_NOTHING_TO_UNSTASH);
            }
            return new SourceControlResponse();
        }

        // ISourceControlFile and ISourceControlFolder interface
        protected ISourceControlResponse GetByVersion(string versionName, string localPath, bool recursive, bool overwrite)
        {
            // Has two modes. When localPath lies inside the working copy, the whole working copy
            // is updated to versionName; this needs recursive set, and needs overwrite if the tree
            // is dirty. When localPath is outside it, this item is archived at that revision into
            // a fresh temp folder and copied to the destination by the subclass. Both modes end
            // with a refresh.
            var response = new SourceControlResponse();

            var repository = MercurialImplementor.CreateRepository();

            if (!PathValidator.IsExternalPath(localPath, MercurialImplementor.LocalPath))
            {
                if (!recursive)
                {
                    response.AddError(Resources.GET_BY_VERSION_WITHOUT_RECURSIVE_FAILED);
                    return response;
                }

                if (!IsRepositoryClean())
                {
                    if (!overwrite)
                    {
                        response.AddError(Resources.GET_BY_VERSION_WITHOUT_OVERWRITE_FAILED);
                        return response;
                    }

                    // Overwrite discards every tracked change in the whole working copy, not just
                    // this item's, and the purge then deletes untracked files.
                    repository.Revert(".", new RevertCommand().WithAdditionalArgument("--all"));
                    repository.Execute(new MercurialPurgeCommand()); //Remove untracked files
                }

                // Moves the entire working copy to the revision, whichever item the call was made
                // on.
                repository.Update(new RevSpec(versionName));
            }
            else
            {
                response.Join(PathValidator.ValidateDestination(localPath, Name, overwrite));

                if (response.IsError)
                {
                    response.AddError(Resources.GET_BY_VERSION_FAILED);
                    return response;
                }

                // Create temp dir, load folder content for the specified version to temp folder
                var tempStorageFolder = PathHelper.Combine(MercurialImplementor.TempStorageManager.TempStoragePath, Guid.NewGuid().ToString());

                var archiveCommand = new ArchiveCommand()
                    .WithIncludePattern(LocalPath)
                    .WithDestination(tempStorageFolder)
                    .WithAdditionalArgument($"--rev {versionName}");

                repository.Archive(archiveCommand);

                // Copy the loaded content to the destination path
                if (!CopyItems(recursive, overwrite, localPath, tempStorageFolder))
                {
                    // The temp folder below is still deleted after a failed copy.
                    response.AddError(Resources.GET_BY_VERSION_COPY_FAILED);
                }

                // Delete temp folder
                Directory.Delete(tempStorageFolder, true);
            }

            Refresh(true);

            return response;
        }

        /// <summary>
        /// Subclasses copy from tempStorageFolder to localPath and return false to signal failure,
        /// which the caller turns into a copy error.
        /// </summary>
        protected abstract bool CopyItems(bool recursive, bool overwrite, string localPath, string tempStorageFolder);

        /// <summary>
        /// Collects the entries resolve marks as Unresolved and returns them as one warning with a
        /// newline after each path; for example, a.txt and src/b.cs give "a.txt\nsrc/b.cs\n". No
        /// conflicts yields an empty response.
        /// </summary>
        protected SourceControlResponse CheckUnresolvedConflicts(Repository repository)
        {
            var response = new SourceControlResponse();

            var unresolvedConflicts = repository.Resolve(new ResolveCommand().WithAction(ResolveAction.ListResolved)).Where(c => c.State == MergeConflictState.Unresolved).ToList();
            if (unresolvedConflicts.Any())
            {
                var sb = new StringBuilder(string.Empty);
                foreach (var unresolvedConflict in unresolvedConflicts)
                {
                    if (unresolvedConflict.State == MergeConflictState.Unresolved)
                        sb.Append($"{unresolvedConflict.Path}\n");
                }
                response.AddWarning(Resources.CHECKIN_UNRESOLVED_CONFLICTS_FAILED, sb.ToString());
            }

            return response;
        }

        /// <summary>
        /// Looks up each reset tag by name with hg log. When a tag does not exist, the log call
        /// throws and the changeset is treated as null. If either tag is present, a check-in did
        /// not finish its push, and an error is returned.
        /// </summary>
        protected SourceControlResponse CheckIsPushCompleted(Repository repository)
        {
            var response = new SourceControlResponse();

            Changeset hardResetTag;
            try
            {
                hardResetTag = repository.Log(new LogCommand().WithAdditionalArgument($"-r \"{Constants.HARD_RESET_TAG}\"")
                        .WithDisplayRemoved())
                    .First();
            }
            catch (Exception)
            {
                hardResetTag = null;
            }

            Changeset softResetTag;
            try
            {
                softResetTag = repository.Log(new LogCommand().WithAdditionalArgument($"-r \"{Constants.SOFT_RESET_TAG}\"")
                        .WithDisplayRemoved())
                    .First();
            }
            catch (Exception)
            {
                softResetTag = null;
            }

            if (softResetTag != null || hardResetTag != null)
            {
                response.AddError(Resources.CHECKIN_INCOMPLETE_PUSH);
            }

            return response;
        }

        /// <summary>
        /// Despite the name, this checks whether the changeset identified as the current working
        /// parent is one of the repository heads, and adds a detached-head error otherwise. When
        /// heads cannot be listed the response stays empty.
        /// </summary>
        protected SourceControlResponse CheckDefaultBranch(Repository repository)
        {
            var response = new SourceControlResponse();

            var currentChangeset = repository.Log(new LogCommand().WithRevision(repository.Identify()).WithDisplayRemoved()).First();
            IEnumerable<Changeset> heads;
            try
            {
                heads = repository.Heads();
            }
            catch (Exception)
            {
                //Can't detect heads, repository is not initialized yet.
                return response;
            }

            if (!heads.Any(c => c.Hash.Equals(currentChangeset.Hash)))
            {
                response.AddError(Resources.DETACHED_HEAD_ERROR);
            }
            return response;
        }

        /// <summary>
        /// First tries to abort an in-progress unshelve and remove all shelves. If that throws, it
        /// rolls back a check-in using the reset tags. Any failure in the rollback, including a
        /// missing tag, becomes an undo-checkout error naming this item's path.
        /// </summary>
        protected SourceControlResponse AbortMerge(Repository repository)
        {
            var response = new SourceControlResponse();
            try
            {
                try
                {
                    repository.Execute(new MercurialUnshelveCommand().Abort());

                    repository.Execute(new MercurialShelveCommand().CleanAllShelvedChanges());
                }
                catch (Exception)
                {
                    // Both lookups must run before RemoveTempTags below, because the tags are the
                    // only record of which changesets to strip; First throws if a tag is missing.
                    var hardResetTag = repository.Log(new LogCommand().WithAdditionalArgument($"-r \"{Constants.HARD_RESET_TAG}\"").WithDisplayRemoved()).First();
                    var softResetTag = repository.Log(new LogCommand().WithAdditionalArgument($"-r \"{Constants.SOFT_RESET_TAG}\"").WithDisplayRemoved()).First();

                    // Tags are cleared before stripping, so a failed strip does not leave stale
                    // markers that would block later renames.
                    RemoveTempTags(repository);

                    //Transition from current state to softResetTag
                    repository.Update(new UpdateCommand()
                        .WithRevision(new RevSpec(softResetTag.Hash))
                        .WithClean(true));

                    //Transitional point
                    ResetCommits(true, hardResetTag);

                    // The hard-tagged changeset is stripped with the flag set, then the
                    // soft-tagged one with it cleared; ResetCommits only logs failures, so the
                    // rollback continues either way.
                    ResetCommits(false, softResetTag);
                   

                    repository.Execute(new MercurialPurgeCommand()); //Remove untracked files

                    foreach (var modifiedCommit in repository.Status().Where(f => f.State == FileState.Modified))
                    {
                        RevertLocalChanges(repository, modifiedCommit.Path);
                    }

                    // The response is ignored; shelved changes are restored on a best-effort
                    // basis.
                    UnstashChanges(repository);
                }
            }
            catch (Exception exception)
            {
                response.AddError(Resources.UNDO_CHECKOUT_ERROR, LocalPath, exception.Message);
            }

            return response;
        }

        /// <summary>
        /// The same rollback as the tag branch of AbortMerge, except that the caller supplies the
        /// changesets. Either may be null and is then skipped, and the working copy is not updated
        /// to the soft-reset changeset first.
        /// </summary>
        protected SourceControlResponse AbortCompletedMerge(Repository repository, Changeset hardReset, Changeset softReset)
        {
            var response = new SourceControlResponse();
            try
            {
                RemoveTempTags(repository);

                if (hardReset != null)
                {
                    ResetCommits(true, hardReset);
                }

                if(softReset != null)
                {
                    ResetCommits(false, softReset);
                }

                repository.Execute(new MercurialPurgeCommand()); //Remove untracked files

                foreach (var modifiedCommit in repository.Status().Where(f => f.State == FileState.Modified))
                {
                    RevertLocalChanges(repository, modifiedCommit.Path);
                }
                
                UnstashChanges(repository);
            }
            catch (Exception exception)
            {
                response.AddError(Resources.UNDO_CHECKOUT_ERROR, LocalPath, exception.Message);
            }
            return response;
        }

        /// <summary>
        /// Reverts one path without writing backup files. A failure whose message says the file has
        /// no changes is ignored; any other failure propagates.
        /// </summary>
        protected void RevertLocalChanges(Repository repository, string pathFilter)
        {
            try
            {
                repository.Revert(new RevertCommand().WithName(pathFilter).WithSaveBackup(false));
            }
            catch (Exception exception)
            {
                if (!exception.Message.Contains(Constants.REVERTED_FILE_HAS_NO_CHANGES_EXMESSAGE))
                    throw;
            }
        }

        /// <summary>
        /// Opens its own repository and passes the hard flag through to the strip command.
        /// </summary>
        protected void ResetCommits(bool hard, Changeset commit)
        {
            var repository = MercurialImplementor.CreateRepository();
            try
            {
                repository.Execute(new MercurialStripCommand(commit.Hash, hard));
            }
            catch (Exception ex)
            {
                //It's not a critical error, repository will be reverted to previous state.
                Logger.Error(Resources.RESET_COMMITS_ERROR, ex.Message);
            }
        }

        /// <summary>
        /// Returns whether there is something to push for this state. ActionType.None returns true
        /// without committing. AddRemove selects untracked, missing, added and removed entries
        /// under LocalPath. Any other state is matched against FileState by integer value, so the
        /// two enums must agree numerically. An empty selection returns false; otherwise the
        /// selected paths are committed and the soft-reset tag is set.
        /// </summary>
        private bool CommitChangesByState(string comment, ActionType state)
        {
            if (state == ActionType.None)
            {
                return true;
            }

            var repository = MercurialImplementor.CreateRepository();

            // Get to be modified items
            var statuses = state == ActionType.AddRemove ? repository.Status(new StatusCommand()
                   .WithAdditionalArgument($"\"{LocalPath}\""))
                   .Where(f => f.State == FileState.Untracked || f.State == FileState.Missing || f.State == FileState.Added || f.State == FileState.Removed)
                   .ToList() : repository.Status(new StatusCommand()
                       .WithAdditionalArgument($"\"{LocalPath}\""))
                       .Where(f => (int)f.State == (int)state)
                       .ToList();

            if (!statuses.Any())
            {
                return false;
            }

            // Commit modified items to the repository
            var commitCommand = new CommitCommand()
                .WithTimeout(300)
                .WithOverrideAuthor(MercurialImplementor.LoginName)
                .WithMessage(comment);

            foreach (var status in statuses)
            {
                commitCommand.WithPath(status.Path);
            }

            repository.Commit(commitCommand);

            // The tag is added only if absent, so across retries it keeps pointing at the first
            // commit of an unfinished check-in.
            AddTempSoftResetTag(repository);

            return true;
        }

        /// <summary>
        /// Used when the working parent is not a head. It copies this item into
        /// TempStoragePath\buffer, moves the working copy to the latest version through the root,
        /// copies the item back, and commits it with addremove if the tree is dirty. For a root at
        /// D:\w\proj the copy goes to buffer\proj and back to D:\w\proj. Any failed copy or update
        /// returns false.
        /// </summary>
        private bool FromDetachedToMaster(Repository repository, string comment)
        {
            // Checkin with keeping unstaged changes
            string temporaryPath = $@"{MercurialImplementor.TempStorageManager.TempStoragePath}\buffer";
            // The root's own Name is "$", so the root uses the last segment of the repository
            // directory instead.
            string temporaryLocalPath = SourceControlHelper.IsRoot(this) ? new DirectoryInfo(MercurialImplementor.LocalPath).Name : Name;

            //Parent directory
            string parent = Directory.GetParent(LocalPath).ToString();

            // Clean buffer directory if exist
            if (Directory.Exists(temporaryPath))
            {
                // Leftovers from an earlier run are removed so they cannot mix into this copy.
                IOHelper.CleanDirectory(temporaryPath, true);
            }

            Directory.CreateDirectory(temporaryPath);

            bool isFile = this is MercurialControlFile;

            // Copy to temporary directory our folder from workspace
            if (isFile)
            {
                if (!IOHelper.CopyFile(LocalPath, $@"{temporaryPath}\{temporaryLocalPath}", true)) return false;
            }
            else
            {
                if (!IOHelper.CopyDirectory(LocalPath, $@"{temporaryPath}\{temporaryLocalPath}", true)) return false;
                // Only for the root, the snapshot's .hg directory, .hgignore and .hgtags are
                // removed so copying back into the working copy does not carry over the snapshot's
                // repository metadata.
                if (Directory.Exists($@"{temporaryPath}\{temporaryLocalPath}\.hg") && SourceControlHelper.IsRoot(this))
                {
                    // Deletes every file after clearing its attributes, so DeleteDirectory then
                    // only has the empty folder tree left to remove.
                    ClearReadOnlyDirectory($@"{temporaryPath}\{temporaryLocalPath}\.hg");
                    IOHelper.DeleteDirectory($@"{temporaryPath}\{temporaryLocalPath}\.hg", true);
                }
                if (File.Exists($@"{temporaryPath}\{temporaryLocalPath}\.hgignore") && SourceControlHelper.IsRoot(this))
                {
                    File.SetAttributes($@"{temporaryPath}\{temporaryLocalPath}\.hgignore", FileAttributes.Normal);
                    IOHelper.DeleteFile($@"{temporaryPath}\{temporaryLocalPath}\.hgignore");
                }
                if (File.Exists($@"{temporaryPath}\{temporaryLocalPath}\.hgtags") && SourceControlHelper.IsRoot(this))
                {
                    File.SetAttributes($@"{temporaryPath}\{temporaryLocalPath}\.hgtags", FileAttributes.Normal);
                    IOHelper.DeleteFile($@"{temporaryPath}\{temporaryLocalPath}\.hgtags");
                }
            }

            // Update to default branch
            if (MercurialImplementor.Root.GetLatestVersion(MercurialImplementor.LocalPath, true, true).IsError) return false;

            // Move local path to parent folder
            if (!Directory.Exists(parent)) Directory.CreateDirectory(parent);

            // Return back our unstaged content from temporary folder to repository
            if (isFile)
            {
                // The copy back happens after the update, so the snapshot overwrites the updated
                // files.
                if (!IOHelper.CopyFile($@"{temporaryPath}\{temporaryLocalPath}", $@"{parent}\{temporaryLocalPath}", true)) return false;
            }
            else
            {
                if (!IOHelper.CopyDirectory($@"{temporaryPath}\{temporaryLocalPath}", $@"{parent}\{temporaryLocalPath}", true)) return false;
            }

            // Check if the state is dirty
            if (IsRepositoryClean() == false)
            {
                //Mark item as added
                repository.Add(new AddCommand().WithPaths(new string[] { $@"{parent}\{temporaryLocalPath}" }));

                // Commits only the restored path, with addremove so new and deleted files inside
                // it are recorded.
                repository.Commit(new CommitCommand()
                    .WithTimeout(300)
                    .WithMessage(comment)
                    .WithOverrideAuthor(MercurialImplementor.LoginName)
                    .WithPath($@"{parent}\{temporaryLocalPath}")
                    .WithAddRemove(true));
            }

            return true;
        }

        /// <summary>
        /// Recursively clears attributes and deletes files only; the emptied directories remain for
        /// the caller to remove.
        /// </summary>
        private void ClearReadOnlyDirectory(string targetDir)
        {
            Directory.GetFiles(targetDir).ToList().ForEach(f =>
            {
                File.SetAttributes(f, FileAttributes.Normal);
                File.Delete(f);
            });
            Directory.GetDirectories(targetDir).ToList().ForEach(ClearReadOnlyDirectory);
        }

        /// <summary>
        /// Records the outgoing changesets before pulling, because a non-empty list means local
        /// commits have diverged from what is incoming. The pull updates the working copy. When
        /// there are no local commits that is enough. Otherwise a dirty tree is shelved, the heads
        /// are merged without a merge tool, and the merge is committed; unresolved conflicts
        /// instead set the hard-reset tag and return the conflict warning.
        /// </summary>
        private SourceControlResponse PullWithMerge(Repository repository, string comment)
        {
            var response = new SourceControlResponse();

            // Check if repository is changed before pull/update operations
            var outgoingBeforePullUpdate = repository.Outgoing(MercurialImplementor.AuthenticateCommand(new OutgoingCommand())).ToList();

            // Fetch all changesets from the remote repository and update the repository to tip
            try
            {
                repository.Execute(
                    MercurialImplementor.AuthenticateCommand(new PullCommand()
                        .WithTimeout(300)
                        .WithUpdate(true)
                        .WithSource(MercurialImplementor.RemoteUrl)));
            }
            catch (Exception eX)
            {
                Logger.Error(Resources.LOGGER_CHECKIN_PULL_ERROR);
                if (outgoingBeforePullUpdate.Any())
                {
                    // On a failed pull the last changeset in the outgoing list is stripped with
                    // the hard flag cleared.
                    ResetCommits(false, outgoingBeforePullUpdate.Last());
                }
                response.AddError(Resources.CHECKIN_PULL_ERROR, eX.Message);
                return response;
            }

            // Perform a merge tool and changes commit in case of repository changes appear between (Check In and Get Latest Version) operations
            if (outgoingBeforePullUpdate.Any())
            {
                try
                {
                    // Move changes to shelve in case of differences appear between pull/update
                    if (IsRepositoryClean() == false)
                    {
                        // Shelving with addremove moves both tracked changes and new files out of
                        // the way so the merge starts from a clean tree.
                        repository.Execute(new MercurialShelveCommand().WithAddRemove().WithoutDefaultMergeTool());
                    }
                }
                catch (Exception eX)
                {
                    Logger.Exception(eX);
                    response.AddError(Resources.CHECKIN_STASH_ERROR, eX.Message);
                    Implementor.Root.Refresh(true);

                    return response;
                }

                try
                {
                    Logger.Info(Resources.LOGGER_CHECKIN_MERGING);

                    // Without a merge tool, conflicting files are left marked unresolved rather
                    // than opened for interactive merging.
                    var mergeResult = repository.Merge(new MergeCommand().WithoutDefaultMergeTool());

                    //MergeResult.Unresolved
                    if (mergeResult == MergeResult.Unresolved)
                    {
                        // Do not commit modified files if 'unresolved conflicts' found!
                        var unresolvedConflictsResponse = CheckUnresolvedConflicts(repository);

                        //Save info about merge
                        AddTempHardResetTag(repository);
                        // The tag is set before returning so a later AbortMerge can find the other
                        // side of the merge.
                        return unresolvedConflictsResponse;
                    }

                    var commitCommand = new CommitCommand()
                        .WithTimeout(300)
                        .WithOverrideAuthor(MercurialImplementor.LoginName)
                        .WithMessage($"{Constants.MERGE_OPERATION}-{comment}");

                    // The message is MERGE_OPERATION, a hyphen, then the comment; a comment "fix"
                    // gives "<MERGE_OPERATION>-fix", matching CommitResolved.
                    repository.Commit(commitCommand);
                }
                catch (Exception eX)
                {
                    response.AddError(Resources.CHECKIN_MERGE_ERROR, eX.Message);
                    return response;
                }
            }

            return response;
        }

        /// <summary>
        /// Does nothing if the tag exists. Otherwise it takes the first changeset in the log that
        /// has the same left parent as the soft-tagged changeset but a different revision number,
        /// and tags it locally; for example, soft at rev 12 and a pulled rev 13 both with left
        /// parent 10 gives rev 13. Failures are only logged.
        /// </summary>
        private void AddTempHardResetTag(Repository repository)
        {
            var hardResetTag = repository.Tags().FirstOrDefault(t => t.Name.Equals(Constants.HARD_RESET_TAG));
            if (hardResetTag == null)
            {
                try
                {
                    var softResetTag = repository.Log(new LogCommand().WithAdditionalArgument($"-r \"{Constants.SOFT_RESET_TAG}\"")
                            .WithDisplayRemoved()).First();
                    var hardResetTagCommit = repository.Log(new LogCommand().WithDisplayRemoved()).FirstOrDefault(c => c.LeftParentRevision == softResetTag.LeftParentRevision
                    && c.RevisionNumber != softResetTag.RevisionNumber);
                    if (hardResetTagCommit != null)
                    {
                        repository.Tag(new TagCommand()
                            .WithName(Constants.HARD_RESET_TAG)
                            .WithOverrideAuthor(MercurialImplementor.LoginName)
                            .WithRevision(new RevSpec(hardResetTagCommit.Hash))
                            .WithIsLocal(true));
                    }
                }
                catch (Exception eX)
                {
                    Logger.Exception(eX);
                }
            }
        }

        /// <summary>
        /// Tags the current working parent, locally and only when the tag is absent.
        /// </summary>
        private void AddTempSoftResetTag(Repository repository)
        {
            var softResetTag = repository.Tags().FirstOrDefault(t => t.Name.Equals(Constants.SOFT_RESET_TAG));
            if (softResetTag == null)
            {
                repository.Tag(new TagCommand()
                    .WithName(Constants.SOFT_RESET_TAG)
                    .WithOverrideAuthor(MercurialImplementor.LoginName)
                    .WithIsLocal(true));
            }
        }

        /// <summary>
        /// Checks and removes each local tag separately, so having only one of them is handled.
        /// </summary>
        private void RemoveTempTags(Repository repository)
        {
            var softResetTag = repository.Tags().FirstOrDefault(t => t.Name.Equals(Constants.SOFT_RESET_TAG));
            if (softResetTag != null)
            {
                repository.Tag(new TagCommand()
                    .WithName(Constants.SOFT_RESET_TAG)
                    .WithIsLocal(true)
                    .Remove());
            }
            var hardResetTag = repository.Tags().FirstOrDefault(t => t.Name.Equals(Constants.HARD_RESET_TAG));
            if (hardResetTag != null)
            {
                repository.Tag(new TagCommand()
                    .WithName(Constants.HARD_RESET_TAG)
                    .WithIsLocal(true)
                    .Remove());
            }
        }

        /// <summary>
        /// When resolve lists any entry as resolved, commits the whole working copy with the merge
        /// message and returns true; otherwise it commits nothing and returns false.
        /// </summary>
        private bool CommitResolved(Repository repository, string comment)
        {
            var resolvedConflictsList = repository.Resolve(new ResolveCommand().WithAction(ResolveAction.ListResolved)).Where(c => c.State == MergeConflictState.Resolved).ToList();
            if (resolvedConflictsList.Any())
            {
                var commitCommand = new CommitCommand()
                    .WithTimeout(300)
                    .WithOverrideAuthor(MercurialImplementor.LoginName)
                    .WithMessage($"{Constants.MERGE_OPERATION}-{comment}");
                repository.Commit(commitCommand);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Moves the item to a sibling with the new name. It stops when the joined response is an
        /// error, which CheckIsPushCompleted adds while either reset tag exists. The conflict check
        /// contributes only warnings.
        /// </summary>
        private SourceControlResponse Rename(string newName)
        {
            var response = new SourceControlResponse();

            Repository repository = MercurialImplementor.CreateRepository();

            // Do not allow to 'Check in', unless all unresolved conflicts are resolved
            var unresolvedConflictsResponse = CheckUnresolvedConflicts(repository);
            unresolvedConflictsResponse.Join(CheckIsPushCompleted(repository));
            if (unresolvedConflictsResponse.IsError)
            {
                return unresolvedConflictsResponse;
            }

            // The new path is in the same parent folder; a parent at D:\w\src and name "lib" give
            // D:\w\src\lib.
            string newPath = Path.Combine(Parent.LocalPath, newName);

            // Equals is ordinal and case-sensitive, so a change of letter case alone passes this
            // check.
            if (LocalPath.Equals(newPath))
            {
                response.AddError(Resources.RENAME_ERROR_EQUAL_TO_OLD);
                return response;
            }

            // Only a directory at newPath is checked here.
            if (Directory.Exists(newPath))
            {
                response.AddError(Resources.ITEM_WITH_THIS_NAME_ALREADY_EXISTS);
                return response;
            }

            try
            {
                // Both paths are wrapped in quotes for the command line.
                repository.Rename(new RenameCommand()
                    .WithSource($"\"{LocalPath}\"")
                    .WithDestination($"\"{newPath}\""));
            }
            catch (Exception eX)
            {
                Logger.Exception(eX);
                response.AddError(Resources.RENAME_ITEM_ERROR, LocalPath, eX.Message);
                return response;
            }

            return response;
        }
        #endregion Protected methods


        #region Private methods

        /// <summary>
        /// Any entry at all returned by Status counts as dirty.
        /// </summary>
        protected bool IsRepositoryClean()
        {
            var repository = MercurialImplementor.CreateRepository();
            return !repository.Status().Any();
        }

        /// <summary>
        /// Returns true after continuing an interrupted unshelve. Either of the two "nothing in
        /// progress" messages returns false, and any other failure propagates to the caller.
        /// </summary>
        private bool ContinueUnstash(Repository repository)
        {
            try
            {
                repository.Execute(new MercurialUnshelveCommand().Continue());
                Logger.Info(Resources.LOGGER_CHECKIN_CHECK_UNSTASH_CONTINUE);
                return true;
            }
            catch (Exception eX)
            {
                if (eX.Message.Contains(Constants.UNSTASH_CONTINUE_NOT_UNDERWAY_EXMESSAGE) || eX.Message.Contains(Constants.UNSTASH_CONTINUE_NOT_INPROGRESS_EXMESSAGE))
                    return false;

                throw;
            }
        }

        /// <summary>
        /// Returns current version for item
        /// </summary>
        private MercurialControlVersion GetCurrentVersion()
        {
            // Searches the root's version list for the first version that touched this item. A
            // folder's relative path gets a trailing delimiter and is matched as a prefix, so
            // "src/lib/" does not match "src/library/x". Files, and folders with no prefix match,
            // need an exact path in AffectedFiles. If neither search matches, VersionException is
            // thrown.
            string relativePath;
            var versions = MercurialImplementor.Root.Versions;
            if (this is MercurialControlFolder)
            {
                // The root's local path plus a backslash is stripped to get a repository-relative
                // path, which is then normalized to the remote delimiter.
                relativePath = PathHelper.Normalize($"{LocalPath.Replace($"{MercurialImplementor.LocalPath}\\", string.Empty)}\\", PathNormalizeType.RemoteDelimiter);
                foreach (MercurialControlVersion version in versions)
                {
                    if (version.AffectedFiles.Any(f => f.StartsWith(relativePath)))
                    {
                        return version;
                    }
                }
            }

            relativePath = PathHelper.Normalize(LocalPath.Replace($"{MercurialImplementor.LocalPath}\\", string.Empty), PathNormalizeType.RemoteDelimiter);
            foreach (MercurialControlVersion version in versions)
            {
                if (version.AffectedFiles.Contains(relativePath))
                {
                    return version;
                }
            }

            throw new VersionException(Resources.UNABLE_TO_LOAD_VERSIONS, RepositoryPath);
        }
        #endregion Private methods


        #region ISourceControlItem members
        /// <summary>
        /// Generate string representation of MercurialControlItem object.
        /// </summary>
        /// <param name="alignPosition">position from the begining of string to align first tab character</param>
        /// <param name="paramName">Name of parameter that holds object implements the interface</param>
        /// <returns></returns>
        public override string ToString(int alignPosition, string paramName)
        {
            // int.MaxValue is refused because the nested lists are printed at alignPosition + 1.
            if (alignPosition == int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("alignPosition",
                    Resources.TOSTRING_OUTOFRANGE_ERROR);
            }

            string align = StringHelper.GetMultiTabString(alignPosition);
            StringBuilder b = new StringBuilder();

            b.AppendFormat("{0}>>>>> Common item debug info\n", align);
            b.AppendFormat("\t{0}Parameter name : '{1}'\n", align, paramName);
            b.AppendFormat("\t{0}Name : '{1}'\n", align, Name);
            b.AppendFormat("\t{0}>>>>> Repository debug info\n", align);
            b.AppendFormat("\t\t{0}LocalPath : '{1}'\n", align, GetLocalPath());
            b.AppendFormat("\t{0}<<<<< Repository debug info\n", align);

            // Versions and labels are printed only if already loaded; this method never triggers a
            // load.
            if (m_versions == null)
                b.AppendFormat("\t{0}Version info is NOT loaded\n", align);
            else
                b.Append(m_versions.ToString(alignPosition + 1, "SourceSafeControlItem.versions"));

            if (m_labels == null)
                b.AppendFormat("\t{0}Label info is NOT loaded\n", align);
            else
                b.Append(m_labels.ToString(alignPosition + 1, "SourceSafeControlItem.labels"));

            b.AppendFormat("{0}<<<<< Common item debug info\n", align);

            return b.ToString();
        }
        #endregion

        /// <summary>
        /// Traces entry and exit around CleanState; the finally block writes the exit traces even
        /// when CleanState throws.
        /// </summary>
        public override void Invalidate()
        {
            string almErrorMsg = $"RepositoryPath '{RepositoryPath}'";

            Logger.Trace("", "void Invalidate() [MercurialControlItem]");
            Logger.Trace(almErrorMsg);

            try
            {
                CleanState();
            }
            finally
            {
                Logger.Trace(almErrorMsg);
                Logger.Trace("", "void Invalidate() [MercurialControlItem]");
            }
        }
        #endregion
    }
}
