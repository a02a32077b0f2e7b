/*
 * Presents a Mercurial working copy as a tree of folder nodes that the shared source-control
 * interfaces can drive. Get and check-out operations pull from the remote and update the working
 * copy. Undo either aborts a pending or completed merge or reverts local edits. Add and delete
 * operations change files on disk, stage them with hg add or remove, and then commit through
 * CheckIn. Each mutating operation runs its checks first: the commit comment, the default branch,
 * unresolved conflicts and unpushed work. Only the root stores a local path; every other folder
 * builds its path from its parent, and Refresh rebuilds the child list, versions and labels.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Actions;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Mercurial.Enums;
using SelsaRen.SourceControl.Mercurial.Properties;
using SelsaRen.SourceControl.Mercurial.Utils;
using SelsaRen.SourceControl.Mercurial.Utils.Extensions;
using Mercurial;

namespace SelsaRen.SourceControl.Mercurial
{
    /// <summary>
    /// Folder node in the Mercurial-backed item tree. Each operation opens its own repository
    /// handle through MercurialImplementor.CreateRepository instead of keeping one, so every call
    /// sees the current state on disk.
    /// </summary>
    public class MercurialControlFolder : MercurialControlItem, ISourceControlFolder
    {
        #region Private properties

        /// <summary>
        /// Holds a local path only for the root folder, where SetLocalPath keeps it. For every
        /// other folder it stays empty, and GetLocalPath ignores it.
        /// </summary>
        private string m_rootlocalPath;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds a child folder from its name alone; its local path is worked out from the parent
        /// each time it is read.
        /// </summary>
        internal MercurialControlFolder(string name, SourceControlImplementor implementor,
            ISourceControlFolder parent) : base(implementor, parent)
        {
            // Version history for folders is loaded with rename following turned on.
            m_loadVersionsWithFollowRenames = true;
            m_name = name;
        }

        /// <summary>
        /// Builds the tree's top folder with no parent; SetLocalPath keeps the given path only if
        /// SourceControlHelper.IsRoot treats this folder as root.
        /// </summary>
        internal MercurialControlFolder(string localpath, SourceControlImplementor implementor)
            : base(implementor, null)
        {
            m_loadVersionsWithFollowRenames = true;
            SetLocalPath(localpath, false);
        }
        #endregion

        #region ISourceControlFolder implementation

        /// <summary>
        /// Get the repository locally
        /// </summary>
        /// <param name="setLock">Not supported</param>
        /// <param name="recursive">Not supported</param>
        /// <param name="comment">Not supported</param>
        /// <param name="overwrite">Overwrites the local changes :TRUE; or blocks the action :FALSE</param>
        /// <param name="timeoutSeconds">The timeout of the action</param>
        /// <returns>Error details if there were </returns>
        public ISourceControlResponse CheckOut(bool setLock, bool recursive, string comment, bool overwrite, int timeoutSeconds = 10)
        {
            // Steps run in a fixed order: stop if unpushed changesets exist, return early when
            // nothing is incoming, guard local edits, then pull, update and refresh.
            var response = new SourceControlResponse();
            var repo = MercurialImplementor.CreateRepository();
            //Are there any outgoing commits?
            var outgoingCommits = repo.Outgoing((OutgoingCommand)MercurialImplementor.AuthenticateCommand(new OutgoingCommand()));
            if (outgoingCommits.Any())
            {
                response.AddWarning(Resources.SYNCHRHONIZE_REPOSITORIES);
                return response;
            }

            //Are there any incoming commits?
            var incomingResult = repo.Incoming((IncomingCommand)MercurialImplementor.AuthenticateCommand(new IncomingCommand()));
            // With nothing incoming, the only remaining work is to get back onto the default
            // branch when CheckDefaultBranch reports an error; GetLatestVersion on the root path
            // does that with overwrite on.
            if (!incomingResult.Any())
            {
                //Have we fallen off of the default branch? (i.e. the successfully fetched tip is the same branch as the local repo?)
                if (CheckDefaultBranch(repo).IsError)
                {
                    //Switch to the default branch
                    return GetLatestVersion(MercurialImplementor.Root.LocalPath, true, true);
                }
                // Nothing to pull and already on the default branch: the empty response counts as
                // success.
                return response;
            }

            //Merge conflict handling
            if (!IsRepositoryClean())
            {
                // A dirty working copy blocks the check-out unless overwrite is set; with
                // overwrite, every local change is reverted with --all before the pull.
                if (!overwrite)
                {
                    response.AddError(Resources.CHECKOUT_WITHOUT_OVERWRITE_FAILED);
                    return response;
                }
                //We are overwriting, remove all local changes
                repo.Revert(".", new RevertCommand().WithTimeout(timeoutSeconds).WithAdditionalArgument("--all"));
            }

            // The pull is authenticated and uses the caller's timeout, which defaults to 10
            // seconds; the update that follows has no timeout and skips the default merge tool.
            repo.Execute(MercurialImplementor.AuthenticateCommand(new PullCommand().WithTimeout(timeoutSeconds).WithSource(MercurialImplementor.RemoteUrl)));
            repo.Update(new UpdateCommand().WithoutDefaultMergeTool());

            // The tree is reloaded after the update so the items match the new working copy; a
            // failure here is returned as an error instead of being thrown.
            try
            {
                Refresh(true);
            }
            catch (Exception e)
            {
                response.AddError(Resources.REFRESH_AFTER_CHECKOUT_FAILED, SelsaRen.Common.SourceControl.Helpers.ExceptionHelper.GetExceptionInfo(e));
                return response;
            }

            return response;
        }

        /// <summary>
        /// Get the repository locally
        /// </summary>
        /// <param name="recursive">Not supported</param>
        /// <param name="overwrite">Overwrites the local changes :TRUE; or blocks the action :FALSE</param>
        /// <returns>Error details if occurred</returns>
        public ISourceControlResponse Get(bool recursive, bool overwrite)
        {
            // Runs a check-out with no lock, an empty comment and the default 10-second timeout.
            // On failure it appends GET_FAILED to the check-out's own errors.
            var response = CheckOut(false, recursive, string.Empty, overwrite);
            if (response.IsError)
            {
                response.AddError(Resources.GET_FAILED);
            }

            return response;
        }

        /// <summary>
        /// Undo checkouts and changes
        /// </summary>
        /// <param name="action">Undo checkout action</param>
        /// <param name="recursive">Undo checkouts recursively</param>
        /// <returns>Error details if occurred</returns>
        public ISourceControlResponse UndoCheckOut(SourceControlUndoCheckoutAction action, bool recursive)
        {
            // Undo runs in three stages, and the first that applies returns: abort an unresolved
            // merge, abort a completed merge marked by the reset tags, or act on local edits
            // according to the action.
            var response = new SourceControlResponse();
            var repo = MercurialImplementor.CreateRepository();

            //If there is an unresolved merge conflict
            //e.g. two changesets modified the same table
            //or there were local changes that merge conflicted with some upcoming changes
            if (repo.Resolve(new ResolveCommand().WithAction(ResolveAction.ShowUnresolved)).Any())
            {
                //Abort the unresolved merge conflict
                response.Join(AbortMerge(repo));

                //Update the UI
                MercurialImplementor.Root.Refresh(true);
                // Returning here skips the tag lookup and the revert, so one call handles only the
                // unresolved merge.
                return response;
            }

            //Check if there is a 'completed' merge conflict result
            Changeset pullResult, updateResult;
            // Looks up the changeset carrying HARD_RESET_TAG. If the log call throws or finds
            // nothing, First throws, and the tag is treated as absent.
            try
            {
                pullResult = repo.Log(new LogCommand().WithAdditionalArgument(string.Format("-r \"{0}\"", Utils.Constants.HARD_RESET_TAG)).WithDisplayRemoved()).First();
            }
            catch (Exception)
            {
                pullResult = null;
            }

            // Same lookup for SOFT_RESET_TAG, with a null result when it is missing.
            try
            {
                updateResult = repo.Log(new LogCommand().WithAdditionalArgument(string.Format("-r \"{0}\"", Utils.Constants.SOFT_RESET_TAG)).WithDisplayRemoved()).First();
            }
            catch (Exception)
            {
                updateResult = null;
            }

            //Abort the enclompassing super-commit
            if (pullResult != null || updateResult != null)
            {
                // Either tag is enough to start an abort of the completed merge; the changesets
                // found, possibly one of them null, are handed on as they are.
                response.Join(AbortCompletedMerge(repo, pullResult, updateResult));
                //Update the UI
                MercurialImplementor.Root.Refresh(true);
                return response;
            }

            //Undo checkout of the current changes
            var path = recursive
                ? string.Format("\"{0}\"", LocalPath)
                : string.Format("\"{0}\\*.*\"", LocalPath);

            // The path passed on is quoted LocalPath when recursive, or LocalPath plus "\*.*"
            // otherwise. For example, C:\w\Tables becomes "C:\w\Tables" or "C:\w\Tables\*.*".
            // Revert and Delete both pass it to RevertLocalChanges in the same way.
            switch (action)
            {
                case SourceControlUndoCheckoutAction.Revert:
                    RevertLocalChanges(repo, path);
                    break;
                // Leave changes nothing and returns an empty, successful response.
                case SourceControlUndoCheckoutAction.Leave:
                    //Returning to trigger the refresh for the item
                    return response;
                case SourceControlUndoCheckoutAction.Delete:
                    RevertLocalChanges(repo, path);
                    break;
                // Any other enum value gives an error, and nothing on disk is touched.
                default:
                    response.AddError(Resources.UNDO_CHECKOUT_INVALID_ACTIONTYPE);
                    return response;
            }

            return response;
        }

        /// <summary>
        /// Push local changes to the remote repository
        /// </summary>
        /// <param name="keepLock">Not supported</param>
        /// <param name="recursive">Not supported</param>
        /// <param name="comment">A commit message</param>
        /// <returns>Error details if occurred</returns>
        public ISourceControlResponse CheckIn(bool keepLock, bool recursive, string comment)
        {
            // Commits with the change kind set to Modified; the add and delete paths call the same
            // overload with Added or Removed.
            return CheckIn(keepLock, recursive, comment, ActionType.Modified);
        }

        /// <summary>
        /// Get folders from repository by label
        /// </summary>
        /// <param name="labelName">The name of the label</param>
        /// <param name="localPath">Local location for the virtual repository... scratchpad</param>
        /// <param name="recursive">Not supported</param>
        /// <param name="overwrite">Overwrites the local changes :TRUE; or blocks the action :FALSE</param>
        /// <returns>Error details if occurred</returns>
        public ISourceControlResponse GetByLabel(string labelName, string localPath, bool recursive, bool overwrite)
        {
            // Looks up the label among the repository's tags and fetches the working copy at that
            // tag's revision.
            var repo = MercurialImplementor.CreateRepository();

            //Check if the relevant tag exists
            var tags = repo.Tags();
            if (tags.Any())
            {
                // Tag names are compared case-insensitively, and the first match wins; its
                // revision number is formatted with the invariant culture for the string-based
                // GetByVersion overload.
                var firstOrDefaultTag = tags.FirstOrDefault((t)=>t.Name.Equals(labelName, StringComparison.OrdinalIgnoreCase));
                if (firstOrDefaultTag != null)
                {
                    return GetByVersion(firstOrDefaultTag.RevisionNumber.ToString(CultureInfo.InvariantCulture), localPath, recursive, overwrite);
                }
            }

            // An error response is returned when the repository has no tags or no tag matches.
            var response = new SourceControlResponse();
            response.AddError(Resources.GET_FAILED);
            return response;
        }

        /// <summary>
        /// Get folders from repository by label
        /// </summary>
        /// <param name="version">Version of the item</param>
        /// <param name="localPath">Local location for the virtual repository... scratchpad</param>
        /// <param name="recursive">Not supported</param>
        /// <param name="overwrite">Overwrites the local changes :TRUE; or blocks the action :FALSE</param>
        /// <returns>Error details if occurred</returns>
        public ISourceControlResponse GetByVersion(ISourceControlVersion version, string localPath, bool recursive, bool overwrite)
        {
            // Only MercurialControlVersion instances are accepted; any other ISourceControlVersion
            // makes the cast throw InvalidCastException. The changeset hash is what identifies the
            // revision.
            return GetByVersion(((MercurialControlVersion)version).Hash, localPath, recursive, overwrite);
        }

        /// <summary>
        /// Update the folder to the most recent version
        /// </summary>
        /// <param name="localPath">Local path to udpate to</param>
        /// <param name="recursive">Whether its a recursive update or not (Not used)</param>
        /// <param name="overwrite">Overwrite local files</param>
        /// <returns>Error response</returns>
        public ISourceControlResponse GetLatestVersion(string localPath, bool recursive, bool overwrite)
        {
            // What others pushed is pulled first, unless local changesets are still unpushed (as the checkout does).
            var repo = MercurialImplementor.CreateRepository();
            // The pull here is allowed 300 seconds, much longer than the check-out's default.
            if (!repo.Outgoing((OutgoingCommand)MercurialImplementor.AuthenticateCommand(new OutgoingCommand())).Any())
                repo.Execute(MercurialImplementor.AuthenticateCommand(new PullCommand().WithTimeout(300).WithSource(MercurialImplementor.RemoteUrl)));
            // hg log lists newest first, so First is the most recent changeset in the local
            // repository after the optional pull; it throws if the repository has no changesets.
            var changeset = repo.Log(new LogCommand().WithDisplayRemoved()).First();
            // The newest revision number goes to GetByVersion as an invariant-culture string.
            return GetByVersion(changeset.RevisionNumber.ToString(CultureInfo.InvariantCulture), localPath, recursive, overwrite);
        }

        /// <summary>
        /// Get the version of the file at the time of deletion
        /// </summary>
        /// <param name="versionNumber">The Deletion version</param>
        /// <param name="tempPath">Not-used</param>
        /// <param name="name">Name of the item to find version (old name, without extension)</param>
        /// <returns>List of all versions of the item</returns>
        public IEnumerable<Tuple<long, DateTime, string>> GetListOfVersionForDeletedFile(long versionNumber, string tempPath, string name)
        {
            // Collects tuples of local version number, timestamp and author: first the history of
            // the matching file, then the given changeset itself.
            var versions = new List<Tuple<long, DateTime, string>>();
            // If no version has this number, currentVersion is null and reading its Hash throws.
            // The catch below logs this and returns an empty list.
            var currentVersion = Versions.FirstOrDefault(versionTemp => versionTemp.VersionNumber == versionNumber) as MercurialControlVersion;
            try
            {
                // Reads the single changeset behind the requested version so its path actions can
                // be searched.
                var file = MercurialImplementor.CreateRepository().Log(new LogCommand().WithRevision(new RevSpec(currentVersion.Hash))).First();
                if (file != null)
                {
                    // Path actions are matched by suffix against a name without extension, and
                    // only the first match is used.
                    foreach (var action in file.PathActions)
                    {
                        //"name" doesn't save extension
                        if (action.Path.EndsWith(name))
                        {
                            // Each changeset in that path's history is mapped back to a local
                            // VersionNumber by hash.
                            foreach (var changeset in MercurialImplementor.CreateRepository().Log(new LogCommand { Path = action.Path })
                                .ToArray())
                            {
                                // Stays 0 when no entry in Versions has the changeset's hash.
                                long versionNumberLocal = 0;
                                foreach (MercurialControlVersion localCurrentVersion in Versions.Cast<MercurialControlVersion>())
                                {
                                    if (localCurrentVersion.Hash.Equals(changeset.Hash))
                                    {
                                        versionNumberLocal = localCurrentVersion.VersionNumber;
                                        break;
                                    }
                                }
                                versions.Add(new Tuple<long, DateTime, string>(versionNumberLocal, changeset.Timestamp, changeset.AuthorName));
                            }
                            // Stops after the first matching path, so other paths in the changeset
                            // that end with the same name are ignored.
                            break;
                        }
                    }

                    //Add the version of the changeset itself
                    long versionNumberGlobal = 0;
                    // The requested changeset is appended last, using the same hash lookup and the
                    // same 0 default.
                    foreach (MercurialControlVersion localCurrentVersion in Versions.Cast<MercurialControlVersion>())
                    {
                        if (localCurrentVersion.Hash.Equals(file.Hash))
                        {
                            versionNumberGlobal = localCurrentVersion.VersionNumber;
                            break;
                        }
                    }
                    versions.Add(new Tuple<long, DateTime, string>(versionNumberGlobal, file.Timestamp, file.AuthorName));
                }
            }
            catch (Exception exception)
            {
                // Any failure is logged and whatever was collected so far is returned, so callers
                // get a possibly partial list instead of an exception.
                Logger.Exception(exception);
            }

            return versions;
        }

        /// <summary>
        /// Get object with all changes for changeset
        /// </summary>
        /// <param name="version">Version of the item</param>
        /// <param name="tempPath">Not used</param>
        /// <returns>Dictionary of all changes in changeset</returns>
        public Dictionary<string, CommitChangeType> GetListOfChangesForVersion(long version, string tempPath)
        {
            // Maps each path touched by one changeset to the kind of change, keyed by its path
            // with local delimiters.
            var versions = new Dictionary<string, CommitChangeType>();
            // An unknown version number leaves this null, which makes the log call throw; the
            // catch then returns an empty dictionary.
            var currentVersion = Versions.FirstOrDefault(versionTemp => versionTemp.VersionNumber == version) as MercurialControlVersion;

            try
            {
                var versionInfo = MercurialImplementor.CreateRepository().Log(new LogCommand().WithRevision(new RevSpec(currentVersion.Hash))).First();
                if (versionInfo != null)
                {
                    foreach (var mergeChange in versionInfo.PathActions)
                    {
                        CommitChangeType localMergeNodeItemType;
                        // Added and Deleted map directly; Modified and every other action type are
                        // reported as Modify.
                        switch (mergeChange.Action)
                        {
                            case ChangesetPathActionType.Added:
                                localMergeNodeItemType = CommitChangeType.Add;
                                break;
                            case ChangesetPathActionType.Deleted:
                                localMergeNodeItemType = CommitChangeType.Delete;
                                break;
                            case ChangesetPathActionType.Modified:
                                localMergeNodeItemType = CommitChangeType.Modify;
                                break;
                            default:
                                localMergeNodeItemType = CommitChangeType.Modify;
                                break;
                        }

                        // Dictionary.Add throws on a duplicate key; the exception is caught, and
                        // only the entries added before it are returned.
                        versions.Add(PathHelper.Normalize(mergeChange.Path, PathNormalizeType.LocalDelimiter), localMergeNodeItemType);
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures are logged, not rethrown.
                Logger.Exception(exception);
            }

            return versions;
        }

        /// <summary>
        /// Create new folder and check-in changes
        /// </summary>
        /// <param name="localPath">Folder to be added to the repository</param>
        /// <param name="comment">Comment for the commit</param>
        /// <returns>Error details if occurred</returns>
        public ISourceControlResponse AddFolder(string localPath, string comment)
        {
            // Runs in order: check the comment, check the branch, copy and stage the folder, then
            // commit as Added. An empty comment gives a warning here, where AddFiles and Delete
            // add an error.
            var response = new SourceControlResponse();
            if (string.IsNullOrEmpty(comment))
            {
                response.AddWarning(Resources.EMPTY_COMMENT_ERROR);
                return response;
            }

            // Checking the branch before anything touches disk means a wrong branch leaves the
            // working copy untouched.
            var defaultBranchResponse = CheckDefaultBranch(MercurialImplementor.CreateRepository());
            if (defaultBranchResponse.IsError)
            {
                response.Join(defaultBranchResponse);
                return response;
            }

            // Stops before committing if the copy or the staging failed.
            response.Join(AddFolder(localPath));
            if (response.IsError)
            {
                return response;
            }

            // Commits recursively with the Added change kind and the caller's comment.
            response.Join(CheckIn(false, true, comment, ActionType.Added));
            return response;
        }

        /// <summary>
        /// Add file to the repository
        /// </summary>
        /// <param name="localPath">Path to file to add</param>
        /// <param name="comment">Commit comment</param>
        /// <returns>Error details if occurred</returns>
        public ISourceControlResponse AddFile(string localPath, string comment)
        {
            // Adds one file through the multi-file path, so it gets the same checks and commit.
            return AddFiles(new[] { localPath }, comment);
        }

        /// <summary>
        /// Add file to the repository
        /// </summary>
        /// <param name="localPath">Path to file to add</param>
        /// <param name="comment">Commit comment</param>
        /// <param name="addedFile">Reference to object representing added file</param>
        /// <returns>Error details if occurred</returns>
        public ISourceControlResponse AddFile(string localPath, string comment, out ISourceControlFile addedFile)
        {
            var result = AddFile(localPath, comment);
            // Stays null whenever the add failed.
            addedFile = null;

            if (!result.IsError)
            {
                // Only the file name is passed, so Find resolves it as a direct child of this
                // folder.
                addedFile = (ISourceControlFile)Find(Path.GetFileName(localPath));
            }
            
            return result;
        }

        /// <summary>
        /// Add files in given folder to the repository
        /// </summary>
        /// <param name="filesPaths">Collection of file paths to be added</param>
        /// <param name="comment">Comment for the commit</param>
        /// <returns>Error details if occurred</returns>
        public ISourceControlResponse AddFiles(IEnumerable<string> filesPaths, string comment)
        {
            // The same order as the folder variant: comment, branch, copy and stage, commit.
            var response = new SourceControlResponse();
            if (string.IsNullOrEmpty(comment))
            {
                response.AddError(Resources.EMPTY_COMMENT_ERROR);
                return response;
            }

            var defaultBranchResponse = CheckDefaultBranch(MercurialImplementor.CreateRepository());
            if (defaultBranchResponse.IsError)
            {
                response.Join(defaultBranchResponse);
                return response;
            }

            // Copies the files into this folder and stages them; the commit runs only if this step
            // reports no error.
            response.Join(AddFiles(filesPaths));
            if (response.IsError)
            {
                return response;
            }

            response.Join(CheckIn(false, true, comment, ActionType.Added));
            return response;
        }

        /// <summary>
        /// Delete item locally and commit local repository
        /// </summary>
        /// <param name="comment">Comment for the commit</param>
        /// <returns>Error details if occurred</returns>
        public ISourceControlResponse Delete(string comment)
        {
            // Deleting needs a comment and the default branch, then removes the folder from disk
            // and the repository before committing as Removed.
            var response = new SourceControlResponse();

            if (string.IsNullOrEmpty(comment))
            {
                response.AddError(Resources.EMPTY_COMMENT_ERROR);
                return response;
            }

            var defaultBranchResponse = CheckDefaultBranch(MercurialImplementor.CreateRepository());
            if (defaultBranchResponse.IsError)
            {
                response.Join(defaultBranchResponse);
                return response;
            }

            // DeleteFolder refuses the root and stops on a failed move, and both cases return here
            // before any commit.
            response.Join(DeleteFolder());
            if (response.IsError)
            {
                return response;
            }

            response.Join(CheckIn(false, true, comment, ActionType.Removed));
            return response;
        }

        /// <summary>
        /// Delete item locally and commit local repository.
        /// Will create new empty folder instead of deleted item 
        /// </summary>
        /// <param name="comment">Comment for the commit</param>
        /// <returns>Error details if occurred</returns>
        public ISourceControlResponse Clean(string comment)
        {
            // Deleting and then recreating the directory leaves an empty folder at the same path;
            // after a failed delete nothing is recreated.
            var response = Delete(comment);

            if (!response.IsError)
            {
                // CreateDirectory does nothing if the directory already exists.
                Directory.CreateDirectory(LocalPath);
            }

            return response;
        }

        /// <summary>
        /// Labels cannot be cleared here; callers get NotSupportedException.
        /// </summary>
        public ISourceControlResponse ClearLabels()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Resolves a slash-separated path relative to this folder. When the path has several
        /// segments, the first one stands for this folder itself.
        /// </summary>
        public ISourceControlItem Find(string path)
        {
            // Backslashes and slashes are unified to '/', so local and remote forms both work.
            path = PathHelper.Normalize(path, PathNormalizeType.RemoteDelimiter);

            // An empty path or a bare "/" means this folder.
            if (path.Equals("/") || string.IsNullOrEmpty(path))
            {
                return this;
            }

            // Empty segments are dropped, so leading, trailing or doubled slashes do not matter.
            var pathItems = path.Split(new[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            if (pathItems.Any())
            {
                string sourceFolder = string.Empty;

                // One segment names a direct child. With more, the second segment is the child,
                // because the first stands for this folder. Example: from the root,
                // "Root/Tables/Customers" looks for Tables, then calls
                // Tables.Find("Tables/Customers"), which looks for Customers.
                if (pathItems.Count() == 1)
                {
                    sourceFolder = pathItems[0];
                }
                else if (pathItems.Count() > 1)
                {
                    sourceFolder = pathItems[1];
                }

                // Reading Items loads the child list if it is not loaded yet.
                foreach (var item in Items)
                {
                    // The child's name is compared case-insensitively, but the last-segment check
                    // below uses a case-sensitive comparison.
                    if (item.Name.Equals(sourceFolder, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (item is MercurialControlFolder)
                        {
                            // If the matching child folder is also the last segment, it is
                            // returned at once. For example, "Root/Tables" returns the Tables
                            // folder.
                            if (item.Name.Equals(pathItems[pathItems.Length - 1]))
                            {
                                return item;
                            }

                            // Otherwise the search goes on in the child with the first segment
                            // removed, so the child sees its own name in front.
                            return ((MercurialControlFolder)item).Find(string.Join("/", pathItems.Skip(1).ToArray()));
                        }

                        // A file matching the child segment is returned even if more segments
                        // follow.
                        if (item is MercurialControlFile)
                        {
                            return item;
                        }
                    }
                }
            }

            // Returns null when no child matches.
            return null;
        }

        /// <summary>
        /// Projects are not supported for this folder type.
        /// </summary>
        public ISourceControlResponse AddProject(string newFolderName, string comment, string projectId)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Projects are not supported for this folder type.
        /// </summary>
        public ISourceControlResponse DeleteProject()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The recursive flag is ignored. Only the root keeps the given path; for any other folder
        /// the stored path is cleared, because its path comes from the parent.
        /// </summary>
        public void SetLocalPath(string localPath, bool recursive)
        {
            m_rootlocalPath = SourceControlHelper.IsRoot(this) ? localPath : string.Empty;
        }

        /// <summary>
        /// Exports one item at a given version into temporaryFolderPath with hg archive. Failures
        /// are logged and nothing is returned.
        /// </summary>
        public void GetSelectedItemForRevision(long versionNumber, string itemName, string temporaryFolderPath)
        {
            var version = Versions.FirstOrDefault(versionTemp => versionTemp.VersionNumber == versionNumber);
            try
            {
                // Item names starting with StaticData get the Tables folder added in front, so the
                // log path matches the repository layout.
                if (itemName.StartsWith("StaticData"))
                {
                    itemName = "Tables\\" + itemName;
                }

                // History of the item, newest first.
                var itemChanges = MercurialImplementor.CreateRepository().Log(new LogCommand() { Path = itemName }).ToArray();
                // A version number with no match makes itemVersion null; the hash comparison then
                // throws and the catch logs it.
                MercurialControlVersion itemVersion = version as MercurialControlVersion;
                Changeset versionInfo = null;
                Changeset secondVersioninfo = null;
                int counter = 0;

                // Finds the item's changeset for this version. The next entry, if any, is the
                // change just before it, because the list runs newest first.
                foreach (var changeset in itemChanges)
                {
                    if (changeset.Hash == itemVersion.Hash)
                    {
                        versionInfo = changeset;
                        if (counter >= itemChanges.Length - 1)
                        {
                            break;
                        }
                        // Not set when the matched changeset is the oldest in the item's history.
                        secondVersioninfo = itemChanges[counter + 1];
                        break;
                    }

                    counter++;
                }

                if (versionInfo != null)
                {
                    foreach (var action in versionInfo.PathActions)
                    {
                        // Only an action whose path, with local delimiters, equals itemName
                        // exactly is exported.
                        if (string.Equals(itemName, PathHelper.Normalize(action.Path, PathNormalizeType.LocalDelimiter)))
                        {
                            // Creates the folder structure for the item under the temporary folder
                            // before archiving.
                            PathHelper.CreateFolderForPath(temporaryFolderPath + "\\" + PathHelper.Normalize(action.Path, PathNormalizeType.LocalDelimiter));
                            string hash;
                            // A deleted file does not exist at the deleting revision, so the
                            // change before it is archived when there is one.
                            if (action.Action == ChangesetPathActionType.Deleted &&
                                secondVersioninfo != null)
                            {
                                hash = secondVersioninfo.Hash;
                            }
                            else
                            {
                                hash = versionInfo.Hash;
                            }

                            var includePattern = action.Path;
                            // Under Tables/StaticData the pattern is cut back to the parent
                            // directory, so the whole directory is archived. Example:
                            // "Tables/StaticData/Rates/a.xml" becomes "Tables/StaticData/Rates".
                            if (action.Path.Contains("Tables/StaticData"))
                            {
                                var lastSeparator = includePattern.LastIndexOf("/");
                                includePattern = includePattern.Remove(lastSeparator, includePattern.Length - lastSeparator);
                            }

                            // Archives only paths matching the pattern, at the chosen revision,
                            // into the temporary folder.
                            var archiveCommand = new ArchiveCommand()
                                .WithIncludePattern(includePattern)
                                .WithDestination(temporaryFolderPath)
                                .WithAdditionalArgument(string.Format("--rev {0}", hash));

                            MercurialImplementor.CreateRepository().Archive(archiveCommand);
                            // Only the first matching action is archived.
                            break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged, not passed on, so the caller sees no failure apart from a
                // missing output.
                Logger.Exception(exception);
            }
        }

        #endregion

        #region Protected and private methods

        /// <summary>
        /// Builds the path from the parent chain each time. Example: root C:\work with child Tables
        /// gives C:\work\Tables.
        /// </summary>
        protected override string GetLocalPath()
        {
            if (!SourceControlHelper.IsRoot(this))
            {
                return string.Format("{0}{1}{2}", Parent.LocalPath, Path.DirectorySeparatorChar, Name);
            }

            return m_rootlocalPath;
        }

        /// <summary>
        /// Child items of this folder are kept in a MercurialControlItemList.
        /// </summary>
        protected override SourceControlItemList GetListInstance()
        {
            return new MercurialControlItemList(this);
        }

        /// <summary>
        /// Copy items from temporary folder to clean local repository
        /// </summary>
        /// <param name="recursive">Copy items recursively</param>
        /// <param name="overwrite">Overwrite existing files</param>
        /// <param name="localPath">Destination path</param>
        /// <param name="tempStorageFolder">Path of the temporary repository</param>
        /// <returns>Action status</returns>
        protected override bool CopyItems(bool recursive, bool overwrite, string localPath, string tempStorageFolder)
        {
            // The folder's path relative to the implementor's LocalPath, with the leading
            // separator dropped. Example: C:\work\Tables under C:\work gives "Tables"; the root
            // gives "". The root uses the working-copy directory name as its folder name.
            string sourcDirectory = SourceControlHelper.IsRoot(this) ? "" : LocalPath.Replace(MercurialImplementor.LocalPath, "").Substring(1);
            string folderName = SourceControlHelper.IsRoot(this) ? new DirectoryInfo(MercurialImplementor.LocalPath).Name : Name;
            bool result = true;
            // Recursive copies the whole subtree from temporary storage straight into localPath.
            // Non-recursive creates localPath\folderName and copies only the top-level files into
            // it.
            if (recursive)
            {
                result = IOHelper.CopyDirectory(PathHelper.Combine(tempStorageFolder, sourcDirectory, PathNormalizeType.LocalDelimiter), localPath, true);
            }
            else
            {
                IOHelper.CreateDirectory(PathHelper.Combine(localPath, folderName, PathNormalizeType.LocalDelimiter));
                foreach (var file in Directory.GetFiles(PathHelper.Combine(tempStorageFolder, sourcDirectory, PathNormalizeType.LocalDelimiter)))
                {
                    result = IOHelper.CopyFile(file, PathHelper.Combine(PathNormalizeType.LocalDelimiter, localPath, folderName, Path.GetFileName(file)), overwrite);
                    // Stops at the first file that fails to copy and returns false.
                    if (!result)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Marks every loaded child obsolete and drops the list so the next Items read reloads it,
        /// then resets the base state and this folder's own state. The trace lines are written on
        /// the way in and on the way out, even when an exception occurs.
        /// </summary>
        public override void Invalidate()
        {
            string msg = "RepositoryPath '" + RepositoryPath + "'";

            Logger.Trace("", "void Invalidate() [MercurialControlFolder]");
            Logger.Trace(msg);

            try
            {
                if (m_items != null)
                {
                    foreach (MercurialControlItem cItem in m_items)
                    {
                        cItem.Obsolete();
                    }

                    // Clearing the list forces a reload on the next read instead of reusing
                    // obsolete children.
                    m_items = null;
                }

                base.Invalidate();
                CleanState();
            }
            finally
            {
                Logger.Trace(msg);
                Logger.Trace("", "void Invalidate() [MercurialControlFolder]");
            }
        }

        /// <summary>
        /// Copies each file into this folder and stages it. After any error, it runs
        /// MercurialPurgeCommand over the collected destinations instead of staging them.
        /// </summary>
        private SourceControlResponse AddFiles(IEnumerable<string> paths)
        {
            var response = new SourceControlResponse();
            var repo = MercurialImplementor.CreateRepository();
            // Unresolved conflicts or an incomplete push stop the add before any file is copied,
            // and the checks' own response is returned.
            var localChangesValidator = CheckUnresolvedConflicts(repo);
            localChangesValidator.Join(CheckIsPushCompleted(repo));
            if (localChangesValidator.IsError)
            {
                return localChangesValidator;
            }

            var pathsToUndoOnError = new List<string>();
            var isError = false;
            foreach (var path in paths)
            {
                try
                {
                    // The destination is this folder's LocalPath plus the file name, so source
                    // subdirectories are flattened away.
                    string destFile = PathHelper.Combine(LocalPath, Path.GetFileName(path), PathNormalizeType.LocalDelimiter);
                    // The destination is recorded before any check, so a failed or skipped file is
                    // still part of the later purge or add.
                    pathsToUndoOnError.Add(destFile);
                    // A file that already sits at its destination is not copied but is still
                    // staged.
                    if (path.Equals(destFile))
                    {
                        continue;
                    }

                    // An existing destination file stops the loop with an error.
                    if (File.Exists(destFile))
                    {
                        response.AddError(Resources.FILE_IS_ALREADY_EXISTS, Path.GetFileName(destFile));
                        isError = true;
                        break;
                    }

                    //Clone the repository and copy items that are to be "check-in"ed 
                    if (!IOHelper.CopyFile(path, destFile, false))
                    {
                        response.AddError(Resources.COPY_FILE_ERROR, path, destFile);
                        isError = true;
                        break;
                    }
                }
                catch (Exception e)
                {
                    Logger.Exception(e);
                    response.AddError(Resources.COPY_FILE_ERROR, path, LocalPath);
                    isError = true;
                    // With no destination recorded yet the error returns at once; otherwise the
                    // loop goes on to the next path with the error flag set.
                    if (pathsToUndoOnError.Count == 0)
                    {
                        return response;
                    }
                }
            }

            if (isError)
            {
                repo.Execute(new MercurialPurgeCommand().WithPatterns(pathsToUndoOnError.ToArray()));
            }
            else
            {
                repo.Add(new AddCommand().WithPaths(pathsToUndoOnError.ToArray()));
            }
            // UnstashChanges runs after both the purge and the add.
            UnstashChanges(repo);
            return response;
        }

        /// <summary>
        /// Copies a folder into this folder and stages it with hg add, which adds the directory's
        /// files recursively.
        /// </summary>
        private SourceControlResponse AddFolder(string localPath)
        {
            var response = new SourceControlResponse();
            var repo = MercurialImplementor.CreateRepository();
            // The same conflict and push checks as for files; they must pass before anything is
            // copied.
            var localChangesValidator = CheckUnresolvedConflicts(repo);
            localChangesValidator.Join(CheckIsPushCompleted(repo));
            if (localChangesValidator.IsError)
            {
                return localChangesValidator;
            }

            // The target is a child of this folder named after the source directory; when the
            // source already is that child, the copy is skipped and only staging runs.
            string destFile = Path.Combine(LocalPath, new DirectoryInfo(localPath).Name);
            if (!localPath.Equals(destFile))
            {
                if (!IOHelper.CopyDirectory(localPath, destFile, true))
                {
                    response.AddError(Resources.COPY_FOLDER_ERROR, localPath, destFile);
                    return response;
                }
            }

            repo.Add(new AddCommand().WithPaths(destFile));
            return response;
        }

        /// <summary>
        /// Removes this folder from disk and then records the removal in the repository. The root
        /// folder is refused.
        /// </summary>
        private SourceControlResponse DeleteFolder()
        {
            var response = new SourceControlResponse();

            var repo = MercurialImplementor.CreateRepository();
            var localChangesValidator = CheckUnresolvedConflicts(repo);
            localChangesValidator.Join(CheckIsPushCompleted(repo));
            if (localChangesValidator.IsError)
            {
                return localChangesValidator;
            }

            // can't delete root folder
            if (SourceControlHelper.IsRoot(this))
            {
                response.AddError(Resources.DELETE_ROOT_ERROR);
                return response;
            }

            // delete folder
            string destFile = string.Format("{0}\\{1}", Parent.LocalPath, Guid.NewGuid());
            try
            {
                Directory.Move(LocalPath, destFile);
            }
            catch (Exception e)
            {
                response.AddError(string.Format(Resources.CANT_DELETE_FOLDER, LocalPath, e.Message));
                return response;
            }
            // Recursive delete of the moved copy.
            Directory.Delete(destFile,true);

            // Every path that status reports as Clean under LocalPath goes into one RemoveCommand,
            // which runs once.
            var cstatus = repo.Status(new StatusCommand().WithAdditionalArgument(string.Format("\"{0}\"", LocalPath))).Where(f => f.State == FileState.Clean).ToList();
            var command = new RemoveCommand();
            foreach (var file in cstatus)
            {
                command.WithPath(file.Path);
            }
            repo.Remove(command);
            return response;
        }

        /// <summary>
        /// Refresh item
        /// </summary>
        /// <param name="isSmartUpdate">Short or full refresh</param>
        public override void Refresh(bool isSmartUpdate)
        {
            // The root also turns on recursive item loading before reloading.
            bool isRoot = SourceControlHelper.IsRoot(this);

            Logger.Info(isRoot ? Resources.REFRESH_ROOT : Resources.REFRESH_ITEM, LocalPath, string.Empty);

            if (isRoot)
            {
                LoadItemsRecursive = true;
            }

            // The filename cache is cleared before the item list is rebuilt, and versions and
            // labels are reloaded after it. The cached current version is cleared before the base
            // refresh runs.
            MercurialImplementor.InvalidateFilenames();
            // load items depending on active view
            SetItems(new MercurialControlItemList(this));
            // versions
            m_versions = LoadVersions();
            // labels
            m_labels = LoadLabels();
            // Labels are kept sorted after each reload.
            m_labels.Sort();

            m_version = null;

            base.Refresh(isSmartUpdate);
        }

        /// <summary>
        /// Worked out on every read, so it always follows the parent's current path.
        /// </summary>
        public override string LocalPath
        {
            get { return GetLocalPath(); }
        }

        /// <summary>
        /// Files and folders in folder
        /// </summary>
        public ISourceControlItemList Items
        {
            // Every read calls LoadItems first; the setter discards the value.
            get
            {
                LoadItems();
                return m_items;
            }
            set { }
        }

        public bool LoadItemsRecursive { get; set; }

        /// <summary>
        /// Formats the active branch as a "$/" path. Example: branch default gives "$/default".
        /// </summary>
        public string GetRootRepoPath
        {
            get
            {
                return string.Format("$/{0}", Implementor.Activebranch);
            }
        }
        #endregion
    }
}
