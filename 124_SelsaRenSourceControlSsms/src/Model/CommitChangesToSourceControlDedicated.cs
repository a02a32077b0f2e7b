/*
 * Commits the objects selected on the commit page in the dedicated model, where each object has
 * both a last-changes script file and a source control file. CommitChanges walks the selected
 * objects and writes or deletes their files. It registers each object's pair of paths with the
 * source control system and then hands over to the base class's Commit. Before overwriting or
 * deleting, existing files are copied into two GUID-named temporary folders, and the undo methods
 * later copy them back, per change type, for the entries in ListOfCommittedChanges. The undo and
 * cleanup methods work on the folders created by the latest CommitChanges call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.SourceControlTool;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControlTool.ObjectModels;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal class CommitChangesToSourceControlDedicated : CommitChangesBase
    {
        //fields
        private readonly IList<ICommitPageObject> m_changesForSourceControl;
        /// <summary>
        /// Supplies the last-changes root, the source control root, the repository type and the
        /// source control system used for every object.
        /// </summary>
        private readonly IDatabaseMappingInfo m_dmi;
        private readonly ICommittedObjectsOperation m_committedObjectsOperation;
        private readonly ISourceControlOperation m_sourceControlOperation;

        /// <summary>
        /// Set anew by each CommitChanges call to a GUID-named folder under the system temp path;
        /// it holds copies of last-changes files at their object-relative paths.
        /// </summary>
        private string m_temporaryBackupForLastChangesPath;
        /// <summary>
        /// The same kind of folder, but it holds copies of source control files, which
        /// UndoSourceControlFolderOnCancel restores.
        /// </summary>
        private string m_temporaryBackupForSourceControlPath;

        //ctor
        public CommitChangesToSourceControlDedicated(string comment, IList<ICommitPageObject> changesForSourceControl,
            IDatabaseMappingInfo dmi, ICommittedObjectsOperation committedObjectsOperation, ISourceControlOperation sourceControlOperation) :
            base(comment, dmi, sourceControlOperation.FileSystemOperations())
        {
            m_changesForSourceControl = changesForSourceControl;
            m_dmi = dmi;
            m_committedObjectsOperation = committedObjectsOperation;
            m_sourceControlOperation = sourceControlOperation;
        }

        //method
        /// <summary>
        /// Commits changes made in SSMS to source control system
        /// </summary>
        /// <param name="set">Progress changes</param>
        /// <param name="totalProgress">Total update progress</param>
        /// <returns>Response from source control</returns>
        public override ISourceControlResponse CommitChanges(ISetProgress2 set, int totalProgress)
        {
            // Step counter reported to the progress sink; it starts at 1 and grows by one after
            // each object that completes.
            int progress = 1;
            // Passed by ref to the base AddChangeForCommit overload; once false, the loop stops
            // and Commit receives false.
            bool successfulCopyToLocalRepo = true;
            // Only the response for the last object processed survives to be passed to Commit.
            ISourceControlResponse scr = null;

            // Without a source control system, null is returned before any temporary folder is
            // created.
            ISourceControlSystem nsc = m_dmi.SCSystemForDBWithoutConnection;

            if (nsc == null)
            {
                return null;
            }

            // A fresh GUID per call keeps successive commits from sharing backup folders, giving
            // for example "<temp>\<guid>".
            m_temporaryBackupForLastChangesPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            m_temporaryBackupForSourceControlPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            FileOperations.CreateDirectoryIfNotExists(m_temporaryBackupForLastChangesPath);
            FileOperations.CreateDirectoryIfNotExists(m_temporaryBackupForSourceControlPath);
            try
            {
                foreach (ICommitPageObject cpo in m_changesForSourceControl)
                {
                    // A false result from IfCanceling is treated as a cancel request. Pending
                    // changes are reverted, the changeset is reset, and both folders are restored
                    // from the backups. Each undo method deletes its own backup folder before
                    // CanceledByUserException is raised.
                    if (!set.IfCanceling())
                    {
                        nsc.RevertChanges(RepoConnectionAvailable);
                        nsc.ResetChangeset();
                        UndoSourceControlFolderOnCancel();
                        UndoLastChangesFolderOnFailedCommit();

                        throw new CanceledByUserException();
                    }

                    set.SetStepProgress(progress, totalProgress, cpo.Name);
                    IObjectMappingInfo omi = CreateObjectMappingInfo(cpo);
                    // Backups mirror the object's relative path, so a restore finds them again by
                    // the same ObjectPath; for an ObjectPath of "X\a.sql" this gives
                    // "<temp>\<guid>\X\a.sql".
                    string backupLastChangesPath = m_temporaryBackupForLastChangesPath + "\\" + cpo.ObjectPath;
                    string backupSourceControlPath = m_temporaryBackupForSourceControlPath + "\\" + cpo.ObjectPath;

                    FileOperations.CreateDirectoryIfNotExists(backupLastChangesPath);
                    FileOperations.CreateDirectoryIfNotExists(backupSourceControlPath);

                    // New or restored objects have no earlier files, so nothing is backed up; undo
                    // simply deletes what is written here.
                    if (cpo.ChangeType == ChangeType.OnlyInDatabase || cpo.ChangeType == ChangeType.Restored)
                    {
                        m_sourceControlOperation.WriteScript(omi, omi.LastChangesPath, OptionalAction.SkipIfUneditable);
                        FileOperations.CreateDirectoryIfNotExists(omi.SourceControlPath);

                        var paths = new List<string> { omi.LastChangesPath, omi.SourceControlPath };
                        scr = AddChangeForCommit(nsc, paths, cpo, CommitChangeType.Add, ref successfulCopyToLocalRepo);
                    }
                    else if (cpo.ChangeType == ChangeType.ChangedInDatabase || cpo.ChangeType == ChangeType.DifferentFile || cpo.ChangeType == ChangeType.Rename)
                    {
                        // Backups are taken before WriteScript overwrites the last-changes file,
                        // so undo can copy the old contents back.
                        SaveFilesForUndoOperation(omi, backupLastChangesPath, backupSourceControlPath);

                        m_sourceControlOperation.WriteScript(omi, omi.LastChangesPath, OptionalAction.SkipIfUneditable);
                        FileOperations.CreateDirectoryIfNotExists(omi.SourceControlPath);

                        var paths = new List<string> { omi.LastChangesPath, omi.SourceControlPath };
                        scr = AddChangeForCommit(nsc, paths, cpo, CommitChangeType.Modify, ref successfulCopyToLocalRepo);
                    }
                    else if (cpo.ChangeType == ChangeType.ConflictResolved)
                    {
                        SaveFilesForUndoOperation(omi, backupLastChangesPath, backupSourceControlPath);

                        // The last-changes file receives the script the user chose when resolving
                        // the conflict, not one scripted from the database.
                        SourceControlOperation.WriteResolvedScriptToLastChangesFile(omi.LastChangesPath, cpo.ResolveScript, omi);
                        FileOperations.CreateDirectoryIfNotExists(omi.SourceControlPath);

                        var paths = new List<string> { omi.LastChangesPath, omi.SourceControlPath };
                        scr = AddChangeForCommit(nsc, paths, cpo, CommitChangeType.Modify, ref successfulCopyToLocalRepo);
                    }
                    else if (cpo.ChangeType == ChangeType.Deleted || cpo.ChangeType == ChangeType.BrokenReferences)
                    {
                        // For deletions, the last-changes file is backed up and removed, while the
                        // source control file is only backed up and left on disk; the change is
                        // registered as Delete.
                        var objMapInfo = new ObjectMappingInfo(m_dmi, cpo.Schema, cpo.Name, cpo.ObjectType, cpo.ObjectPath);
                        string fileToDelete = (m_dmi).LastChangesPath + "\\" + cpo.ObjectPath;
                        if (File.Exists(fileToDelete))
                        {
                            File.Copy(fileToDelete, backupLastChangesPath);
                            // Clearing a read-only attribute first keeps File.Delete from throwing
                            // UnauthorizedAccessException.
                            File.SetAttributes(fileToDelete, FileAttributes.Normal);
                            File.Delete(fileToDelete);
                        }

                        fileToDelete = (m_dmi).SourceControlPath + "\\" + cpo.ObjectPath;
                        if (File.Exists(fileToDelete))
                        {
                            File.Copy(fileToDelete, backupSourceControlPath);
                        }

                        var paths = new List<string> { objMapInfo.LastChangesPath, objMapInfo.SourceControlPath };
                        scr = AddChangeForCommit(nsc, paths, cpo, CommitChangeType.Delete, ref successfulCopyToLocalRepo);
                    }
                    // A failed registration reverts and resets the changeset but leaves the
                    // written files and backups in place; the loop stops.
                    if (!successfulCopyToLocalRepo)
                    {
                        nsc.RevertChanges(RepoConnectionAvailable);
                        nsc.ResetChangeset();
                        break;
                    }
                    progress++;
                    set.SetStepProgress(progress);
                }
            }
            catch (InvalidOperationException)
            {
                // Only InvalidOperationException triggers this full rollback: both folders are
                // restored and the backups removed before rethrowing. Other exception types
                // propagate without cleanup here.
                nsc.RevertChanges(RepoConnectionAvailable);
                nsc.ResetChangeset();
                UndoSourceControlFolderOnCancel();
                UndoLastChangesFolderOnFailedCommit();
                DeleteTemporaryBackups();
                throw;
            }

            // Commit receives the success flag, so the base class decides what a partial run
            // produces.
            return Commit(successfulCopyToLocalRepo, nsc, scr, m_dmi, set);
        }

        /// <summary>
        /// Copies with overwrite and skips files that do not exist yet, so a missing backup later
        /// means the object had no earlier file.
        /// </summary>
        private void SaveFilesForUndoOperation(IObjectMappingInfo omi, string backupLastChangesPath, string backupSourceControlPath)
        {
            if (File.Exists(omi.LastChangesPath))
            {
                File.Copy(omi.LastChangesPath, backupLastChangesPath, true);
            }
            if (File.Exists(omi.SourceControlPath))
            {
                File.Copy(omi.SourceControlPath, backupSourceControlPath, true);
            }
        }

        /// <summary>
        /// After a commit, passes the committed objects to the committed-objects operation and then
        /// removes both backup folders.
        /// </summary>
        protected override void RemoveCommittedObjects()
        {
            m_committedObjectsOperation.CommittedOperation(m_dmi, ListOfCommittedChanges);
            DeleteTemporaryBackups();
        }

        /// <summary>
        /// paths[0] is the last-changes file and paths[1] the source control file, so callers must
        /// supply at least two entries.
        /// </summary>
        protected override ISourceControlResponse AddChangeForCommit(ISourceControlSystem nsc, IList<string> paths, CommitChangeType changeType, 
            string resolutionType)
        {
            return nsc.AddChangeForCommitting(paths[0], paths[1], changeType, resolutionType);
        }
        
        /// <summary>
        /// Deleted objects get their deleted last-changes files back from the backup.
        /// </summary>
        private void UndoLastChangesFolderOnFailedCommit()
        {
            // New objects have their last-changes file deleted. Changed objects get their file
            // back from the backup, or deleted if no backup exists. Deleted objects have their
            // file copied back, and the backup folder is then removed.
            foreach (ICommitPageObject committedObject in ListOfCommittedChanges)
            {
                string lastChangesFile = m_dmi.LastChangesPath + "\\" + committedObject.ObjectPath;
                string backupLastChangesFile = m_temporaryBackupForLastChangesPath + "\\" + committedObject.ObjectPath;

                switch (committedObject.ChangeType)
                {
                    case ChangeType.OnlyInDatabase:
                    case ChangeType.Restored:
                        if (File.Exists(lastChangesFile))
                        {
                            File.Delete(lastChangesFile);
                        }
                        break;
                    case ChangeType.ChangedInDatabase:
                    case ChangeType.DifferentFile:
                    case ChangeType.ConflictResolved:
                    case ChangeType.Rename:
                        if (File.Exists(backupLastChangesFile))
                        {
                            File.Copy(backupLastChangesFile, lastChangesFile, true);
                        }
                        else if (File.Exists(lastChangesFile))
                        {
                            File.Delete(lastChangesFile);
                        }
                        break;
                    case ChangeType.Deleted:
                    case ChangeType.BrokenReferences:
                        if (File.Exists(backupLastChangesFile))
                        {
                            File.Copy(backupLastChangesFile, lastChangesFile, true);
                        }
                        break;
                }
            }
            DeleteTempDir(m_temporaryBackupForLastChangesPath);
        }

        /// <summary>
        /// Last-changes files are always restored; the source control folder is restored only when
        /// IsWorkingFolderAsRepository reports the repository type as a working folder.
        /// </summary>
        public override void Undo()
        {
            UndoLastChangesFolderOnFailedCommit();
            if (SsmsCommandTarget.IsWorkingFolderAsRepository(m_dmi.DatabaseSCConnectionInfo.SourceControlType))
            {
                UndoSourceControlFolderOnCancel();
            }
            DeleteTemporaryBackups();
        }

        /// <summary>
        /// Deleted has no case because CommitChanges leaves that object's source control file in
        /// place; BrokenReferences is restored from its backup when one exists.
        /// </summary>
        private void UndoSourceControlFolderOnCancel()
        {
            foreach (ICommitPageObject committedObject in ListOfCommittedChanges)
            {
                string sourceControlFile = m_dmi.SourceControlPath + "\\" + committedObject.ObjectPath;
                string backupSourceControlFile = m_temporaryBackupForSourceControlPath + "\\" + committedObject.ObjectPath;

                switch (committedObject.ChangeType)
                {
                    case ChangeType.OnlyInDatabase:
                    case ChangeType.Restored:
                        if (File.Exists(sourceControlFile))
                        {
                            File.Delete(sourceControlFile);
                        }
                        break;
                    case ChangeType.ChangedInDatabase:
                    case ChangeType.DifferentFile:
                    case ChangeType.ConflictResolved:
                    case ChangeType.Rename:
                        if (File.Exists(backupSourceControlFile))
                        {
                            File.Copy(backupSourceControlFile, sourceControlFile, true);
                        }
                        break;
                    case ChangeType.BrokenReferences:
                        if (File.Exists(backupSourceControlFile))
                        {
                            File.Copy(backupSourceControlFile, sourceControlFile, true);
                        }
                        break;
                }
            }
            DeleteTempDir(m_temporaryBackupForSourceControlPath);
        }

        private void DeleteTemporaryBackups()
        {
            DeleteTempDir(m_temporaryBackupForLastChangesPath);
            DeleteTempDir(m_temporaryBackupForSourceControlPath);
        }

        /// <summary>
        /// The existence check makes repeated calls harmless, since the undo methods and
        /// DeleteTemporaryBackups can delete the same folder in turn. The directory's attributes
        /// are set to Normal before DeleteDirectoryWithReadOnlyFiles is called.
        /// </summary>
        private void DeleteTempDir(string path)
        {
            if (Directory.Exists(path))
            {
                Utility.DeleteDirectoryWithReadOnlyFiles(new DirectoryInfo(path) { Attributes = FileAttributes.Normal });
            }
        }
    }
}
