/*
 * Commits a local workspace folder to Perforce. Callers first change files on disk through
 * AddChangeForCommit, and CommitChanges then turns those disk changes into opened files and
 * submits them. Before submitting, CommitChanges clears earlier open records, reconciles, drops
 * ",v" paths, and stops if files are locked by others or conflicts are reported. RevertChanges is
 * the shared undo path: it reconciles and then wipes every opened change under LocalPath, so a
 * failure anywhere discards all pending disk edits. All calls go through the implementor's
 * P4Server, ServerRepository, Workspace, LocalPath and RegisteredFiles.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Perforce.Properties;
using Perforce.P4;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using File = System.IO.File;

namespace SelsaRen.SourceControl.Perforce
{
    public class PerforceControlChangeSet : ISourceControlChangeSet
    {
        #region Fields

        readonly PerforceControlImplementor m_implementor;

        #endregion


        public PerforceControlChangeSet(PerforceControlImplementor implementor)
        {
            m_implementor = implementor;
        }
        
        /// <summary>
        /// Only remote commits are handled; when commitRemotely is false an error is returned
        /// without touching the workspace.
        /// </summary>
        public ISourceControlResponse CommitChanges(string repositoryPath, string comment, bool commitRemotely = false, int timeout = 10)
        {
            var response = new SourceControlResponse();
            try
            {
                if (!commitRemotely)
                {
                    response.AddError(Resources.COMMIT_NOT_SUPPORTED);
                    return response;
                }

                // "revert -k" drops any existing open records but keeps the local files. This way
                // the following reconcile opens files purely from the current disk state.
                m_implementor.P4Server.RunCommand("revert", 0U, false, new[] { "-k", m_implementor.LocalPath + @"\..." }, 2);

                // Reconcile opens files for add, edit or delete to match what is on disk. The next
                // revert then removes any opened paths ending in ",v" from the submission.
                m_implementor.P4Server.RunCommand("reconcile", 0U, false, new[] { m_implementor.LocalPath + @"\..." }, 1);
                m_implementor.P4Server.RunCommand("revert", 0U, false, new[] { m_implementor.LocalPath + @"\...,v" }, 1);

                var openedFiles = m_implementor.ServerRepository.GetOpenedFiles(new List<FileSpec>
                {
                    new LocalPath(m_implementor.LocalPath + @"\...")
                }, null);
                // A null result means no files are open, so there is nothing to submit.
                if (openedFiles == null)
                {
                    response.AddError(Resources.NOTHING_TO_COMMIT);
                    return response;
                }
                // Files locked by another user abort the commit, and RevertChanges also throws
                // away the prepared disk changes.
                if (AreLockedFiles(openedFiles))
                {
                    response.AddError(Resources.LOCKED_FILES);
                    this.RevertChanges();
                    return response;
                }
                var conflicts = GetConflicts();
                if (conflicts.Count != 0)
                {
                    response.AddError(Resources.CONFLICTS);
                    this.RevertChanges();
                    return response;
                }
                // Submits everything opened under LocalPath, with the comment as the changelist
                // description.
                SubmitCmdOptions submitOptions = new SubmitCmdOptions(SubmitFilesCmdFlags.None, 0, null, comment, null);
                m_implementor.Workspace.SubmitFiles(submitOptions, new LocalPath(m_implementor.LocalPath + @"\..."));
            }
            catch (Exception ex)
            {
                response.AddError("Failed commit! Error {0}", ExceptionHelper.GetExceptionInfo(ex));
                // Any exception during the commit, including from the submit, reverts the whole
                // workspace.
                RevertChanges();
            }
            return response;
        }

        /// <summary>
        /// Only Delete changes anything here; other change types return a success response without
        /// touching disk.
        /// </summary>
        public ISourceControlResponse AddChangeForCommit(string targetFilePath, CommitChangeType changeType, string resolutionType = null)
        {
            var response = new SourceControlResponse();
            try
            {
                if (changeType == CommitChangeType.Delete)
                {
                    if (!File.Exists(targetFilePath))
                        throw new Exception(String.Format("Cannot remove file {0}, it doesn't exist.", targetFilePath));
                    // Attributes such as read-only are cleared first so the delete does not fail.
                    File.SetAttributes(targetFilePath, FileAttributes.Normal);
                    File.Delete(targetFilePath);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                response.AddError(SelsaRen.Common.SourceControl.Properties.Resources.PREPARATION_OF_COMMIT_FAILED);
                RevertChanges();
            }
            return response;
        }
        /// <summary>
        /// Add fails if the target already exists and creates missing directories. Modify requires
        /// both files to exist. Delete requires the target. Modify and Delete clear attributes
        /// before writing.
        /// </summary>
        public ISourceControlResponse AddChangeForCommit(string sourceFilePath, string targetFilePath, CommitChangeType changeType, string resolutionType = null)
        {
            var response = new SourceControlResponse();
            try
            {
                switch (changeType)
                {
                    case CommitChangeType.Add:
                        if (File.Exists(targetFilePath))
                            throw new Exception(String.Format("File {0} already exists!", targetFilePath));
                        var directory = Path.GetDirectoryName(targetFilePath);
                        if (!Directory.Exists(directory))
                            Directory.CreateDirectory(directory);
                        File.Copy(sourceFilePath, targetFilePath, true);
                        break;
                    case CommitChangeType.Modify:
                        if (!File.Exists(sourceFilePath))
                            throw new Exception(String.Format("Cannot modify file {0}, source file {1} doesn't exist.", targetFilePath, sourceFilePath));
                        if (!File.Exists(targetFilePath))
                            throw new Exception(String.Format("Cannot modify file {0}, it doesn't exist.", targetFilePath));
                        File.SetAttributes(targetFilePath, FileAttributes.Normal);
                        File.Copy(sourceFilePath, targetFilePath, true);
                        break;
                    case CommitChangeType.Delete:
                        if (!File.Exists(targetFilePath))
                            throw new Exception(String.Format("Cannot remove file {0}, it doesn't exist.", targetFilePath));
                        File.SetAttributes(targetFilePath, FileAttributes.Normal);
                        File.Delete(targetFilePath);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                response.AddError(SelsaRen.Common.SourceControl.Properties.Resources.PREPARATION_OF_COMMIT_FAILED);
                // A failure reverts the entire workspace under LocalPath, so changes prepared by
                // earlier AddChangeForCommit calls are lost too.
                RevertChanges();
            }
            return response;
        }

        /// <summary>
        /// Reconcile runs first so that plain disk edits become opened files. Then "revert -w" can
        /// restore depot content and remove files that were opened for add.
        /// </summary>
        public void RevertChanges(bool offline = true)
        {
            m_implementor.P4Server.RunCommand("reconcile", 0U, false, new[] { m_implementor.LocalPath + @"\..." }, 1);
            m_implementor.P4Server.RunCommand("revert", 0U, false, new[] { m_implementor.LocalPath + @"\...,v" }, 1);
            m_implementor.P4Server.RunCommand("revert", 0U, false, new[] { "-w", m_implementor.LocalPath + @"\..." }, 2);
        }


        /// <summary>
        /// True only when the server's metadata marks at least one opened file as locked by another
        /// user.
        /// </summary>
        private bool AreLockedFiles(IEnumerable<global::Perforce.P4.File> openedFiles)
        {
            var fileMetadata = this.m_implementor.ServerRepository.GetFileMetaData(openedFiles.Select(f => (FileSpec)f).ToList(), null);
            return fileMetadata != null && fileMetadata.Any(m => m.OtherLock);
        }

        /// <summary>
        /// Temporarily moves the opened files into a new changelist and runs a preview-only resolve
        /// on RegisteredFiles, so nothing is actually resolved. It returns the records the server
        /// would need resolved, or an empty list when no files are open.
        /// </summary>
        private List<FileResolveRecord> GetConflicts()
        {
            List<FileResolveRecord> result = new List<FileResolveRecord>();
            List<FileSpec> list = new List<FileSpec>
            {
                new LocalPath(m_implementor.LocalPath + @"\...")
            };

            var fileList = m_implementor.ServerRepository.GetOpenedFiles(list, new GetOpenedFilesOptions(GetOpenedFilesCmdFlags.None, string.Empty, string.Empty, string.Empty, 0));
            if (fileList != null)
            {
                var changeList = m_implementor.ServerRepository.CreateChangelist(new Changelist());
                m_implementor.Workspace.ReopenFiles(list, new ReopenCmdOptions(changeList.Id, null));
                var conflictedFiles = m_implementor.Workspace.ResolveFiles(
                    m_implementor.RegisteredFiles, new ResolveCmdOptions(ResolveFilesCmdFlags.PreviewOnly, changeList.Id));
                // The files are moved back to the default changelist, and the temporary one is
                // force-deleted. The later submit then picks the files up from the default
                // changelist.
                m_implementor.Workspace.ReopenFiles(list, new ReopenCmdOptions(0, null));
                m_implementor.ServerRepository.DeleteChangelist(changeList, new ChangeCmdOptions(ChangeCmdFlags.Force));
                if (conflictedFiles != null && conflictedFiles.Any())
                {
                    result = conflictedFiles.ToList();
                }
            }
            return result;
        }
    }
}
