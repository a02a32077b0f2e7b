/*
 * Merges one Mercurial repository into another and carries the result through commit, push and
 * conflict resolution. Merge checks both paths, stores the parsed repository roots and the commit
 * message in fields, can move the source working copy to a chosen changeset, and then runs hg
 * merge in the target repository. A clean merge goes straight to Commit, which commits under the
 * target login, pushes to the remote and logs out. A conflicted merge stores the conflicting paths
 * in ConflictFiles and flags the response, leaving each file to Resolve. The source and target
 * implementors are created lazily from the stored paths, so Merge must set those fields before any
 * root is read.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Mercurial.Properties;
using SelsaRen.SourceControl.Mercurial.Utils.Extensions;
using Mercurial;
using System;
using System.IO;
using System.Linq;

namespace SelsaRen.SourceControl.Mercurial
{
    /// <summary>
    /// Implement functionality for merging different active branches.
    /// </summary>
    internal class MercurialControlMerge : SourceControlMerge, ISourceControlMerge
    {
        public MercurialControlMerge(MercurialControlImplementor controlImplementor) : base(controlImplementor)
        {
        }

        /// <summary>
        /// Merge source with target repo
        /// </summary>
        /// <param name="source">Source mercurial repo</param>
        /// <param name="target">Target mercurial repo</param>
        /// <param name="sourceVersion">Source version number</param>
        /// <param name="comment">Comment</param>
        /// <param name="commitRemotely">Commit to remote repo</param>
        /// <returns>ISourceControlResponse</returns>
        public override ISourceControlResponse Merge(string source, string target, long sourceVersion, string comment, bool commitRemotely = false)
        {
            //initialize response
            var response = new SourceControlResponse();

            #region Sanity Checks 

            // Empty source or target ends the call with a warning, not an error, and nothing is
            // merged.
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
                string sourcePathRepoRoot = null;
                // On a parse failure the warning names the path that could not be parsed.
                if (!TryParsePath(source, out sourcePathRepoRoot))
                {
                    response.AddWarning(Resources.PARSE_PATH_ERROR, source);
                    return response;
                }

                string targetRepoPathRepoRoot = null;
                if (!TryParsePath(target, out targetRepoPathRepoRoot))
                {
                    response.AddWarning(Resources.PARSE_PATH_ERROR, target);
                    return response;
                }

                // With no comment given, a default message is built from the source and target
                // paths.
                if (string.IsNullOrEmpty(comment))
                    comment = string.Format(Resources.MERGE_BRANCH_COMMENT, source, target);

                #endregion
                #region Execute merging

                // These fields must be set before SourceRoot or TargetImplementor is first read,
                // because both implementors are built from them and then cached.
                m_sourceRepoPath = sourcePathRepoRoot;
                m_targetRepoPath = targetRepoPathRepoRoot;

                m_commitMessage = comment;

                #region Update source selected item with selected changeset

                MercurialControlVersion version = null;
                // -1 means "merge the source as it is"; any other value is matched against
                // VersionNumber and the source working copy is updated to that changeset first.
                if (sourceVersion != -1)
                {
                    version = SourceRoot.Versions.FirstOrDefault(versionTemp => versionTemp.VersionNumber == sourceVersion)
                                         as MercurialControlVersion;
                    SourceRoot.GetByVersion(version, SourceRoot.LocalPath, true, true);
                }

                #endregion

                var repository = (TargetImplementor as MercurialControlImplementor).CreateRepository();
                var mergeCommand = new MergeCommand();
                // The "fail" merge tool makes hg leave conflicting files unmerged instead of
                // opening an interactive tool.
                mergeCommand.WithAdditionalArgument(sourcePathRepoRoot).WithMergeTool("fail");

                if (version != null)
                    mergeCommand.WithRevision(new RevSpec(version.Hash));

                repository.Execute<MergeResult>(mergeCommand);

                // this call is used to determine if there are any merge conflicts
                if (mergeCommand.Result == MergeResult.Success)
                    return Commit(comment);

                // Conflicting paths come from the result of a resolve run over the merge; they are
                // kept for callers, and the response is flagged as a merge conflict.
                ConflictFiles = repository.Resolve(new ResolveCommand().WithAction(ResolveAction.RepeatMerge)).Select(c => c.Path).ToList();
                response.SetMergeConflict();
                #endregion
            }
            catch (MercurialExecutionException mercurialException)
            {
                // Execution failures are reported as "merge not needed", other Mercurial errors as
                // warnings, and anything else as an error.
                Logger.Exception(mercurialException);
                response.AddWarning(Resources.MERGE_NOT_NEEDED);
            }
            catch (MercurialException exception)
            {
                Logger.Exception(exception);
                response.AddWarning(Resources.MERGE_BRANCH_FAILED, exception.Message);
            }
            catch(Exception exception)
            {
                Logger.Exception(exception);
                response.AddError(Resources.MERGE_BRANCH_FAILED, exception.Message);
            }

            return response;
        }


        /// <summary>
        /// Builds a Mercurial implementor for the given path on the default branch, then sets its
        /// active branch to the second argument.
        /// </summary>
        private ISourceControlImplementor CreateImplementor(string path,string branch)
        {
            var implementor = (m_implementor as MercurialControlImplementor).CreateInstance(path, "default");
            implementor.Activebranch = branch;

            return implementor;
        }

        /// <summary>
        /// Commit merged file and push to remote repo
        /// </summary>
        /// <param name="message">Commit message</param>
        /// <param name="commitRemotely">Commit to remote repo</param>
        /// <returns>ISourceControlResponse</returns>
        public override ISourceControlResponse Commit(string message = null, bool commitRemotely = false)
        {
            // Commits in the target repository, then pushes to its remote URL with authentication
            // and permission to create new branches; Logout runs in finally whatever the outcome.
            var response = new SourceControlResponse();

            try
            {
                // Falls back to the message that Merge stored when none is passed in.
                if (string.IsNullOrEmpty(message))
                    message = m_commitMessage;

                var push = new PushCommand();
                push.WithAllowCreatingNewBranch(true).WithDestination(m_targetRepoPath);

                var commit = new CommitCommand();
                // The commit author is overridden with the target implementor's login name.
                commit.WithMessage(message).WithOverrideAuthor(TargetImplementor.LoginName);
                
                var controlImplementor = TargetImplementor as MercurialControlImplementor;

                var repository = controlImplementor.CreateRepository();
                repository.Commit(commit);
                repository.Execute(controlImplementor.AuthenticateCommand(push.WithDestination(controlImplementor.RemoteUrl)));
                

                response.AddSuccess(Resources.MERGE_WAS_SUCCESSFUL);
            }
            catch (MercurialException exception)
            {
                Logger.Exception(exception);
                response.AddWarning(Resources.MERGE_BRANCH_FAILED, exception.Message);
            }
            catch (Exception exception)
            {
                // Any failure, Mercurial or not, is reported as a warning.
                Logger.Exception(exception);
                response.AddWarning(Resources.MERGE_BRANCH_FAILED, exception.Message);
            }
            finally
            {
                Logout();
            }

            return response;
        }

        /// <summary>
        /// Resolve the conflicts
        /// </summary>
        /// <param name="entity"> Entity to resolve</param>
        /// <param name="action"> Resolve action </param>
        /// <param name="solutionPath"> Path on solution made when conflict ocure</param>
        /// <returns></returns>
        public override ISourceControlResponse Resolve(string entity, ResolveMergeConflictAction action, string solutionPath = null)
        {
            var response = new SourceControlResponse();
            try
            {
                // The target file is looked up under the target root by the same entity path
                // passed to hg resolve.
                var fileTarget = Find(TargetRoot, entity) as MercurialControlFile;
                var command = new ResolveCommand();
                command.WithFile(entity);


                // TakeSource overwrites the target file with the source copy, Alternative copies
                // solutionPath over it and marks it resolved, and KeepTarget changes nothing; in
                // every case hg resolve then runs for that one file.
                switch (action)
                {
                    case ResolveMergeConflictAction.TakeSource:
                        File.Copy((Find(SourceRoot, entity) as MercurialControlFile).LocalPath, fileTarget.LocalPath, true);
                        break;

                    case ResolveMergeConflictAction.Alternative:
                        command.WithAction(ResolveAction.MarkResolved);
                        File.Copy(solutionPath, fileTarget.LocalPath, true);
                        break;

                    case ResolveMergeConflictAction.KeepTarget:
                        break;
                }

                (TargetImplementor as MercurialControlImplementor).CreateRepository().Resolve(command);
            }
            catch (Exception exception)
            {
                Logger.Exception(exception);
                response.AddError("Resolve failed: {0} Message:{1}", entity, exception.Message);
            }

            return response;
        }

        protected override ISourceControlImplementor TargetImplementor
        {
            get
            {
                // Created once on first access and cached, so later changes to the path fields do
                // not affect it.
                if (m_targetImplementor == null)
                   m_targetImplementor = CreateImplementor(base.TargetFolder, m_targetRepoPath);

                return m_targetImplementor;
            }
        }


        protected override ISourceControlImplementor SourceImplementor
        {
            get
            {
                if (m_sourceImplementor == null)
                    m_sourceImplementor = CreateImplementor(base.SourceFolder, m_sourceRepoPath);

                return m_sourceImplementor;
            }
        }


        /// <summary>
        /// Both roots go through the lazy implementors, so reading them before Merge has set the
        /// path fields builds implementors from null paths.
        /// </summary>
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
