/*
 * Merges one TFS branch path into another through a target workspace, reports the outcome in a
 * response, and supports resolving conflicts and committing afterwards. Merge stores the source
 * and target repository paths in shared fields that the lazily created source and target
 * implementors, Resolve and Commit all read, so Merge (or SetSource for the source) has to run
 * before the others. When the merge leaves conflicts, the source branch is fetched into the source
 * folder, the conflicting files are listed relative to the target path, and the commit message is
 * kept for Commit. Without conflicts, the pending changes are checked in at once. Logout removes
 * the workspace mappings of whichever implementors exist.
 */
using Microsoft.TeamFoundation.VersionControl.Client;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using System;
using System.IO;
using System.Linq;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.SourceControl.TFS.Properties;
using SelsaRen.SourceControl.TFS.Internals;

namespace SelsaRen.SourceControl.TFS
{
    /// <summary>
    /// Defines the source control merger for TFS
    /// </summary>
    public class TFSControlMerge : SourceControlMerge, ISourceControlMerge
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TFSControlMerge"/> class
        /// </summary>
        /// <param name="implementor">Implementator</param>
        public TFSControlMerge(SourceControlImplementor implementor) : base(implementor)
        {
        }

        /// <summary>
        /// Merges source branch path to target branch. If comment is null or empty than default comment will be added
        /// </summary>
        /// <param name="source">Source to merge</param>
        /// <param name="target">Target branch</param>
        /// <param name="sourceVersion">Source version</param>
        /// <param name="comment">Comment to be added</param>
        /// <returns>Returns response</returns>
        /// <param name="commitRemotely"></param>
        public override ISourceControlResponse Merge(string source, string target, long sourceVersion, string comment, bool commitRemotely = false)
        {
            Logger.Trace(Resources.METHODIN, "ISourceControlResponse Merge(string source, string target, ISourceControlVersion sourceVersion) [TFSControlBranch]");

            TFSControlResponse response = new TFSControlResponse();
            // Empty input returns a warning rather than an error, and nothing is touched on the
            // server.
            if (string.IsNullOrEmpty(source))
            {
                response.AddWarning(Resources.EMPTY_SOURCE_ERROR);
                return response;
            }

            if (string.IsNullOrEmpty(target))
            {
                response.AddWarning(Resources.EMPTY_TARGET_ERROR);
                return response;
            }

            try
            {
                // A value of -1 selects the latest version; any other value is taken as a
                // changeset number, so 1234 merges the source as it was at changeset 1234.
                VersionSpec versionSpec = VersionSpec.Latest;
                if (sourceVersion != -1L)
                {
                    versionSpec = new ChangesetVersionSpec((int)sourceVersion);
                }

                if (string.IsNullOrEmpty(comment))
                {
                    comment = string.Format(Resources.MERGE_BRANCH_COMMENT, source, target);
                }

                // The paths must be set before TargetImplementor is first read below, because that
                // getter creates the implementor for m_targetRepoPath.
                m_sourceRepoPath = source;
                m_targetRepoPath = target;

                TFSControlImplementor tfsImplementor = TargetImplementor as TFSControlImplementor;

                // Brings the target workspace up to date so the merge runs against the current
                // server state.
                TargetRoot.GetLatestVersion(TargetRoot.LocalPath, true, true);

                // ForceMerge with full recursion merges the whole source tree without taking
                // locks; the returned status tells whether anything was needed and how many
                // conflicts remain.
                GetStatus status = tfsImplementor.Workspace.Merge(m_sourceRepoPath, m_targetRepoPath, null, versionSpec, LockLevel.None, RecursionType.Full, MergeOptions.ForceMerge);

                if (!status.NoActionNeeded && status.NumConflicts > 0)
                {
                    // Conflicts are queried recursively under the target path, so the list covers
                    // every file the merge just left in conflict.
                    Conflict[] conflicts = tfsImplementor.Workspace.QueryConflicts(new string[] { m_targetRepoPath }, true);

                    // The source branch is fetched locally, at latest or at the requested
                    // changeset, so that the conflicting source files are available on disk.
                    if (sourceVersion == -1L)
                    {
                        SourceImplementor.Root.SetLocalPath(SourceFolder, true);
                        response.Join(SourceRoot.Get(true, true));
                    }
                    else
                    {
                        // Reading the property forces the source implementor to be created and its
                        // root loaded before Versions is used.
                        _ = SourceImplementor;
                        // If no version has this number, FirstOrDefault yields null and that null
                        // is what GetByVersion receives.
                        ISourceControlVersion version = SourceRoot.Versions.FirstOrDefault(v => v.VersionNumber == sourceVersion);
                        response.Join(SourceImplementor.Root.GetByVersion(version, SourceFolder, true, true));
                        SourceImplementor.Root.SetLocalPath(SourceFolder, true);
                    }

                    // Each conflict path is made relative to the target and turned into a Windows
                    // path: with target $/P/Main, $/P/Main/src/a.cs becomes \src\a.cs, the form
                    // Resolve expects back.
                    ConflictFiles = conflicts.Select(c => c.YourServerItem.Remove(0, m_targetRepoPath.Length).Replace("/", @"\")).ToList();
                    // Kept for Commit, which uses it when called without a message.
                    m_commitMessage = comment;
                    response.SetMergeConflict();
                }
                else if (status.NoActionNeeded)
                {
                    response.AddWarning(Resources.MERGE_NOT_NEEDED);
                    return response;
                }

                PendingChange[] changes = tfsImplementor.Workspace.GetPendingChanges();
                // With conflicts, nothing is checked in here; the changes stay pending until
                // Resolve and Commit handle them.
                if (changes.Length > 0 && status.NumConflicts == 0)
                {
                    // TFS 2017 servers use the parameter object; other servers use the older
                    // overload, whose obsolete warning is suppressed around the call.
                    if (tfsImplementor.TFSServerVersion == TfsVersion.Tfs2017)
                    {
                        WorkspaceCheckInParameters parameters = new WorkspaceCheckInParameters(changes, comment);
                        tfsImplementor.Workspace.CheckIn(parameters);
                    }
                    else
                    {
#pragma warning disable 618
                        tfsImplementor.Workspace.CheckIn(changes, comment);
#pragma warning restore 618
                    }

                    response.Add(changes);
                }
            }
            catch (Exception ex)
            {
                // Any failure becomes an error in the response, and the workspace mappings are
                // removed through Logout.
                response.AddError(ex.Message);
                Logger.Exception(ex);
                Logout();
            }

            Logger.Trace(Resources.METHODOUT, "ISourceControlResponse Merge(string source, string target, ISourceControlVersion sourceVersion) [TFSControlBranch]");

            return response;
        }

        /// <summary>
        /// Commits current changes. If message is empty default message will be aded
        /// </summary>
        /// <param name="message">Comment for commited files</param>
        /// <param name="commitRemotely"></param>
        /// <returns>Returns response</returns>
        public override ISourceControlResponse Commit(string message = null, bool commitRemotely = false)
        {
            TFSControlResponse response = new TFSControlResponse();
            try
            {
                TFSControlImplementor tfsImplementor = TargetImplementor as TFSControlImplementor;

                if (string.IsNullOrEmpty(message))
                {
                    // Falls back to the message saved by a conflicted Merge; this stays null if
                    // Merge has not stored one.
                    message = m_commitMessage;
                }

                // Every pending change in the target workspace is checked in, not only those made
                // by the merge.
                PendingChange[] changes = tfsImplementor.Workspace.GetPendingChanges();
                if (changes.Length > 0)
                {
                    if (tfsImplementor.TFSServerVersion == TfsVersion.Tfs2017)
                    {
                        WorkspaceCheckInParameters parameters = new WorkspaceCheckInParameters(changes, message);
                        tfsImplementor.Workspace.CheckIn(parameters);
                    }
                    else
                    {
#pragma warning disable 618
                        tfsImplementor.Workspace.CheckIn(changes, message);
#pragma warning restore 618
                    }
                    
                    response.Add(changes);
                    // Mappings are removed only after a check-in that had changes; with no pending
                    // changes, or on failure, the workspace stays mapped.
                    Logout();
                }
            }
            catch (Exception ex)
            {
                response.AddError(ex.Message);
                Logger.Exception(ex);
            }

            return response;
        }

        /// <summary>
        /// Creates instance of implementator
        /// </summary>
        /// <param name="localPath">Local folder path</param>
        /// <param name="branch">Branch</param>
        /// <returns>Implementator instance</returns>
        private ISourceControlImplementor CreateImplementor(string localPath, string branch)
        {
            // Creates a new implementor of the same kind as the one this merger was built with,
            // bound to the given local folder and branch.
            return (m_implementor as TFSControlImplementor).CreateInstance(localPath, branch);
        }

        /// <summary>
        /// Logout from server
        /// </summary>
        public override void Logout()
        {
            // clear workspace
            m_targetImplementor?.RemoveMapping(TargetRoot.LocalPath);
            // The null-conditional call skips evaluating the root argument when no implementor
            // exists, so logging out never creates an implementor just to remove its mapping.
            m_sourceImplementor?.RemoveMapping(SourceRoot.LocalPath);
            base.Logout();
        }

        /// <summary>
        /// Resolves the conflict
        /// </summary>
        /// <param name="entity">Item</param>
        /// <param name="action">Action: ResolveMergeConflictAction</param>
        /// <param name="solutionPath">Path to store solution</param>
        /// <returns>Response</returns>
        public override ISourceControlResponse Resolve(string entity, ResolveMergeConflictAction action, string solutionPath = null)
        {

            TFSControlImplementor tfsImplementor = TargetImplementor as TFSControlImplementor;

            Conflict[] conflicts = tfsImplementor.Workspace.QueryConflicts(new string[] { m_targetRepoPath }, true);
            // Reverses the mapping made in Merge: \src\a.cs under target $/P/Main becomes
            // $/P/Main/src/a.cs, which must equal the conflict's server path exactly.
            string serverItem = string.Format("{0}{1}", m_targetRepoPath, entity.Replace(@"\", "/"));
            Conflict conflict = conflicts.FirstOrDefault(c => c.YourServerItem == serverItem);
            // These lookups run outside the try, so their failures reach the caller instead of
            // being added to the response.
            TFSControlFile file = Find(TargetRoot, serverItem) as TFSControlFile;

            SourceControlResponse response = new SourceControlResponse();
            try
            {
                // If no conflict matched, setting Resolution throws, and that failure is reported
                // as a resolve error.
                switch (action)
                {
                    case ResolveMergeConflictAction.TakeSource:
                        conflict.Resolution = Resolution.AcceptTheirs;
                        break;
                    case ResolveMergeConflictAction.KeepTarget:
                        conflict.Resolution = Resolution.AcceptYours;
                        break;
                    case ResolveMergeConflictAction.Alternative:
                        conflict.Resolution = Resolution.AcceptMerge;
                        // For the alternative action, the target's local file is copied to
                        // solutionPath, overwriting any file already there.
                        File.Copy(file.LocalPath, solutionPath, true);
                        break;
                }

                tfsImplementor.Workspace.ResolveConflict(conflict);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                response.AddError("Resolve failed: {0} Message:{1}", entity, ex.Message);
            }

            return response;
        }

        /// <summary>
        /// Sets the source
        /// </summary>
        /// <param name="sourceBranch">Source branch</param>
        /// <returns>Response</returns>
        public override ISourceControlResponse SetSource(string sourceBranch)
        {
            SourceControlResponse response = new SourceControlResponse();
            try
            {
                // Only an existing source implementor is logged out and has its folder cleaned;
                // otherwise nothing has been fetched yet.
                if (m_sourceImplementor != null)
                {
                    m_sourceImplementor.Logout();
                    IOHelper.CleanDirectory(SourceFolder, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                response.AddError("SetSource failed: '{0}' Message: '{1}'", sourceBranch, ex.Message);
            }

            // These assignments run even after a failure above; clearing the implementor makes the
            // next SourceImplementor read create one for the new branch.
            m_sourceRepoPath = sourceBranch;
            m_sourceImplementor = null;
            return response;
        }

        /// <summary>
        /// Finds the item
        /// </summary>
        /// <param name="folder">Folder to look for item</param>
        /// <param name="entity">Item to find</param>
        /// <returns>Item</returns>
        protected override ISourceControlItem Find(ISourceControlFolder folder, string entity)
        {
            return folder.Find(entity);
        }

        /// <summary>
        /// Gets the source root folder
        /// </summary>
        public override ISourceControlFolder SourceRoot => SourceImplementor.Root;
        
        /// <summary>
        /// Gets the target root folder
        /// </summary>
        public override ISourceControlFolder TargetRoot => TargetImplementor.Root;

        /// <summary>
        /// Gets the source implementator
        /// </summary>
        protected override ISourceControlImplementor SourceImplementor
        {
            get
            {
                // Created on first use from SourceFolder and the current source path; reading Root
                // loads the root folder right away.
                if (m_sourceImplementor == null)
                {
                    m_sourceImplementor = CreateImplementor(SourceFolder, m_sourceRepoPath);
                    _ = m_sourceImplementor.Root;
                }

                return m_sourceImplementor;
            }
        }

        /// <summary>
        /// Gets the target implementator
        /// </summary>
        protected override ISourceControlImplementor TargetImplementor
        {
            get
            {
                if (m_targetImplementor == null)
                {
                    // Created on first use from TargetFolder and m_targetRepoPath, and its root is
                    // then mapped to TargetFolder so that workspace operations act on that folder.
                    m_targetImplementor = CreateImplementor(TargetFolder, m_targetRepoPath);
                    (m_targetImplementor.Root as TFSControlFolder).SetLocalPath(TargetFolder, true);
                }

                return m_targetImplementor;
            }
        }
    }
}
