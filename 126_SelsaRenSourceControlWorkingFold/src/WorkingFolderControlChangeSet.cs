/*
 * Stages file changes in a dictionary keyed by path, then applies them to the implementor's
 * repository folder on commit. The two-argument AddChangeForCommit only records a path, while the
 * four-argument overload first copies or deletes the file at the target path and then records it.
 * CommitChanges maps each staged path into the repository folder, copies or deletes it there, and
 * clears the staging only when every entry has succeeded. RevertChanges just empties the
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Actions;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.SourceControl.WorkingFolder
{
    public class WorkingFolderControlChangeSet : ISourceControlChangeSet
    {
        private readonly WorkingFolderControlImplementor m_workingFolderImplementator;
        /// <summary>
        /// Staged changes keyed by path. Dictionary.Add throws on a duplicate key, so staging the
        /// same path twice is reported as an error rather than replacing the earlier entry.
        /// </summary>
        private readonly Dictionary<string, CommitChangeType> m_pathsForCommit;

        public WorkingFolderControlChangeSet(WorkingFolderControlImplementor workingFolderImplementator)
        {
            m_workingFolderImplementator = workingFolderImplementator;
            m_pathsForCommit = new Dictionary<string, CommitChangeType>();
        }

        public ISourceControlResponse CommitChanges(string repositoryPath, string comment, bool commitRemotely = false, int timeout = 10)
        {
            SourceControlResponse response = new SourceControlResponse();
           
            try
            {
                foreach (KeyValuePair<string, CommitChangeType> commit in m_pathsForCommit)
                {
                    // The first occurrence of repositoryPath is cut out of the staged path; if it
                    // is not found, the whole path is kept. Example: key "C:\work\a\b.txt",
                    // repositoryPath "C:\work" and Repository "D:\repo" give cleanPath "\a\b.txt"
                    // and targetPath "D:\repo\a\b.txt".
                    int index = commit.Key.IndexOf(repositoryPath);
                    string cleanPath = index < 0 ? commit.Key : commit.Key.Remove(index, repositoryPath.Length);
                    // Plain concatenation, not Path.Combine, so the separator between Repository
                    // and the rest must already be part of cleanPath.
                    string targetPath = m_workingFolderImplementator.Repository + cleanPath;
                    
                    switch (commit.Value)
                    {
                        case CommitChangeType.Add:
                            // Add and Modify are handled the same way: the target directory is
                            // created if needed and any existing file is overwritten.
                            CopyPath(commit.Key, targetPath, true);
                            break;
                        case CommitChangeType.Modify:
                            CopyPath(commit.Key, targetPath, true);
                            break;
                        case CommitChangeType.Delete:
                            // File.Delete does not throw when the file is already missing, so
                            // deleting twice is harmless.
                            File.Delete(targetPath);
                            break;
                    }
                }

                // Clearing only after the whole loop means that an exception partway through
                // leaves every entry staged, including those already applied, so a retry applies
                // them again.
                m_pathsForCommit.Clear();
                response.AddSuccess(Properties.Resources.SUCCESS);
            }
            catch (Exception exc)
            {
                response.AddError(Properties.Resources.WFCHECKINFILENOTWORKINGCOPY, repositoryPath, exc.Message);
            }

            return response;
        }

        public ISourceControlResponse AddChangeForCommit(string targetPath, CommitChangeType changeType, string resolutionType = null)
        {
            SourceControlResponse response = new SourceControlResponse();
           
            try
            {
                // A null or duplicate path throws inside Add. The exception is caught and returned
                // as an error, and the existing entry is left unchanged.
                m_pathsForCommit.Add(targetPath, changeType);
            }
            catch (Exception exc)
            {
                response.AddError("Applying changes to working copy failed!", ExceptionHelper.GetExceptionInfo(exc));
            }

            return response;
        }

        /// <summary>
        /// The file at targetPath is changed first and staged afterwards, so a failed copy or
        /// delete stages nothing. Only Add creates a missing target directory; Modify fails if that
        /// directory does not exist.
        /// </summary>
        public ISourceControlResponse AddChangeForCommit(string sourcePath, string targetPath, CommitChangeType changeType, string resolutionType = null)
        {
            SourceControlResponse response = new SourceControlResponse();

            try
            {
                switch (changeType)
                {
                    case CommitChangeType.Add:
                        string targetDirectory = Path.GetDirectoryName(targetPath);

                        if (!Directory.Exists(targetDirectory))
                        {
                            Directory.CreateDirectory(targetDirectory);
                        }

                        File.Copy(sourcePath, targetPath, true);
                        m_pathsForCommit.Add(targetPath, changeType);
                        break;
                    case CommitChangeType.Modify:
                        File.Copy(sourcePath, targetPath, true);
                        m_pathsForCommit.Add(targetPath, changeType);
                        break;
                    case CommitChangeType.Delete:
                        File.Delete(targetPath);
                        // The staged key is targetPath, so a later CommitChanges reads from this
                        // path.
                        m_pathsForCommit.Add(targetPath, changeType);
                        break;
                }
            }
            catch (Exception exc)
            {
                response.AddError("Applying changes to working copy failed!", ExceptionHelper.GetExceptionInfo(exc));
            }

            return response;
        }

        /// <summary>
        /// Drops the staged changes; files already copied stay as they are.
        /// </summary>
        public void RevertChanges(bool offline = true)
        {
            m_pathsForCommit.Clear();
        }

        /// <summary>
        /// Creates the destination directory when absent, then copies the single source file,
        /// overwriting any existing copy.
        /// </summary>
        private void CopyPath(string sourcePath, string destinationPath, bool recursive)
        {
            string targetDirectory = Path.GetDirectoryName(destinationPath);
            
            if (!Directory.Exists(targetDirectory))
            {
                Directory.CreateDirectory(targetDirectory);
            }
            
            FileInfo fileInfo = new FileInfo(sourcePath);
            fileInfo.CopyTo(destinationPath, true);
        }
    }
}
