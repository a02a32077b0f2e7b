/*
 * Prepares, commits and optionally pulls and pushes working-tree changes through the implementor's
 * NGit client, and rolls the branch back with RevertChanges whenever a step fails. Callers first
 * use AddChangeForCommit to copy files into the working tree or remove them from the index.
 * CommitChanges then stages the whole tree, decides whether there is anything to commit, and
 * commits. For remote commits it also pulls and then pushes. RevertChanges hard-resets the active
 * branch to the origin ref's position and cleans untracked files. Failures go into the returned
 * SourceControlResponse rather than propagating.
 */
using System;
using System.IO;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Git.Properties;
using NGit.Api;
using NGit.Transport;
using CommonResources = SelsaRen.Common.SourceControl.Properties.Resources;

namespace SelsaRen.SourceControl.Git
{
    /// <summary>
    /// Git change set logic
    /// </summary>
    public class GitControlChangeSet : ISourceControlChangeSet
    {
        /// <summary>
        /// Supplies the client, the local path, the login name, and the local and origin names of
        /// the active branch.
        /// </summary>
        private readonly GitControlImplementor m_implementer;

        /// <summary>
        /// Source Control Change set class
        /// </summary>
        /// <param name="implementer">Git implemention class</param>
        public GitControlChangeSet(GitControlImplementor implementer)
        {
            m_implementer = implementer;
        }

        /// <summary>
        /// Commit changes 
        /// </summary>
        /// <param name="repositoryPath">Repository path</param>
        /// <param name="comment">Comment</param>
        /// <param name="commitRemotely">Commit remotely</param>
        /// <param name="timeout">Timeout</param>
        public ISourceControlResponse CommitChanges(string repositoryPath, string comment, bool commitRemotely = false, int timeout = 10)
        {
            var response = new SourceControlResponse();

            try
            {                
                // Staging "." takes in every file that AddChangeForCommit copied into the working
                // tree.
                m_implementer.Client.Add().AddFilepattern(".").Call();

                var status = m_implementer.Client.Status().Call();
                var refr = m_implementer.Client.GetRepository().GetRef(m_implementer.Activebranch);
                // Remote-tracking ref of the active branch; it is null when the branch has never
                // been fetched or pushed.
                var origin = m_implementer.Client.GetRepository().GetRef(m_implementer.OriginActivebranch);

                // Without the local branch ref nothing can be compared, so the call reverts after
                // fetching and returns an error.
                if(refr == null)
                {
                    response.AddError("Unable to get " + m_implementer.Activebranch + " branch.");
                    RevertChanges(false);
                    return response;
                }

                // A missing origin ref counts as having changes, so a branch that is not yet on
                // the remote is always committed.
                bool hasChanges = origin == null;

                if (!hasChanges)
                {
                    // Any staged add, change, modification or removal counts. For a remote commit,
                    // a local ref that differs from origin also counts, so earlier local-only
                    // commits get pushed even when no files changed.
                    hasChanges = status.GetAdded().Count > 0 ||
                                 status.GetChanged().Count > 0 ||
                                 status.GetModified().Count > 0 ||
                                 status.GetRemoved().Count > 0 ||
                                 commitRemotely && !refr.GetObjectId().Equals(origin.GetObjectId());
                }

                if (hasChanges)
                {
                    // Author and committer both use the login name with an empty email.
                    m_implementer.Client.Commit()
                     .SetMessage(comment)
                     .SetCommitter(m_implementer.LoginName, String.Empty)
                     .SetAuthor(m_implementer.LoginName, String.Empty)
                     .Call();



                    // A local-only commit ends here without adding a success message to the
                    // response.
                    if (commitRemotely)
                    {
                        //pull after commit [to get remote changes]
                        var pResult = m_implementer.Client.Pull().Call();

                        //check if updated 
                        if (pResult.GetMergeResult().GetMergeStatus() == NGit.Api.MergeStatus.CONFLICTING ||
                            pResult.GetMergeResult().GetMergeStatus() == NGit.Api.MergeStatus.FAILED ||
                            pResult.GetMergeResult().GetMergeStatus() == NGit.Api.MergeStatus.NOT_SUPPORTED)
                        {
                            RevertChanges(false);
                            response.AddWarning(Resources.CONFLICT_OCCURED);
                            return response;
                        }

                        var pushResult = m_implementer.Client.Push().Call().FirstOrDefault();

                        // The update is looked up by the full ref name, for example
                        // "refs/heads/main" for active branch "main". If it is absent, no message
                        // is added.
                        RemoteRefUpdate branchUpdate = pushResult.GetRemoteUpdate("refs/heads/" + m_implementer.Activebranch);

                        if (branchUpdate != null)
                        {
                            RemoteRefUpdate.Status pushStatus = branchUpdate.GetStatus();

                            // Only OK counts as success. Any other status, UP_TO_DATE included,
                            // becomes an error and triggers a revert after a fetch.
                            if (pushStatus.Equals(RemoteRefUpdate.Status.OK))
                            {
                                response.AddSuccess(Resources.SUCCESS);
                            }
                            else
                            {
                                response.AddError(Resources.FAILED_REMOTE_COMMIT, pushStatus.ToString());
                                RevertChanges(false);   
                            }
                        }
                    }
                }
                else
                {
                    response.AddError(Resources.NO_CHANGES_ADDED);
                } 
            }
            catch(NullReferenceException)
            {
                response.AddError(Resources.COULD_NOT_CONNECT_REMOTE);
                // This path calls RevertChanges with its default, offline, so nothing is fetched
                // before resetting.
                RevertChanges();
            }
            catch (NGit.Api.Errors.JGitInternalException ex)
            {
                // The inner exception details are added when present.
                if (ex.InnerException != null)
                {
                    response.AddError("{0} : {1}. Changes are not committed",
                        ExceptionHelper.GetExceptionInfo(ex),
                        ExceptionHelper.GetExceptionInfo(ex.InnerException));
                }
                else
                {
                    response.AddError("{0} Changes are not committed",
                        ExceptionHelper.GetExceptionInfo(ex));
                }
                RevertChanges(false);
            }
            catch (Exception ex)
            {

                if (ex.InnerException != null)
                {
                    response.AddError("Changes are not committed. Error {0} : {1}", ExceptionHelper.GetExceptionInfo(ex), ExceptionHelper.GetExceptionInfo(ex.InnerException));
                }
                else
                {
                    response.AddError("Changes are not committed. Error {0}", ExceptionHelper.GetExceptionInfo(ex));
                }
                RevertChanges(false);
            }

            return response; 
        }

        /// <summary>
        /// Add change
        /// </summary>
        /// <param name="targetFilePath">Target path</param>
        /// <param name="changeType" >Change type</param>
        /// <param name="resolutionType">Conflict resolution type</param>        
        public ISourceControlResponse AddChangeForCommit(string targetFilePath, CommitChangeType changeType, string resolutionType = null)
        {
            // This overload only acts on Delete, removing the path from the index and working
            // tree. Any other change type returns an empty response.
            var response = new SourceControlResponse();

            try
            {
                if (changeType == CommitChangeType.Delete)
                {

                    m_implementer.Client.Rm().AddFilepattern(PathToPattern(targetFilePath)).Call();
                }
            }
            catch(Exception ex)
            {
                Logger.Exception(ex);
                response.AddError(CommonResources.PREPARATION_OF_COMMIT_FAILED);
            }

            // An error rolls back the whole working copy after fetching, discarding changes added
            // earlier too.
            if (response.IsError) RevertChanges(false);

            return response; 
        }

        /// <summary>
        /// Add change
        /// </summary>
        /// <param name="sourcePath">Source path</param>
        /// <param name="targetPath">Target path</param>
        /// <param name="changeType">Commit change type</param>      
        /// <param name="resolutionType">Conflict resolution type</param>        
        public ISourceControlResponse AddChangeForCommit(string sourcePath, string targetPath, CommitChangeType changeType, string resolutionType = null)
        {            
            var response = new SourceControlResponse();

            try
            {
                // The status is read once up front and is used only by the Delete case.
                var status = m_implementer.Client.Status().Call();

                switch (changeType)
                {
                    case CommitChangeType.Add:
                        // Add refuses a target that already exists, creates missing parent
                        // folders, then copies with overwrite.
                        if (File.Exists(targetPath))
                        {
                            response.AddError(Resources.FILE_ALREADY_ADDED, "Add", targetPath);
                        }
                        else
                        {
                            string directoryName = Path.GetDirectoryName(targetPath);
                            if (!Directory.Exists(directoryName))
                            {
                                Directory.CreateDirectory(directoryName);
                            }

                            File.Copy(sourcePath, targetPath, true);
                        }
                        break;

                    case CommitChangeType.Modify:

                        // Modify requires the target to exist already, and overwrites it from the
                        // source.
                        if (File.Exists(targetPath))
                        {
                            File.Copy(sourcePath, targetPath, true);
                        }
                        else
                        {
                            response.AddError(Resources.APPLYING_CHANGES_FAILED_MODIFY, "Modify", targetPath);
                        }
                        break;
                    case CommitChangeType.Delete:

                        // Removed entries are repository-relative paths but only the file name is
                        // compared, so a match happens for root-level files: "C:\\repo\\a.txt"
                        // matches "a.txt".
                        if (status.GetRemoved().Contains(Path.GetFileName(targetPath)))
                        {
                            response.AddError(Resources.APPLYING_CHANGES_FAILED_DELETE, "Delete", targetPath);
                        }
                        else if (!File.Exists(targetPath))
                        {
                            response.AddError(Resources.APPLYING_CHANGES_FAILED_NOT_EXISTING_FILE, "Delete", targetPath);
                        }
                        else
                        {
                            // Rm stages the deletion and also deletes the working file.
                            m_implementer.Client.Rm().AddFilepattern(PathToPattern(targetPath)).Call();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                response.AddError(CommonResources.PREPARATION_OF_COMMIT_FAILED);
            }

            // Any error in the switch or the catch reverts after fetching.
            if (response.IsError) RevertChanges(false);

            return response; 
        }

        /// <summary>
        /// Revert changes
        /// </summary>
        /// <param name="offline">True to skip fetching from the remote</param>
        public void RevertChanges(bool offline = true)
        {
            // Fetching first moves the origin ref to the remote's current position, so the reset
            // target is up to date.
            if (!offline)
            {
                m_implementer.Client.Fetch().Call();
            }

            var local = m_implementer.Client.GetRepository().GetRef(m_implementer.Activebranch);
            var origin = m_implementer.Client.GetRepository().GetRef(m_implementer.OriginActivebranch);

            // If either ref is missing, nothing is reset and only the clean below runs.
            if (origin != null && local != null)
            {
                // Counts the commits reachable from local but not from origin. With two unpushed
                // commits, diffs is 2 and the reset goes to HEAD~2. With none, HEAD~0 still
                // discards uncommitted tracked changes.
                var diffs = m_implementer.Client.Log()
                    .AddRange(origin.GetObjectId(), local.GetObjectId())
                    .Call().Count();

                m_implementer.Client.Reset()
                    .SetMode(NGit.Api.ResetCommand.ResetType.HARD)
                    .SetRef(string.Format("HEAD~{0}", diffs))
                    .Call();
            }

            // Clean removes untracked files, such as files copied in by the Add case and never
            // committed.
            m_implementer.Client.Clean()
                .Call();

            var headCommitId = m_implementer.Client.Log().Call().Select(item => item.Id.Name).FirstOrDefault();
        }

        private string PathToPattern(string path)
        {
            // Removes LocalPath and leading backslashes, then uses '/' separators as Git patterns
            // need: LocalPath "C:\\repo" turns "C:\\repo\\src\\a.cs" into "src/a.cs".
            return path.Replace(m_implementer.LocalPath, string.Empty).TrimStart(new[] { '\\' }).Replace('\\', '/');
        }
    }
}
