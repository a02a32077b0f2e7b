using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.ObjectModels;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControlUI;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Base class for Update Database action
    /// </summary>
    internal abstract class ExecutorBase : IProgressInfo, ISetProgress2
    {
        private ProgressForm m_progressForm;
        private readonly IFileSystem m_fileSystem;

        #region Properties

        /// <summary>
        /// Progress bar
        /// </summary>
        protected virtual ProgressForm ProgressBar
        {
            get { return m_progressForm; }
        }

        /// <summary>
        /// Database mapping info instance
        /// </summary>
        protected IDatabaseMappingInfo Dmi { get; set; }

        /// <summary>
        /// Steps
        /// </summary>
        protected List<string> Steps { get; set; } = new List<string>();

        /// <summary>
        /// Temporary folder path
        /// </summary>
        protected string TemporaryFolder
        {
            get { return m_fileSystem.TemporaryFolder; }
        }
        #endregion

        IEnumerable<string> ISetProgress2.Steps
        {
            get { return Steps; }
        }

        /// <summary>
        /// Is valid arguments for progress window
        /// </summary>
        protected bool IsInvalidArguments { get; set; }

        protected ExecutorBase(IDatabaseMappingInfo dmi, IFileSystem fileSystem)
        {
            m_fileSystem = fileSystem;
            Dmi = dmi;
        }

        /// <summary>
        /// Starts the work
        /// </summary>
        /// <returns>True when the process is started</returns>
        public abstract bool StartWork();

        /// <summary>
        /// Cancel work
        /// </summary>
        public abstract void CancelWork();

        /// <summary>
        /// Show progress bar
        /// </summary>
        /// <param name="parentForm">Parent form</param>
        public void Show(IWin32Window parentForm)
        {
            // The form is assigned to the field inside the using block, so ProgressBar refers to a
            // disposed form once Show returns.
            using (m_progressForm = new ProgressForm(this, true))
            {
                m_progressForm.Width = 600;
                SetEntryAssembly(Assembly.GetCallingAssembly());
                // ShowDialog blocks until the dialog closes; StartWork and CancelWork are expected
                // to be driven by the progress form meanwhile.
                m_progressForm.ShowDialog(parentForm);
                // A cancelled dialog is reported as a login failure only when the executor flagged
                // invalid arguments.
                if (m_progressForm.DialogResult == DialogResult.Cancel && IsInvalidArguments)
                {
                    Utility.OnLoginFailedEventHandler(new InvalidArgumentException("not authorized"), Dmi.DatabaseSCConnectionInfo,
                        Dmi.DatabaseSCConnectionInfo.UserName, Dmi.DatabaseSCConnectionInfo.Password);
                }
            }
        }

        /// <summary>
        /// Sets the entry assembly.
        /// This is required to retry IO operations (like getting/writing files)
        /// under an antivirus software.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        private static void SetEntryAssembly(Assembly assembly)
        {
            try
            {
                // Private framework fields are written through reflection; if a field name is not
                // found, GetField returns null and the exception is logged and swallowed, so Show
                // continues.
                AppDomainManager manager = new AppDomainManager();
                FieldInfo entryAssemblyfield = manager.GetType().GetField("m_entryAssembly", BindingFlags.Instance | BindingFlags.NonPublic);
                entryAssemblyfield.SetValue(manager, assembly);

                AppDomain domain = AppDomain.CurrentDomain;
                FieldInfo domainManagerField = domain.GetType().GetField("_domainManager", BindingFlags.Instance | BindingFlags.NonPublic);
                domainManagerField.SetValue(domain, manager);
            }
            catch (Exception exc)
            {
                LogHelper.LogException(exc.Message, exc);
            }
        }

        /// <summary>
        /// Initialize progress steps
        /// </summary>
        /// <returns>List of progress steps</returns>
        public virtual List<string> InitializeSteps()
        {
            // The completion step is appended on every call, so calling this twice lists it twice.
            Steps.Add(GuiStrings.SYNC_SC_DATABASE_COMPLETED);
            return Steps;
        }

        /// <summary>
        /// Interface for UI progress
        /// </summary>
        public IProgressUpdate ProgressUpdate { get; set; }

        /// <summary>
        /// Prepare commit page object for save info of database settings
        /// </summary>
        /// <param name="changesApplied">Changes applied result</param>
        /// <param name="info">Load data interface object</param>        
        /// <returns>Commit page object instance</returns>
        protected internal CommitPageObject PrepareForCommitDatabaseSettingsInfo(ActionType changesApplied, ILoadDatabaseSettingsInfo info)
        {
            //The value is a "minimum" from the local database and an exciting version from the source control.
            //Example:
            //Local Database version is SQL 2012(110) and source control version is SQL 2008(100).
            //The final value (value on which local database will be set) will be SQL 2008(100) because of compatibility issues.
            //For SQL 2008R2 we will update this value to SQL 2008 version in source control settings 
            //Script compatibility value for database is 105 and script compatibility value from 
            //commit is 100 - that is the reason why we have this hack
            ScriptCompatibilityLevel localCompLevel = Dmi.DatabaseInfo.GetLocalSrvCompLvl(Dmi.CurrentSession);
            ILoadDatabaseSettingsInfo dbInfos = info;
            IDatabaseSettingsInfo remoteDbInfo = dbInfos.InfoRemote;

            LogHelper.LogInformation(string.Format("DBSettings srv before commit: {0}", dbInfos.InfoRemote.ServerVersion));

            // Takes the lower of the two levels, e.g. local 110 and repository 100 gives 100.
            int compatibilityLevel = Math.Min((int)remoteDbInfo.ServerVersion, (int)localCompLevel);

            // SQL 2008 and SQL 2008R2 paired in either order are forced to 105 instead of the
            // minimum.
            if ((localCompLevel == ScriptCompatibilityLevel.Sql2008R2 && remoteDbInfo.ServerVersion == ScriptCompatibilityLevel.Sql2008) ||
                (localCompLevel == ScriptCompatibilityLevel.Sql2008 && remoteDbInfo.ServerVersion == ScriptCompatibilityLevel.Sql2008R2))
            {
                compatibilityLevel = 105;
            }
            // This writes the level back into the remote settings object, so the caller's
            // InfoRemote is changed even when null is returned.
            remoteDbInfo.ServerVersion = (ScriptCompatibilityLevel)compatibilityLevel;

            LogHelper.LogInformation(string.Format("DBSettings srv before commit [after setting lvl]: {0}", remoteDbInfo.ServerVersion));

            if (changesApplied == ActionType.AllClear)
            {
                Dmi.RaiseDatabaseVersion(remoteDbInfo, ActionType.AllClear);

                // Only AllClear produces a settings file entry for commit, marked as OnlyInLocal
                // with type Unknown.
                return new CommitPageObject(false, SqlMetadata.DatabaseSettingsInfo.DatabaseSettingsFileName,
                    System.IO.Path.GetFileNameWithoutExtension(SqlMetadata.DatabaseSettingsInfo.DatabaseSettingsFileName),
                    string.Empty, SqlObjClass.Unknown, ChangeType.OnlyInDatabase, false, false, null, Guid.Empty);
            }
            if (changesApplied == ActionType.OneClear)
            { // server version info update occurs only in a scripting host when we have successes
                Dmi.RaiseDatabaseVersion(remoteDbInfo, ActionType.OneClear); // harmless event raise even if nothing to update (regular)
            }
            // Any action type other than AllClear yields null, so callers must handle a missing
            // commit object.
            return null;
        }

        #region ISetProgress2

        public void SetStepProgress(string stepName)
        {
        }
        /// <summary>
        /// ProgressUpdate must be assigned before progress is reported, otherwise these calls
        /// throw.
        /// </summary>
        public void SetStepProgress(int currentPercent)
        {
            ProgressUpdate.SetProgress(currentPercent);
        }

        public void SetStepProgress(string stepName, int totalCount, bool useWaitingControl)
        {
            ProgressUpdate.StartStep(totalCount);
        }

        public void SetStepProgress(int currentPercent, int totalProgress, string name)
        {
        }

        /// <summary>
        /// Cancel sync process
        /// HACK: Cancel button can only be accessed from GUI thread 
        /// so this is just a helper method to simulate button click from another thread.
        /// </summary>
        [Obsolete("Only for test purposes")]
        internal void Cancel()
        {
            if (ProgressBar.InvokeRequired)
            {
                ProgressBar.BeginInvoke(new Action(SimulateClickCancel));
            }
            else
            {
                SimulateClickCancel();
            }
        }

        private void SimulateClickCancel()
        {
            ProgressBar.CancelButton.PerformClick();
        }

        public bool IfCanceling()
        {
            return true;
        }

        public void SetStepWithCancellation()
        {
        }

        public void FinishStepWithCancellation()
        {
        }

        public void SetFinishStep()
        {
        }

        public void Increment()
        {
        }

        #endregion

        /// <summary>
        /// Cancel progress
        /// </summary>
        /// <returns>False</returns>
        protected bool CancelProgress()
        {
            // Closing is marshalled to the UI thread when called from a worker; the temporary
            // folder is then deleted without waiting for the close.
            if (ProgressBar.InvokeRequired)
            {
                ProgressBar.BeginInvoke(new Action(() => { this.ProgressBar.Close(); }));
            }
            else
            {
                ProgressBar.Close();
            }
            DeleteTemporaryFolder();
            return false;
        }

        #region Apply changes from source control to the local copy of the repository

        /// <summary>
        /// Apply changes to custom scripts folder from source control repository folder
        /// </summary>
        /// <param name="scriptsChecked">List of checked items</param>
        /// <param name="customScripts">Current scripts type</param>
        protected void ApplyChangesToScripts(IList<ICommitPageObject> scriptsChecked, ScriptsType customScripts)
        {
            ApplyChangesToCustomScripts(scriptsChecked, customScripts);
            if (Dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.DedicatedDatabaseModel)
            {
                UpdateLastChangesFolderOnSuccessfulApplyToDatabase(scriptsChecked);
            }
        }

        /// <summary>
        /// Apply changes to custom scripts folder from source control repository folder
        /// </summary>
        /// <param name="scriptsChecked">List of checked items</param>
        /// <param name="customScripts">Is custom scripts or LastChanges directory</param>
        private void ApplyChangesToCustomScripts(ICollection<ICommitPageObject> scriptsChecked, ScriptsType customScripts)
        {
            if (customScripts == ScriptsType.CustomScripts)
            {
                // For custom scripts StartStep runs twice with the same count, once here and once
                // below.
                ProgressUpdate.StartStep(scriptsChecked.Count);
            }

            ProgressUpdate.StartStep(scriptsChecked.Count);
            int iCounter = 0; // this should be how many file have been processed
            foreach (ICommitPageObject scriptInfo in scriptsChecked)
            {
                //Get the object path after \\CustomScripts\\
                string objectPath = scriptInfo.ObjectPath;

                //Set the source and target path 
                string relativePathInCS = ScriptsType.CustomScripts.ToString();
                string pathToUpdate = Dmi.CustomScriptsPath;
                // Paths under MigrationScripts go to the migration folder; all others are assumed
                // to start with the CustomScripts prefix.
                if (scriptInfo.ObjectPath.StartsWith("MigrationScripts"))
                {
                    relativePathInCS = "MigrationScripts";
                    pathToUpdate = Dmi.MigrationScriptsPath;
                }
                string sourcePath = System.IO.Path.Combine(Dmi.SourceControlPath, objectPath);
                // The prefix plus one backslash is cut off, e.g. "CustomScripts\a\b.sql" becomes
                // "a\b.sql" under the target folder.
                string destinationPath = System.IO.Path.Combine(pathToUpdate, objectPath.Remove(0, $@"{relativePathInCS}\".Length));

                //if file exists - copy/overwrite in target directory - else - delete
                if (m_fileSystem.FileExists(sourcePath))
                {
                    m_fileSystem.RemoveReadonlyAttributes(sourcePath);

                    string destDirectoryName = System.IO.Path.GetDirectoryName(destinationPath);
                    m_fileSystem.CreateDirectoryIfNotExists(destDirectoryName);

                    m_fileSystem.FileCopy(sourcePath, destinationPath, true);
                }
                else if (relativePathInCS == "MigrationScripts")
                {
                    m_fileSystem.DeleteMigrationScript(destinationPath, Dmi);
                }
                else
                {
                    m_fileSystem.FileDelete(destinationPath);
                }
                iCounter++;
                // Progress is reported as the count of files done, not a percentage.
                ProgressUpdate.SetProgress(iCounter);
            }
        }

        /// <summary>
        /// Update last changes folder if apply is successful 
        /// </summary>
        /// <param name="listOfChanges">List of checked changes</param>
        protected void UpdateLastChangesFolderOnSuccessfulApplyToDatabase(IEnumerable<ICommitPageObject> listOfChanges)
        {
            foreach (ICommitPageObject cpo in listOfChanges)
            {
                string destinationPath = System.IO.Path.Combine(Dmi.LastChangesPath, cpo.ObjectPath);
                string sourcePath = System.IO.Path.Combine(Dmi.SourceControlPath, cpo.ObjectPath);
                string destDirectoryName = System.IO.Path.GetDirectoryName(destinationPath);
                m_fileSystem.CreateDirectoryIfNotExists(destDirectoryName);
                // The read-only flag is cleared first so the following delete or overwrite can
                // succeed.
                if (m_fileSystem.FileExists(destinationPath))
                {
                    m_fileSystem.RemoveReadonlyAttributes(destinationPath);
                }
                switch (cpo.ChangeType)
                {
                    // For these change types the last-changes copy is removed rather than
                    // refreshed.
                    case ChangeType.OnlyInSourceControl:
                    case ChangeType.Newer:
                        if (m_fileSystem.FileExists(destinationPath))
                        {
                            m_fileSystem.FileDelete(destinationPath);
                        }
                        break;
                    case ChangeType.DifferentFile:
                    case ChangeType.OnlyInDatabase:
                    case ChangeType.OlderDeleted:
                    case ChangeType.DataDifferent:
                        m_fileSystem.FileCopy(sourcePath, destinationPath, true);
                        break;
                    case ChangeType.Older:
                    case ChangeType.OlderInBranch:
                        m_fileSystem.FileCopy(sourcePath, destinationPath, true);
                        break;
                }
            }
        }

        /// <summary>
        /// Delete temporary folder
        /// </summary>
        protected void DeleteTemporaryFolder()
        {
            if (System.IO.Directory.Exists(TemporaryFolder))
            {
                // The directory is reset to normal attributes before deleting read-only contents.
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(TemporaryFolder) { Attributes = System.IO.FileAttributes.Normal };
                Utility.DeleteDirectoryWithReadOnlyFiles(di);
            }
        }

        #endregion
    }
}
