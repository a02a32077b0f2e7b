using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Subversion.Properties;
using SharpSvn;

namespace SelsaRen.SourceControl.Subversion
{
    /// <summary>
    /// Represents a concrete Subversion control changeset
    /// </summary>
    public class SubversionControlChangeSet : ISourceControlChangeSet
    {
        #region Fields

        readonly SubversionControlImplementor m_subversionImplementator;
        /// <summary>
        /// Paths queued since the last successful commit, with the change kind needed to undo each
        /// one; keys are unique.
        /// </summary>
        readonly Dictionary<string, CommitChangeType> m_pathsForRevert;

        #endregion

        #region ISourceControl methods implementation

        /// <summary>
        /// Initializes new instance of Subversion control changeset implementation class
        /// </summary>
        /// <param name="subversionImplementator">Subversion control implementator</param>
        public SubversionControlChangeSet(SubversionControlImplementor subversionImplementator)
        {
            m_subversionImplementator = subversionImplementator;
            m_pathsForRevert = new Dictionary<string, CommitChangeType>();
        }

        /// <summary>
        /// Performs working copy commit operation
        /// </summary>
        /// <param name="repositoryPath">Target path</param>
        /// <param name="comment">Commit comment</param>
        /// <param name="commitRemotely">Determine if changes should be pushed to remote source</param>
        /// <param name="timeout">Timeout</param>
        /// <returns>Subversion operaton result</returns>
        public ISourceControlResponse CommitChanges(string repositoryPath, string comment, bool commitRemotely = false, int timeout = 10)
        {
            SourceControlResponse response = new SourceControlResponse();

            try
            {
                SvnCommitArgs commitParameters = new SvnCommitArgs
                {
                    LogMessage = comment
                };

                m_subversionImplementator.SvnClient.Commit(repositoryPath, commitParameters);
                response.AddSuccess(Resources.SUCCESS);

                // The queue is cleared only after a successful commit, so failed commits can still
                // be reverted.
                m_pathsForRevert.Clear();
            }
            catch (SvnIllegalTargetException ex)
            {
                response.AddError(Resources.SVNCHECKINFILENOTWORKINGCOPY, repositoryPath, ex.InnerException?.Message ?? ex.Message);
                // Every failure path reverts all queued changes, including local file deletes for
                // added items.
                RevertChanges(true);
            }
            catch (SvnFileSystemOutOfDateException ex)
            {
                response.AddWarning(Resources.SVNCOMMITCONFLICT, ex.RootCause);
                RevertChanges(true);
            }
            catch (SvnWorkingCopyException ex)
            {
                // A working copy that is not up to date is reported as a conflict warning rather
                // than an error.
                if (ex.SvnErrorCode == SvnErrorCode.SVN_ERR_WC_NOT_UP_TO_DATE)
                {
                    response.AddWarning(Resources.SVNCOMMITCONFLICT, ex.RootCause);
                }
                else
                {
                    response.AddError(Resources.SVNCHECKINFAILED, ExceptionHelper.GetExceptionInfo(ex.RootCause));
                }
                RevertChanges(true);
            }
            catch (Exception ex)
            {
                response.AddError(Resources.SVNCHECKINFAILED, ExceptionHelper.GetExceptionInfo(ex));
                RevertChanges(true);
            }

            return response;
        }

        /// <summary>
        /// Adds changes to the pending changeset
        /// </summary>
        /// <param name="targetPath">Target item path</param>
        /// <param name="changeType">Change type</param>
        /// <param name="resolutionType">Used as the conflict resolution type when a conflict occurs during the commit operation</param>
        /// <returns></returns>
        public ISourceControlResponse AddChangeForCommit(string targetPath, CommitChangeType changeType, string resolutionType = null)
        {
            SourceControlResponse response = new SourceControlResponse();

            try
            {
                switch (changeType)
                {
                    case CommitChangeType.Add:
                    {
                        try
                        {
                            // GetInfo succeeding means the path is already versioned, so nothing
                            // is queued or added.
                            m_subversionImplementator.SvnClient.GetInfo(targetPath, out var info);
                        }
                        catch
                        {
                            // Queued before the Add call so a failing Add is still undone by the
                            // revert below.
                            m_pathsForRevert.Add(targetPath, changeType);

                            SvnAddArgs parameters = new SvnAddArgs
                            {
                                Depth = SvnDepth.Infinity,
                                AddParents = true
                            };

                            m_subversionImplementator.SvnClient.Add(targetPath, parameters);
                        }
                        break;
                    }
                    case CommitChangeType.Modify:
                    {
                        // Update only records the path; the file contents are expected to be
                        // changed elsewhere.
                        m_pathsForRevert.Add(targetPath, changeType);
                        break;
                    }
                    case CommitChangeType.Delete:
                    {
                        m_pathsForRevert.Add(targetPath, changeType);
                        m_subversionImplementator.SvnClient.Delete(targetPath);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                response.AddError(SelsaRen.Common.SourceControl.Properties.Resources.PREPARATION_OF_COMMIT_FAILED);

                // A duplicate path makes Dictionary.Add throw, which also reverts every change
                // queued so far.
                RevertChanges();
            }

            return response;
        }

        /// <summary>
        /// Adds changes to the pending changeset
        /// </summary>
        /// <param name="sourcePath">Source item that has been changed</param>
        /// <param name="targetPath">Target item path</param>
        /// <param name="changeType">Change type</param>
        /// <param name="resolutionType">Used as the conflict resolution type when a conflict occurs during the commit operation</param>
        /// <returns></returns>
        public ISourceControlResponse AddChangeForCommit(string sourcePath, string targetPath, CommitChangeType changeType, string resolutionType = null)
        {
            SourceControlResponse response = new SourceControlResponse();

            try
            {
                switch (changeType)
                {
                    case CommitChangeType.Add:
                    {
                        // Recorded first so a failure in the copy or add still deletes the copied
                        // file on revert.
                        m_pathsForRevert.Add(targetPath, changeType);

                        string directoryPath = System.IO.Path.GetDirectoryName(targetPath);
                        if (!Directory.Exists(directoryPath))
                        {
                            // The target folder may not exist yet for a new item; Add with
                            // AddParents then versions it too.
                            Directory.CreateDirectory(directoryPath);
                        }

                        //Copies new file and replaces the old workin copy
                        File.Copy(sourcePath, targetPath, true);

                        //Adds the file
                        SvnAddArgs parameters = new SvnAddArgs
                        {
                            Depth = SvnDepth.Infinity,
                            AddParents = true
                        };

                        m_subversionImplementator.SvnClient.Add(targetPath, parameters);

                        break;
                    }
                    case CommitChangeType.Modify:
                    {
                        m_pathsForRevert.Add(targetPath, changeType);
                        File.Copy(sourcePath, targetPath, true);
                        break;
                    }
                    case CommitChangeType.Delete:
                    {
                        m_pathsForRevert.Add(targetPath, changeType);
                        m_subversionImplementator.SvnClient.Delete(targetPath);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                response.AddError(SelsaRen.Common.SourceControl.Properties.Resources.PREPARATION_OF_COMMIT_FAILED);

                RevertChanges(true);
            }

            return response;
        }

        /// <summary>
        /// Removes all changes from the pending changeset
        /// </summary>
        /// <param name="offline">Determine if the local changes should be reverted</param>
        public void RevertChanges(bool offline = true)
        {
            //Reverts all references in the subversion work copy
            foreach (var path in m_pathsForRevert)
            {
                // Infinite depth also reverts contents of added or deleted folders.
                SvnRevertArgs revertParameters = new SvnRevertArgs
                {
                    Depth = SvnDepth.Infinity
                };

                m_subversionImplementator.SvnClient.Revert(path.Key, revertParameters);

                //Reverts changes in the local work copy
                RevertChangeToWorkingCopyForItem(path.Key, path.Value);                
            }

            // Cleared after the loop; an exception from Revert leaves the remaining entries
            // queued.
            m_pathsForRevert.Clear();
        }

        /// <summary>
        /// Reverts the changes to the work copy of the item
        /// </summary>
        /// <param name="filePath">Full work copy file path</param>
        /// <param name="changeType">Projected change</param>
        private void RevertChangeToWorkingCopyForItem(string filePath, CommitChangeType changeType)
        {
            if (changeType == CommitChangeType.Add)
            {
                // Revert only unversions an added item, so the local copy is deleted here as well.
                if (Directory.Exists(filePath))
                {
                    Directory.Delete(filePath, true);
                }
                else
                {
                    File.Delete(filePath);
                }

                //Subversion creates parent folders - checks is it empty and deletes it
                string folderToDelete = System.IO.Path.GetDirectoryName(filePath);

                // Only the immediate parent is removed, and only when it is empty and was not
                // versioned before the add.
                if (!string.IsNullOrEmpty(folderToDelete) && Directory.GetFileSystemEntries(folderToDelete).Length == 0 && !IsVersionedFolder(folderToDelete))
                {
                    Directory.Delete(folderToDelete);
                }
            }
        }

        private bool IsVersionedFolder(string folderPath)
        {
            try
            {
                m_subversionImplementator.SvnClient.GetInfo(folderPath, out var info);
                return info != null && info.Schedule == SvnSchedule.Normal;
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
