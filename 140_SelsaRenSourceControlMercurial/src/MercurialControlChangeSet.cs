using System;
using System.IO;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Mercurial.Utils.Extensions;
using SelsaRen.SourceControl.Mercurial.Properties;
using Mercurial;

namespace SelsaRen.SourceControl.Mercurial
{
    /// <summary>
    /// Provides Mercurial source control specific operations for <see cref="ISourceControlChangeSet"/> interface
    /// </summary>
    public class MercurialControlChangeSet : ISourceControlChangeSet
    {
        private readonly MercurialControlImplementor m_implementor;
        
        public MercurialControlChangeSet(MercurialControlImplementor implementor)
        {
            m_implementor = implementor;            
        }

        /// <summary>
        /// Commit changes that are pended for commit
        /// </summary>
        /// <param name="repositoryPath">The path to the repository to commit to</param>
        /// <param name="comment">The comment with this commit</param>
        /// <param name="commitRemotely">Specify whether to also commit to the remote server</param>
        /// <param name="timeout">Timeout to wait for the commit to finish before cancelling operation</param>
        public ISourceControlResponse CommitChanges(string repositoryPath, string comment, bool commitRemotely = false, int timeout = 10)
        {
            SourceControlResponse sourceControlResponse = new SourceControlResponse();

            try
            {
                Repository repo = m_implementor.CreateRepository();
                
                // Outgoing changes are only checked when pushing, so a local-only call with a
                // clean working copy reports nothing to commit.
                bool hasOutgoingChanges = commitRemotely && repo.Outgoing(m_implementor.AuthenticateCommand(new OutgoingCommand())).Any();

                //There are no changes to commit
                if (!(repo.Status(null).Any()) && !hasOutgoingChanges)
                {
                    sourceControlResponse.AddError(Resources.NOTHING_TO_COMMIT);
                    return sourceControlResponse;
                }

                // Status is queried again, so a change made after the first check is still picked
                // up or skipped.
                if (repo.Status(null).Any())
                {
                    // AddRemove makes the commit include new files and drop deleted ones without
                    // separate add and remove calls.
                    repo.Commit(new CommitCommand().WithTimeout(timeout).WithMessage(comment).WithOverrideAuthor(m_implementor.LoginName).WithAddRemove(true));
                }

                if (commitRemotely)
                {
                    //If there are incoming changes, merge them
                    if (repo.Incoming(this.m_implementor.AuthenticateCommand(new IncomingCommand())).Any())
                    {
                        try
                        {
                            repo.Pull(m_implementor.AuthenticateCommand(new PullCommand().WithTimeout(timeout)));

                            // With no default merge tool, conflicts are left unresolved rather
                            // than opened in an editor, so they show up as UnresolvedFiles.
                            var mergeResult = repo.Merge(new MergeCommand().WithoutDefaultMergeTool());

                            //Check if there are applicable conflicts
                            if (mergeResult == MergeResult.UnresolvedFiles)
                            {
                                sourceControlResponse.AddWarning(Resources.CONFLICT_OCCURED);
                                // On a conflict, RevertChanges discards the local commit and the
                                // pulled changesets, so nothing half-merged remains.
                                RevertChanges(true);
                                return sourceControlResponse;
                            }

                            //Commit merge
                            var mergeCommand = new CommitCommand()
                                .WithTimeout(timeout)
                                .WithOverrideAuthor(m_implementor.LoginName)
                                .WithMessage(string.Format("{0}-{1}", "Merge", comment));
                            repo.Commit(mergeCommand);
                        }
                        catch (Exception exception)
                        {
                            sourceControlResponse.AddError("Cannot pull remote changes. Error is occured {0}", exception.GetExceptionInfo());
                            RevertChanges(true);
                            return sourceControlResponse;
                        }
                    }
                    
                    //Push all committed changes to remote server                    
                    repo.Execute(m_implementor.AuthenticateCommand(new PushCommand().WithTimeout(timeout).WithDestination(m_implementor.RemoteUrl)));
                    sourceControlResponse.AddSuccess(Resources.SUCCESS);                    
                }
                
            }
            catch (Exception exception)
            {
                sourceControlResponse.AddError("Failed commit! Error {0}", exception.GetExceptionInfo());
                // Any failure, including a failed push, rolls the local repository back to match
                // the remote.
                RevertChanges(true);
            }

            return sourceControlResponse;
        }

        /// <summary>
        /// Adds changes when delete or modify object from repository
        /// </summary>
        /// <param name="targetFilePath">Target file which should be updated. It's <see cref="ISourceControlFile.LocalPath"/></param>
        /// <param name="changeType">Add, Edit or Delete</param>
        /// <param name="resolutionType">Optional: Sql name of the item (for instance foldername\filename.sql)</param>
        /// <returns>SourceControlResponse that holds status of the response and any error messages/warnings if occur</returns>
        public ISourceControlResponse AddChangeForCommit(string targetFilePath, CommitChangeType changeType, string resolutionType = null)
        {
            var sourceControlResponse = new SourceControlResponse();
            try
            {
                if (changeType == CommitChangeType.Delete)
                {
                    if (!File.Exists(targetFilePath))
                    {
                        throw new Exception(string.Format("Cannot remove file {0}, it doesn't exist.", targetFilePath));
                    }
                    // Only Delete does any work here; Add and Edit return success without touching
                    // the file.
                    File.Delete(targetFilePath);
                }
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
                sourceControlResponse.AddError(SelsaRen.Common.SourceControl.Properties.Resources.PREPARATION_OF_COMMIT_FAILED);
            }

            if (sourceControlResponse.IsError)
            {
                // Any preparation failure reverts all pending local work, not just this file.
                RevertChanges(true);
            }
            
            return sourceControlResponse;
        }

        /// <summary>
        /// Adds changes when delete or modify object from repository
        /// </summary>
        /// <param name="sourcePath">Path to the location of already updated version of file</param>
        /// <param name="targetPath">File which should be updated. It's <see cref="ISourceControlFile.LocalPath"/></param>
        /// <param name="changeType">Add, Edit or Delete</param>
        /// <param name="resolutionType">Optional: Sql name of the item (for instance foldername\filename.sql)</param>
        /// <returns>SourceControlResponse that holds status of the response and any error messages/warnings if occur</returns>
        public ISourceControlResponse AddChangeForCommit(string sourcePath, string targetPath, CommitChangeType changeType, string resolutionType = null)
        {
            var sourceControlResponse = new SourceControlResponse();
            try
            {
                switch (changeType)
                {
                    case CommitChangeType.Add:
                        if (File.Exists(targetPath))
                        {
                            throw new Exception(string.Format("File {0} already exists!", targetPath));
                        }
                        var dir = Path.GetDirectoryName(targetPath);
                        // Path.GetDirectoryName returns null for a root path, which makes
                        // Directory.Exists false and CreateDirectory throw, so preparation fails.
                        if (!Directory.Exists(dir))
                        {
                            Directory.CreateDirectory(dir);
                        }
                        
                        // Overwrite is allowed although the target was just checked to be absent,
                        // so a file created in between is replaced.
                        File.Copy(sourcePath, targetPath, true);
                        break;
                    case CommitChangeType.Modify:
                        if (!File.Exists(targetPath))
                        {
                            throw new Exception(string.Format("Cannot modify file {0}, it doesn't exist.", targetPath));
                        }
                        File.Copy(sourcePath, targetPath, true);
                        break;
                    case CommitChangeType.Delete:
                        if (!File.Exists(targetPath))
                        {
                            throw new Exception(string.Format("Cannot remove file {0}, it doesn't exist.", targetPath));
                        }
                        File.Delete(targetPath);
                        break;
                }
            }
            catch (Exception exc)
            {
                Logger.Exception(exc);
                sourceControlResponse.AddError(SelsaRen.Common.SourceControl.Properties.Resources.PREPARATION_OF_COMMIT_FAILED);
            }
            
            if (sourceControlResponse.IsError)
                RevertChanges(true);
            
            return sourceControlResponse;
        }

        /// <summary>
        /// Revert changes that are pended for commit
        /// </summary>
        public void RevertChanges(bool offline)
        {
            try
            {
                var repo = m_implementor.CreateRepository();
                // A clean update to the current revision drops uncommitted edits; purge then
                // removes untracked files.
                repo.Update(new UpdateCommand().WithTimeout(300).WithClean(true).WithRevision(repo.Identify(null)));
                repo.Execute(new MercurialPurgeCommand());

                var changesets = repo.Outgoing(m_implementor.AuthenticateCommand(new OutgoingCommand())).ToList();

                if (changesets.Any())
                {
                    // Strips from the first outgoing changeset, the earliest unpushed one,
                    // which also removes its descendants.
                    repo.Execute(new MercurialStripCommand(changesets.First().Hash, true).WithTimeout(300));

                    // Remaining children of the working parent are stripped one by one to drop
                    // unpushed heads the first strip missed.
                    foreach (var child in repo.Log(repo.Identify(null).Children).ToList())
                        repo.Execute(new MercurialStripCommand(child.Hash, true).WithTimeout(300));
                }
            }
            catch (Exception exception)
            {
                // Errors are only logged, so callers cannot tell if the rollback failed.
                Logger.Error("RevertChangesMadeToLocalRepo: Exception: {0}", exception.Message);
            }
        }
    }
}
