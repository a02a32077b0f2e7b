using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Subversion.Properties;
using SharpSvn;

namespace SelsaRen.SourceControl.Subversion
{
    /// <summary>
    /// Implements [SourceControlMerge] for the Subversion specifics
    /// </summary>
    internal class SubversionControlMerge : SourceControlMerge
    {
        public SubversionControlMerge(SourceControlImplementor implementor)
            : base(implementor)
        {
        }

        /// <summary>
        /// Performs the actual merge operation
        /// </summary>
        /// <param name="source">The branch that will be merged</param>
        /// <param name="target">The target branch</param>
        /// <param name="sourceVersion">Specify the version number of the source.
        ///                             If the source version equals [-1] then the latest version is used
        ///</param>
        /// <param name="comment">Describes the merge operation</param>
        /// <param name="commitRemotely">Indicates whether the merge should be in REMOTE/LOCAL mode</param>
        /// <returns>[ISourceControlResponse] describing the merge result</returns>
        public override ISourceControlResponse Merge(string source, string target,
            long sourceVersion, string comment, bool commitRemotely = false)
        {
            ISourceControlResponse response = new SourceControlResponse();
            //For this this target is already opened and initialized
            //Source have to be initialized
            if (String.IsNullOrEmpty(source))
            {
                response.AddWarning(Resources.EMPTY_SOURCE_ERROR);
                return response;
            }

            if (String.IsNullOrEmpty(target))
            {
                response.AddWarning(Resources.EMPTY_TARGET_ERROR);
                return response;
            }

            try
            {
                string targetRepoPath;
                if (!TryParsePath(target, out targetRepoPath))
                {
                    response.AddError(Resources.PARSE_TARGET_PATH_ERROR, target);
                    return response;
                }

                string sourceRepoPath;
                if (!TryParsePath(source, out sourceRepoPath))
                {
                    response.AddError(Resources.PARSE_TARGET_PATH_ERROR, source);
                    return response;
                }

                if (String.IsNullOrEmpty(comment))
                {
                    comment = String.Format(Resources.MERGE_BRANCH_COMMENT, source, target);
                }

                m_sourceRepoPath = sourceRepoPath;
                m_targetRepoPath = targetRepoPath;

                // The merge always reads from the source root's full repository URL; the revision
                // range below, not this target, picks the source revision.
                var sourceSvnTarget = SvnTarget.FromUri(new Uri((SourceRoot as SubversionControlItem).FullRepositoryPath));

                // we would copy all files from the target to the temp folder for the next phase
                // the reason is that local copies will allow us to check for conflicts checking the content
                // and other stuff and than return back all files which have conflict to the target dir
                CopyItems(new DirectoryInfo(TargetRoot.LocalPath), new DirectoryInfo(TempTargetFolder));

                //Get the latest version - revert all
                ISourceControlVersion version = SourceRoot.Version;
                SvnRevisionRange svnRevisionRange;
                // -1 means "latest". Any other number limits the range and, if that revision
                // exists in the source history, also picks the version fetched after a conflict;
                // an unknown number keeps the latest version for that fetch.
                if (sourceVersion != -1)
                {
                    version = SourceRoot.Versions.FirstOrDefault(v => v.VersionNumber == sourceVersion) ?? version;
                    // The range always starts at 0, so the whole source history up to the chosen
                    // revision is offered to the merge, e.g. sourceVersion 57 gives 0..57.
                    svnRevisionRange = new SvnRevisionRange(0, sourceVersion);
                }
                else
                {
                    svnRevisionRange = new SvnRevisionRange(0, SourceRoot.Version.VersionNumber);
                }

                // The list is reset here because the conflict handler appends to it during Merge
                // and the count decides between commit and conflict handling.
                ConflictFiles = new List<string>();
                SubversionControlImplementor targetImplementor = (TargetImplementor as SubversionControlImplementor);
                // Subscribed before Merge so every conflict reported during the merge is recorded;
                // the finally block removes it so repeated calls do not add duplicate handlers.
                targetImplementor.SvnClient.Conflict += SvnClientConflict;


                // everything in place now lets perform the merge
                if (!targetImplementor.SvnClient.Merge(TargetRoot.LocalPath, sourceSvnTarget, svnRevisionRange))
                {
                    // A false return from Merge ends the session and reports a generic failure; no
                    // commit and no reset of files happens on this path.
                    Logout();
                    response.AddWarning(Resources.MERGE_BRANCH_FAILED, "Unknown");
                    return response;
                }

                //Commit when there wasnt any conflicts
                if (ConflictFiles.Count == 0)
                {
                    response = Commit(comment);
                }
                else
                {
                    m_commitMessage = comment;
                    //We have to reset all files which had conflicts
                    ResetMergeResult();
                    //After merge we have to get the files from the source branch
                    SourceRoot.GetByVersion(version, SourceRoot.LocalPath, true, true);
                    response.SetMergeConflict();
                }
            }
            catch (SvnException ex)
            {
                response.AddWarning(Resources.MERGE_BRANCH_FAILED, ex.Message);
                Logger.Exception(ex);
            }
            catch (Exception ex)
            {
                response.AddError(Resources.MERGE_BRANCH_FAILED, ex.Message);
                Logger.Exception(ex);
            }
            finally
            {
                // Checks the backing field rather than the property, because reading
                // TargetImplementor would create an implementor just to unsubscribe.
                if (m_targetImplementor != null)
                {
                    (TargetImplementor as SubversionControlImplementor).SvnClient.Conflict -= SvnClientConflict;
                }
            }

            return response;
        }

        private void ResetMergeResult()
        {
            foreach (string conflictFile in ConflictFiles)
            {
                // Conflict paths are relative to the target root, so the same relative path
                // locates the file in both the snapshot and the target folder.
                File.Copy(Path.Combine(TempTargetFolder, conflictFile),
                    Path.Combine(TargetFolder, conflictFile), true);
            }
        }

        private void SvnClientConflict(object sender, SvnConflictEventArgs e)
        {
            string fileFullPath = e.MergedFile;
            // Strips the target root prefix to get a relative path; this assumes MergedFile always
            // starts with TargetRoot.LocalPath.
            string relativePath = fileFullPath.Remove(0, TargetRoot.LocalPath.Length);
            relativePath = PathHelper.Normalize(relativePath, PathNormalizeType.LocalDelimiter);

            ConflictFiles.Add(relativePath);
        }

        /// <summary>
        /// Performs a merge commit
        /// </summary>
        /// <param name="message">Describes the merge operation</param>
        /// <param name="commitRemotely">Indicates whether the commit should be in REMOTE/LOCAL mode</param>
        /// <returns></returns>
        public override ISourceControlResponse Commit(string message = null, bool commitRemotely = false)
        {
            // An empty message falls back to the comment stored by a conflicted Merge, so the
            // deferred commit keeps the original merge description.
            if (String.IsNullOrEmpty(message))
                message = m_commitMessage;

            ISourceControlResponse response = TargetRoot.CheckIn(false, true, message);
            // The session is ended after every commit, whatever the check-in response says.
            Logout();
            return response;
        }

        /// <summary>
        /// Creates a new SourceControlImplementor instance
        /// </summary>
        /// <param name="localPath">Path of the temp folder</param>
        /// <param name="branch">Name of the branch</param>
        /// <returns>A SourceControlImplementor instance</returns>
        private ISourceControlImplementor CreateImplementor(string localPath, string branch)
        {
            return
                (m_implementor as SubversionControlImplementor).CreateInstance(localPath, branch);
        }

        /// <summary>
        /// Resolves a given entity by the specified action
        /// </summary>
        /// <param name="entity">An item that needs resolving</param>
        /// <param name="action">what to do with item</param>
        /// <param name="solutionPath"></param>
        /// <returns></returns>
        public override ISourceControlResponse Resolve(string entity, ResolveMergeConflictAction action,
            string solutionPath = null)
        {
            SourceControlResponse response = new SourceControlResponse();
            try
            {
                SubversionControlFile conflictFile = Find(TargetRoot, entity) as SubversionControlFile;
                var implementor = (TargetImplementor as SubversionControlImplementor);
                // Starts at Mine, so an action not listed in the switch resolves by keeping the
                // target's version.
                SvnAccept value = SvnAccept.Mine;

                switch (action)
                {
                    case ResolveMergeConflictAction.KeepTarget:
                        value = SvnAccept.Mine;
                        break;
                    case ResolveMergeConflictAction.TakeSource:
                        value = SvnAccept.Theirs;
                        break;
                    case ResolveMergeConflictAction.Alternative:
                        value = SvnAccept.Merged;
                        // The user's file overwrites the conflicted working file before Resolve
                        // marks it as merged; solutionPath must be set for this action.
                        File.Copy(solutionPath, conflictFile.LocalPath, true);
                        break;
                }

                implementor.SvnClient.Resolve(conflictFile.LocalPath, value);
            }
            catch (Exception ex)
            {
                response.AddError(Resources.MERGE_BRANCH_FAILED, ex.Message);
                Logger.Exception(ex);
            }

            return response;
        }

        protected override ISourceControlItem Find(ISourceControlFolder folder, string entity)
        {
            // Entity paths are normalised to forward slashes and rooted at "$/" so they match the
            // folder's Find path format.
            return folder.Find("$/" + PathHelper.Normalize(entity, PathNormalizeType.RemoteDelimiter));
        }

        public override ISourceControlFolder SourceRoot
        {
            get { return SourceImplementor.Root; }
        }

        public override ISourceControlFolder TargetRoot
        {
            get { return TargetImplementor.Root; }
        }

        protected override ISourceControlImplementor SourceImplementor
        {
            get
            {
                // Created lazily on first use and then cached, so m_sourceRepoPath must be set
                // before the first access, as Merge does.
                return m_sourceImplementor ??
                       (m_sourceImplementor = CreateImplementor(SourceFolder, m_sourceRepoPath));
            }
        }

        protected override ISourceControlImplementor TargetImplementor
        {
            get
            {
                // Created lazily and cached; m_targetRepoPath must be set by Merge before the
                // first access.
                return m_targetImplementor ??
                       (m_targetImplementor = CreateImplementor(TargetFolder, m_targetRepoPath));
            }
        }

        private string TempTargetFolder
        {
            get { return Path.Combine(LocalTempFolder(), "TempTargetFolder"); }
        }
    }
}
