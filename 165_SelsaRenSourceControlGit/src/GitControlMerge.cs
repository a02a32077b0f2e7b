using System;
using System.IO;
using System.Linq;
using NGit;
using NGit.Api;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Git.Properties;

namespace SelsaRen.SourceControl.Git
{
    /// <summary>
    /// Merges one branch into another in a working copy of the target branch in a temp folder.
    /// </summary>
    internal class GitControlMerge : SourceControlMerge, ISourceControlMerge
    {
        public GitControlMerge(GitControlImplementor controlImplementor) : base(controlImplementor)
        {
        }

        public override ISourceControlResponse Merge(string source, string target, long sourceVersion, string comment, bool commitRemotely = false)
        {
            var response = new SourceControlResponse();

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
                string sourceBranch;
                if (!TryParsePath(source, out sourceBranch))
                {
                    response.AddWarning(Resources.PARSE_PATH_ERROR, source);
                    return response;
                }

                string targetBranch;
                if (!TryParsePath(target, out targetBranch))
                {
                    response.AddWarning(Resources.PARSE_TARGET_PATH_ERROR, target);
                    return response;
                }

                if (sourceBranch.Equals(targetBranch))
                {
                    response.AddWarning(Resources.MERGE_SOURCE_AND_TARGET_EQUAL, targetBranch);
                    return response;
                }

                m_sourceRepoPath = sourceBranch;
                m_targetRepoPath = targetBranch;
                m_commitMessage = comment;

                var client = ((GitControlImplementor)TargetImplementor).Client;
                // -1 merges the head of the source branch, any other value that version of it.
                var sourceRef = client.GetRepository().GetRef(Utils.Constants.ORIGIN + sourceBranch);
                NGit.Revwalk.RevCommit sourceCommit = null;
                if (sourceVersion != -1)
                {
                    var version = SourceRoot.Versions.FirstOrDefault(v => v.VersionNumber == sourceVersion) as GitControlVersion;
                    if (version == null)
                    {
                        response.AddError(Resources.UNABLE_TO_LOAD_VERSION, sourceVersion);
                        return response;
                    }
                    sourceCommit = version.Commit;
                }

                var result = sourceCommit == null ? client.Merge().Include(sourceRef).Call() : client.Merge().Include(sourceCommit).Call();
                switch (result.GetMergeStatus())
                {
                    case MergeStatus.CONFLICTING:
                        ConflictFiles = client.Status().Call().GetConflicting().ToList();
                        response.SetMergeConflict();
                        return response;
                    case MergeStatus.ALREADY_UP_TO_DATE:
                        response.AddSuccess(Resources.MERGE_WAS_SUCCESSFUL);
                        return response;
                    default:
                        return Commit(comment, commitRemotely);
                }
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
                response.AddError(Resources.MERGE_BRANCH_FAILED, source, target, exception.Message, string.Empty);
            }

            return response;
        }

        public override ISourceControlResponse Commit(string message = null, bool commitRemotely = false)
        {
            var response = new SourceControlResponse();

            try
            {
                if (string.IsNullOrEmpty(message))
                    message = m_commitMessage;

                var client = ((GitControlImplementor)TargetImplementor).Client;
                client.Add().AddFilepattern(".").Call();
                client.Commit().SetMessage(message)
                    .SetAuthor(TargetImplementor.LoginName, string.Empty)
                    .SetCommitter(TargetImplementor.LoginName, string.Empty).Call();
                client.Push().Call();

                response.AddSuccess(Resources.MERGE_WAS_SUCCESSFUL);
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
                response.AddError(Resources.MERGE_BRANCH_FAILED, m_sourceRepoPath, m_targetRepoPath, exception.Message, string.Empty);
            }
            finally
            {
                Logout();
            }

            return response;
        }

        public override ISourceControlResponse Resolve(string entity, ResolveMergeConflictAction action, string solutionPath = null)
        {
            var response = new SourceControlResponse();
            try
            {
                var fileTarget = Find(TargetRoot, entity) as GitControlFile;

                switch (action)
                {
                    case ResolveMergeConflictAction.TakeSource:
                        File.Copy((Find(SourceRoot, entity) as GitControlFile).LocalPath, fileTarget.LocalPath, true);
                        break;

                    case ResolveMergeConflictAction.Alternative:
                        File.Copy(solutionPath, fileTarget.LocalPath, true);
                        break;

                    case ResolveMergeConflictAction.KeepTarget:
                        break;
                }

                var client = ((GitControlImplementor)TargetImplementor).Client;
                client.Add().AddFilepattern(Utils.GitPathHelper.ToGitFriendlyPathString(fileTarget.LocalPath, TargetRoot.LocalPath)).Call();
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
                response.AddError(Resources.RESOLVE_FAILED);
            }

            return response;
        }

        private ISourceControlImplementor CreateImplementor(string path, string branch)
        {
            return ((GitControlImplementor)m_implementor).CreateInstance(path, branch);
        }

        protected override ISourceControlImplementor TargetImplementor
        {
            get
            {
                if (m_targetImplementor == null)
                    m_targetImplementor = CreateImplementor(TargetFolder, m_targetRepoPath);

                return m_targetImplementor;
            }
        }

        protected override ISourceControlImplementor SourceImplementor
        {
            get
            {
                if (m_sourceImplementor == null)
                    m_sourceImplementor = CreateImplementor(SourceFolder, m_sourceRepoPath);

                return m_sourceImplementor;
            }
        }

        public override ISourceControlFolder TargetRoot
        {
            get { return TargetImplementor.Root; }
        }

        public override ISourceControlFolder SourceRoot
        {
            get { return SourceImplementor.Root; }
        }
    }
}
