/*
 * Commits a list of changed database objects to the configured source control system.
 * IsInitialCommit must be called before StartWork: it records the first-commit state, and on later
 * commits it appends the settings object to the list. StartWork commits the migration scripts,
 * rewrites the listed custom script files, and commits the rest through a model from the factory.
 * It then turns the response into an InvalidArgumentException, which is shown as a warning. A
 * null, error or warning response first undoes the model and reverts the migration scripts, and
 * the change list is cleared after each run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.UI;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Utility;
using SelsaRen.SourceControlUI;

namespace SelsaRen.SourceControl.Ssms.Model
{
    internal class SyncSourceControlExecutor : ExecutorBase
    {
        private readonly IList<ICommitPageObject> m_changesForSourceControl;
        private readonly ICommitMigrationScripts m_commitMigrationScriptFunc;
        private readonly ICommitChangesFactory m_commitChangesFactory;
        private readonly ISqlDataContext m_sqlDataContext;
        /// <summary>
        /// Set in CommitChanges; ProcessErrors calls Undo on it, so it must be set before
        /// ProcessErrors runs.
        /// </summary>
        private ICommitChangesToSourceControl m_model;
        /// <summary>
        /// Stays null until IsInitialCommit runs; StartWork treats null as "not yet determined".
        /// </summary>
        private InitialCommit m_initialCommit;

        public SyncSourceControlExecutor(IEnumerable<ICommitPageObject> changesForSourceControl, 
            ICommitMigrationScripts commitMigrationScriptFunc, 
            ICommitChangesFactory commitChangesFactory, 
            ISqlDataContext sqlDataContext) : 
            base(commitChangesFactory.Dmi, commitChangesFactory.SourceControlOperation.FileSystemOperations())
        {
            // Copied into a list because the class later adds to it and clears it.
            m_changesForSourceControl = changesForSourceControl.ToList();
            m_commitChangesFactory = commitChangesFactory;
            m_sqlDataContext = sqlDataContext;
            m_commitMigrationScriptFunc = commitMigrationScriptFunc;
        }

        public override List<string> InitializeSteps()
        {
            Steps.Add(GuiStrings.SYNC_SC_DATABASE_COMMITTING_CHANGES);                            
            
            return base.InitializeSteps();
        }

        public override bool StartWork()
        {
            if (m_initialCommit == null)
            {
                throw new InvalidArgumentException("Cannot determine initial commit state.");
            }           

            CommitMigrationScripts();            

            if(!string.IsNullOrEmpty(Dmi.CustomScriptsPath))
            {
                // Keeps the path after its first backslash, so "CustomScripts\\pre\\a.sql" becomes
                // "pre\\a.sql"; with no backslash, IndexOf gives -1, the start is 0, and the whole
                // path is kept.
                var changesList = m_changesForSourceControl.Where(cpo => cpo.ObjectType == SqlObjClass.Unknown
                                                               && cpo.MigrationScriptGuid == Guid.Empty
                                                               && cpo.ObjectPath.Contains("CustomScripts"))
                    .Select(cpo => cpo.ObjectPath.Substring(cpo.ObjectPath.IndexOf("\\", StringComparison.Ordinal) + 1)).ToList();

                ManageCustomScripts(changesList, Dmi);
            }
                        
            // Exceptions from CommitChanges itself are not caught here; only the
            // InvalidArgumentException raised by ProcessErrors is.
            var res = CommitChanges();

            try
            {
                ProcessErrors(res);
            }
            catch (InvalidArgumentException ex)
            {
                IsInvalidArguments = true;
                // After the warning the method continues, so it still clears the list and returns
                // false.
                MetroMessageSC.Warning(ex.Message, MessageBoxButtons.OK);
            }
                        
            IsInvalidArguments = false;
            m_changesForSourceControl.Clear();
            return false;
        }
        
        /// <summary>
        /// Each file found recursively under the custom scripts path is rewritten when its full
        /// path contains any listed relative path. For the four named systems, trailing whitespace
        /// is trimmed and one Environment.NewLine is added, so "SELECT 1\r\n\r\n  " becomes "SELECT
        /// 1" plus a single newline. For any other system, the same text is written back.
        /// </summary>
        private static void ManageCustomScripts(List<string> changesList, SelsaRen.SourceControlTool.ObjectModels.IDatabaseMappingInfo dmi)
        {
            if (!changesList.Any()) return;
            var customScriptFiles = new List<string>();
            // A missing or empty path gives no files, so nothing is rewritten.
            if (!string.IsNullOrEmpty(dmi.CustomScriptsPath) && Directory.Exists(dmi.CustomScriptsPath))
                customScriptFiles = FastDirectoryEnumerator.EnumerateFiles(dmi.CustomScriptsPath, "*", SearchOption.AllDirectories).Select(f => f.Path).ToList();

            foreach (var file in customScriptFiles)
            {
                if (changesList.Where(path => file.Contains(path)).FirstOrDefault() != null)
                {
                    var fileText = File.ReadAllText(file);
                    //end the file with a single new line
                    if (dmi.SourceControlSystemForDB.Name.Equals("Subversion") || dmi.SourceControlSystemForDB.Name.Equals("Team Foundation Server") || dmi.SourceControlSystemForDB.Name.Equals("Mercurial") || dmi.SourceControlSystemForDB.Name.Equals("Git"))
                    {
                        fileText = fileText.TrimEnd();
                        File.WriteAllText(file, fileText + Environment.NewLine);
                    }
                    else
                    {
                        File.WriteAllText(file, fileText);
                    }
                }
            }
        }
        
        /// <summary>
        /// The undo and revert run before any throw. The checks then go in order: null throws
        /// COMMIT_FAILED padded to 70 characters, an error throws the error message, and the
        /// warning check is reached only when there is no error.
        /// </summary>
        private void ProcessErrors(ISourceControlResponse r)
        {
            if (r == null || r.IsError || r.IsWarning)
            {
                m_model.Undo();

                m_commitMigrationScriptFunc?.RevertMigScriptsAsNotCommitted();
            }

            if (r == null)
                throw new InvalidArgumentException(GuiStrings.COMMIT_FAILED.PadRight(70));

            if (r.IsError)
                DisplayErrorInSourceControlSystem(r);

            if (r.IsWarning)
                throw new InvalidArgumentException(r.WarningMessage);
        }

        /// <summary>
        /// On a first commit the database info is created for the current session and nothing is
        /// added to the list; otherwise the prepared settings object is appended when it is not
        /// null.
        /// </summary>
        public void IsInitialCommit(bool firstCommit, ILoadDatabaseSettingsInfo databaseSettingsInfo)
        {
             m_initialCommit = new InitialCommit(firstCommit);
            if (m_initialCommit.FirstCommit)
            {
                Dmi.DatabaseInfo.CreateInfo(Dmi.CurrentSession);
                return;
            }

            var dbSettings = PrepareForCommitDatabaseSettingsInfo(ActionType.CommitToSourceControl, databaseSettingsInfo);
            if (dbSettings != null)
            {
                m_changesForSourceControl.Add(dbSettings);
            }
        }

        private ISourceControlResponse CommitChanges()
        {
            // The same shared-model flag chooses both the factory's model and the
            // committed-objects operation.
            bool isSCDatabase = Dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.SharedDatabaseModel;
            m_commitChangesFactory.SetModel(isSCDatabase);

            var committedObjectsOperationFactory = new CommittedObjectsOperationFactory(m_sqlDataContext);

            m_model = m_commitChangesFactory.GetModel(m_changesForSourceControl,
                committedObjectsOperationFactory.CommittedObjectsOperation(isSCDatabase, false));

            // One progress unit per change, counting any settings entry that IsInitialCommit or
            // AddDatabaseSettingsInfoForCommit appended.
            int numberOfSteps = m_changesForSourceControl.Count;
            ProgressUpdate.StartStep(numberOfSteps);

            var taskStartResult = m_model.CommitChanges(this, numberOfSteps);

            ProgressUpdate.StartStep(0);
            
            return taskStartResult;
        }

        private void CommitMigrationScripts()
        {
            // With no migration-script handler there is nothing to commit, and ProcessErrors
            // likewise skips the revert through "?.".
            if (m_commitMigrationScriptFunc == null) return;
            var migScriptNames = new List<string>();
            // Collects each distinct Name among Unknown-type items that have a non-empty migration
            // GUID; two items both named "m1" give one entry.
            foreach (var item in m_changesForSourceControl)
            {
                if (item.ObjectType != SqlObjClass.Unknown)
                    continue;
                if (migScriptNames.Contains(item.Name))
                    continue;
                if (item.MigrationScriptGuid == Guid.Empty)
                    continue;
                migScriptNames.Add(item.Name);
            }
            m_commitMigrationScriptFunc.CommitScripts(migScriptNames);
        }

        /// <summary>
        /// Always throws. When the error is judged to come from the source control system, the
        /// repository is marked unavailable and a fixed offline message replaces the original one.
        /// </summary>
        private void DisplayErrorInSourceControlSystem(ISourceControlResponse r)
        {
            string errorMessage;
            if (SourceControlExtHelper.SCErrorIsCausedBySC(r.ErrorMessage))
            {
                Dmi.RepoConnectionChecker.RepositoryConnectionAvailable = false;
                errorMessage = GuiStrings.UNABLE_TO_CONNECT_GOING_OFFLINE;
            }
            else
            {
                errorMessage = r.ErrorMessage;
            }

            throw new InvalidArgumentException(errorMessage);
        }

        /// <summary>
        /// Returns false only when the remote info is loaded and the system is not CLI, compared
        /// without regard to case. Otherwise it returns true, and it adds the settings file entry
        /// only for systems other than git, mercurial and perforce.
        /// </summary>
        public bool AddDatabaseSettingsInfoForCommit(ILoadDatabaseSettingsInfo databaseSettingsInfo)
        {
            var currentSourceControlSystem = Dmi.SourceControlSystemForDB.Name;
            bool isCliSourceControl = currentSourceControlSystem.Equals("CLI", StringComparison.InvariantCultureIgnoreCase);

            if (databaseSettingsInfo.InfoRemote.Loaded && !isCliSourceControl)
                return false;

            bool isGit = currentSourceControlSystem.Equals("git", StringComparison.InvariantCultureIgnoreCase);
            bool isMercurial =
                currentSourceControlSystem.Equals("mercurial", StringComparison.InvariantCultureIgnoreCase);
            bool isPerforce = currentSourceControlSystem.Equals("perforce", StringComparison.InvariantCultureIgnoreCase);

            if (!isGit && !isMercurial && !isPerforce)
            {
                m_changesForSourceControl.Add(
                    new CommitPageObject(false, SqlMetadata.DatabaseSettingsInfo.DatabaseSettingsFileName,
                        Path.GetFileNameWithoutExtension(SqlMetadata.DatabaseSettingsInfo.DatabaseSettingsFileName),
                        string.Empty, SqlObjClass.Unknown, ChangeType.None, false, false, null, default(Guid)));
            }
            return true;
        }

        public override void CancelWork()
        {
           
        }
        /// <summary>
        /// Holds the first-commit flag; a non-null instance also shows that IsInitialCommit has
        /// run.
        /// </summary>
        private class InitialCommit
        {
            public InitialCommit(bool initialCommit)
            {
                FirstCommit = initialCommit;
            }

            public bool FirstCommit { get; }
        }
    }
}
