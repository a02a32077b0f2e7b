/*
 * Synchronises user-selected changes between a SQL Server database and its source-control folders.
 * StartWork first commits the objects picked for source control through the shared or dedicated
 * path, then applies the objects picked for the database. To do that, every mapped object is
 * scripted into a temporary folder and the selected source-control files are laid over it. The two
 * scripting models are diffed into a sync script that the user reviews, and that script runs with
 * any static-data inserts. Triggers and the changes listener stay off throughout the apply, and a
 * Retry choice reopens the progress form and reuses both scripting models.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common;
using SelsaRen.Common.Count;
using SelsaRen.Common.Db;
using SelsaRen.Common.Misc;
using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Scripting.Metadata;
using SelsaRen.Common.Util;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlUI;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControl.ObjectEditor;
using SelsaRen.SourceControl.Ssms.ssms;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Options;
using SelsaRen.SourceControlUI.UI.Forms;

namespace SelsaRen.SourceControl.Ssms.Model
{
	/// <summary>
	/// Acts as the progress source handed to a ProgressBarForm. InitializeSteps names the steps in
	/// the order StartWork and its helpers open them, and CancelWork closes the form. One instance
	/// serves one sync: the commit list is cleared after its first pass, and the scripting models
	/// and flags carry over into a retry.
	/// </summary>
	internal class SyncDatabaseAndSourceControlExecutor : IProgressInfo2
    {
        /// <summary>
        /// Raised when script generation produced neither errors nor summaries.
        /// ApplyAllChangesToDatabase deletes the temporary folder before letting it propagate, and
        /// StartWork then logs it and rethrows it.
        /// </summary>
        private class NothingToSyncException : Exception
        {
            public NothingToSyncException()
                : base("There was nothing to sync between SourceControl and Database.")
            {
            }
        }

        /// <summary>
        /// Objects the user chose to commit. StartWork empties the list after the commit pass, so a
        /// retried Show neither commits again nor lists the commit step.
        /// </summary>
        private readonly List<CommitPageObject> m_changesForSourceControl;
        /// <summary>
        /// Objects whose source-control version should be applied to the database. Entries of type
        /// Data stand for a table's static data and carry names ending in " [Data]".
        /// </summary>
        private readonly List<CommitPageObject> m_changesForDatabase;
        /// <summary>
        /// Entries whose change was queued without error in the current commit pass. The undo
        /// methods walk this list to restore files, and a clean dedicated commit removes each entry
        /// from the monitored table.
        /// </summary>
        private readonly List<CommitPageObject> m_listOfCommitedChanges;
        /// <summary>
        /// Execution errors exposed through Errors. CheckErrors resets this builder and fills it
        /// with SQL Server error messages, and CheckErrorsForStaticData appends failed insert
        /// output after them.
        /// </summary>
        private readonly StringBuilder m_sbSyncExecutionErrors = new StringBuilder();
        /// <summary>
        /// Base value for progress reporting. It is a 1-based object counter while committing, and
        /// 0 during script execution so that DbProgressChanged reports the database's own
        /// percentage.
        /// </summary>
        private int m_currentPercent;
        private IWin32Window m_parent;
        private ProgressBarForm m_progressBar;
        private readonly IDatabaseInfo m_session;
        private Database m_database;
        private readonly string m_comment;
        /// <summary>
        /// GUID-named temporary folders holding copies of LastChanges and source-control files,
        /// taken before a dedicated commit so that a failed or cancelled commit can put them back.
        /// </summary>
        private string m_temporaryBackupForLastChangesPath;
        private string m_temporaryBackupForSourceControlPath;

        private readonly bool m_repoConnectionAvailable;

        /// <summary>
        /// Per-instance folder under the system temp path. Every mapped database object is scripted
        /// into it, and the selected source-control files are then laid over those scripts.
        /// </summary>
        private readonly string m_temporaryFolder;
        /// <summary>
        /// Set when the user picks Retry in the sync form. Show then reopens the progress form, and
        /// the scripting block in ApplyAllChangesToDatabase is skipped so both existing scripting
        /// models are reused.
        /// </summary>
        private bool m_retryScriptCreation = false;
        /// <summary>
        /// Starts from the application option and is toggled on every Retry, so each retry
        /// regenerates the script with the opposite dependency setting.
        /// </summary>
        private bool m_scriptDependencies = false;

        /// <summary>
        /// Collects parse and script-generation errors for the results dialog. OnParseErrorDetected
        /// adds a header line before each error it records.
        /// </summary>
        private StringBuilder m_strb = new StringBuilder();
        /// <summary>
        /// Scripting model built from the database. GenerateCompleteSyncScryptDedicated diffs it
        /// against m_scripterRemote, which is built from the temporary folder's files.
        /// </summary>
        private Scripting m_scripterLocal;
        private Scripting m_scripterRemote;
        /// <summary>
        /// True only when static data was updated and its insert scripts reported no failure.
        /// </summary>
        private bool m_dataChanges;

        private readonly DatabaseMappingInfo m_dmi;
        /// <summary>
        /// True when the commit page holds an unchecked entry for a table whose static data is
        /// selected, which means that table's schema change is not part of this apply.
        /// </summary>
        private bool m_tableIsOnAc = false;
        /// <summary>
        /// True when the schema entry of a table whose static data is selected is itself among the
        /// database changes.
        /// </summary>
        private bool m_tableIsOnAcAndChecked;
        /// <summary>
        /// True when the generated sync script was empty, so only static data could have been
        /// applied.
        /// </summary>
        private bool m_isEmptyScript;
        /// <summary>
        /// True when at least one Data entry is among the database changes.
        /// </summary>
        private bool m_staticDataSelected;

        public string Errors
        {
            get { return m_sbSyncExecutionErrors.ToString(); }
        }

        #region Constructor

        /// <summary>
        /// Parses the connection string into session info and reads the repository availability
        /// flag and the dependency option once. It only computes the temporary folder path and does
        /// not create the folder. The list references are kept rather than copied, and StartWork
        /// clears the source-control list.
        /// </summary>
        public SyncDatabaseAndSourceControlExecutor(string connectionString, List<CommitPageObject> changesForSourceControl, List<CommitPageObject> changesForDatabase, string comment, DatabaseMappingInfo dmi)
        {
            m_session = GetDbConnectionInfo(connectionString);
            m_changesForSourceControl = changesForSourceControl;
            m_changesForDatabase = changesForDatabase;
            m_listOfCommitedChanges = new List<CommitPageObject>();
            m_comment = comment;
            m_repoConnectionAvailable = dmi.RepoConnectionChecker.RepositoryConnectionAvailable;
	        m_dmi = dmi;
            m_scriptDependencies = ApplicationOptions.Instance.Public.SourceControlPublic.ScriptDependencies;
            m_temporaryFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        }

        #endregion

        public void Show(IWin32Window parentForm)
        {
            // The using block captures this form instance, so a nested Show that assigns a new
            // form to m_progressBar does not change what is disposed here. Closing a modal form
            // with Close yields DialogResult.Cancel, and together with m_retryScriptCreation that
            // result makes Show reopen the dialog for a retry.
            using (m_progressBar = new ProgressBarForm(String.Empty, this))
            {
                m_parent = parentForm;

                var result = m_progressBar.ShowDialog(parentForm);
                if (result == DialogResult.Cancel && m_retryScriptCreation)
                    Show(parentForm);
            }
        }

        /// <summary>
        /// Returns an array of steps for the synchronization process
        /// </summary>
        /// <returns>An array of steps for the syncing</returns>
        public string[] InitializeSteps()
        {
            // Titles must match those later passed to StartStep. Example: a first run with two
            // commits and three database changes gives 1 + 7 = 8 steps. On the retry the commit
            // list is already empty and the two scripting steps are skipped, which leaves five
            // steps.
            List<string> steps = new List<string>();

            if (m_changesForSourceControl.Count > 0)
                steps.Add(GuiStrings.SYNC_SC_DATABASE_COMMITTING_CHANGES);

            if (m_changesForDatabase.Count > 0)
            {
                if (!m_retryScriptCreation)
                {
                    steps.Add(GuiStrings.UNDO_CHANGES_SCRIPT_DATABASE_TO_FILES);
                    steps.Add(GuiStrings.SYNC_SC_DATABASE_COMPILE_DATABASE);
                }
                steps.Add(GuiStrings.SYNC_SC_DATABASE_CREATING_SYNC_SCRIPT);
                steps.Add(GuiStrings.SYNC_SC_DATABASE_CONNECTING_TO_DB);
                steps.Add(GuiStrings.SYNC_SC_DATABASE_APPLY_CHANGES_TO_DB);
                steps.Add(GuiStrings.SYNC_SC_DATABASE_APPLY_STATIC_CHANGES_TO_DB);
                steps.Add(GuiStrings.SYNC_SC_DATABASE_COMPLETED);
            }

            // This reads m_progressBar, so it must run after Show has constructed the form.
            m_progressBar.CancelingMessage = GuiStrings.OPERATION_CANCELED;

            return steps.ToArray();
        }

        public void StartWork()
        {
            try
            {
                //First commit the selected changes to Source Control
                if (m_changesForSourceControl.Count > 0)
                {
                    ISourceControlResponse response;

                    // The two models commit differently. The dedicated path writes LastChanges and
                    // backs files up so it can undo, while the shared path writes straight into
                    // the source-control folder.
                    if (m_dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.Shared)
                        response = CommitChangesToSourceControlShared();
                    else
                        response = CommitChangesToSourceControlDedicated();

                    // Null comes back when the source-control object is not the expected native
                    // type, or when a queue or commit call returned null. Any error or warning
                    // also counts as failure, and in the dedicated model the LastChanges files
                    // touched by queued entries are then restored.
                    if (response == null || response.IsError || response.IsWarning)
                    {
                        if (m_dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.Dedicated)
                            UndoLastChangesFolderOnFailedCommit();
                    }
                    else
                    {
                        // Each object is checked in on the server only after a shared commit came
                        // back with no error or warning.
                        if (m_dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.Shared)
                        {
                            // Check In all the SC changes on server
                            foreach (var ch in m_changesForSourceControl)
                            {
                                SsmsHelper.CheckInQuery(m_dmi, ch);
                            }
                        }
                    }

                    if (response == null)
                        Messages.ShowWarning(ServiceCache.MainShellWindow, GuiStrings.COMMIT_FAILED.PadRight(70), GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                    else
                    {
                        if (response.IsError)
                        {
                            var errorMessage = "";

                            // When the error is judged to come from the source-control side, the
                            // shared connection checker is set offline, so later operations on
                            // this mapping see the repository as unavailable.
                            if (SourceControlExtHelper.SCErrorIsCausedBySC(response.ErrorMessage))
                            {

                                m_dmi.RepoConnectionChecker.RepositoryConnectionAvailable = false;
                                errorMessage = GuiStrings.UNABLE_TO_CONNECT_GOING_OFFLINE;
                            }
                            else
                                errorMessage = response.ErrorMessage;

                            Messages.ShowWarning(ServiceCache.MainShellWindow, errorMessage, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                        }

                        if (response.IsWarning)
                            Messages.ShowWarning(ServiceCache.MainShellWindow, response.WarningMessage, GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                    }
                }
                // The list is cleared whatever the commit outcome, so a Retry that runs StartWork
                // again skips the commit part entirely.
                m_changesForSourceControl.Clear();

                if (m_changesForDatabase.Count > 0)
                {
                    // CheckIfCancel also deletes the temporary folder whenever it reports a
                    // cancel.
                    if (CheckIfCancel())
                        throw new CancelledByUserException();

                    try
                    {
                        // The listener and triggers stay off for the whole apply, and the finally
                        // block turns them back on even when an exception escapes.
                        SsmsCommandTarget.SetChangesListenerState(false);
                        SsmsCommandTarget.SetTriggerStateForCurrentDatabase(false, m_dmi);

                        // Only a true result updates local bookkeeping. The dedicated model copies
                        // source-control files into LastChanges, and the shared model fetches the
                        // latest version of each non-data object.
                        if (ApplyAllChangesToDatabase())
                        {
                            // then update the LastChanges in case of Dedicated and SourceControl in case of Shared and
                            if (m_dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.Dedicated)
                                UpdateLastChangesFolderOnSuccessfulApplyToDatabase();
                            else
                            {
	                            foreach(var cpage in m_changesForDatabase)
	                            {
		                            if (cpage.ObjectType != SqlObjClass.Data)
		                            {
			                            SsmsHelper.GetLatestQuery(m_dmi, cpage);
		                            }
	                            }
                            }
                        }
                    }
                    finally
                    {
                        SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                        SsmsCommandTarget.SetChangesListenerState(true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception is logged with this prefix and rethrown to the caller, including
                // a cancellation raised during the commit part.
                LogHelper.LogException("SDASCEx:: StartWork: ", ex);

                throw;
            }
        }

        public void CancelWork()
        {
            // Only closes the form and writes a log entry; it does not itself stop any work that
            // is running.
            m_progressBar.Close();

            LogHelper.LogInformation("SDASCEx - Commit canceled by user.");
        }

        /// <summary>
        /// Execute full script
        /// </summary>
        /// <param name="helper">helper with SyncScript</param>
        private bool ExecuteFullScript(ObjectUpdater helper)
        {
            // Returns true when the sync script was non-empty and ran without SQL Server error
            // messages. An empty script returns false even though nothing failed, and callers tell
            // these cases apart with m_isEmptyScript. Static data results go to m_dataChanges
            // instead of the return value.
            var isFullScript = false;
            m_dataChanges = false;
            m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_CONNECTING_TO_DB, 100, false);
            m_database = new Database(m_session);
            try
            {
                m_currentPercent = 0;
                m_database.ProgressChanged += DbProgressChanged;
                m_database.DatabaseInfo.Pooling = m_session.Pooling; 
                m_database.Connect();
                m_progressBar.FinishStep();
                m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_APPLY_CHANGES_TO_DB, 100, false);
                if (CheckIfCancel())
                {
                    SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                    SsmsCommandTarget.SetChangesListenerState(true);
                    throw new CancelledByUserException();
                }

                // Turns each Data entry into the schema-qualified name of its table. Example:
                // schema dbo with name "Orders [Data]" becomes "dbo.Orders". The name must contain
                // " [Data]", because otherwise IndexOf returns -1 and Substring throws.
                var tablesWithStatic = m_changesForDatabase
                    .Where(cpo => cpo.ObjectType == SqlObjClass.Data)
                    .Select(cpo => new { cpo, name = cpo.Name.Substring(0, cpo.Name.IndexOf(" [Data]", StringComparison.Ordinal)) })
                    .Select(a => a.cpo.Schema + '.' + a.name).ToList();

                // Example: if "dbo.Orders [Data]" and the table "dbo.Orders" are both selected,
                // the table's own schema change runs in the same script, so this flag is set.
                if (m_changesForDatabase.Any(cpo => tablesWithStatic.Contains(cpo.Schema + '.' + cpo.Name)))
                    m_tableIsOnAcAndChecked = true;

                // Only unchecked entries are looked at, so a checked schema change on one table
                // does not hide an unchecked one on another.
                if (m_dmi.CommitPageDatasource.Where(cpo => !cpo.CheckedForProcessing).Any(cpo => tablesWithStatic.Contains(cpo.Schema + '.' + cpo.Name)))
                    m_tableIsOnAc = true;

                // With an empty script nothing is executed, CheckErrors is skipped, and
                // isFullScript stays false.
                m_isEmptyScript = helper.SyncScript.Length == 0;
                //execute only script
                if(!m_isEmptyScript)
                {
                    m_database.ExecuteScript(helper.SyncScript, false);
                    isFullScript = CheckErrors();
                }

                m_progressBar.FinishStep();

                // This step is started even when no static data is selected; it is finished either
                // further down or in the finally block.
                m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_APPLY_STATIC_CHANGES_TO_DB, 0, true);
                
                //Apply static data changes to database
                var shouldUpdateStaticData = false;
                // ShouldUpdateStaticData is consulted only when some Data entry is selected;
                // otherwise static data is left alone.
                m_staticDataSelected = tablesWithStatic.Any();
                if(m_staticDataSelected)
                    shouldUpdateStaticData = ShouldUpdateStaticData(isFullScript);

                if (shouldUpdateStaticData)
                {
                    if (CheckIfCancel())
                    {
                        SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                        SsmsCommandTarget.SetChangesListenerState(true);
                        throw new CancelledByUserException();
                    }

                    // The inserts run over the mapping's plain connection string, separately from
                    // the connection held by m_database.
                    helper.UpdateStaticData(m_dmi.ConnectionString, ServiceCache.MainShellWindow);
                }
                // This check runs even when no insert ran. m_dataChanges is raised only when the
                // inserts did run and reported no failure.
                var isFullDataScript = CheckErrorsForStaticData(helper);
                if (shouldUpdateStaticData)
                    if (isFullDataScript)
                        m_dataChanges = true;

                // The Completed step opens only when the schema part succeeded or was empty, and
                // static data either went through or was not selected. Every other outcome gets
                // its message from ApplyAllChangesToDatabase instead.
                if (m_isEmptyScript || isFullScript)
                {
                    if (m_dataChanges || !m_staticDataSelected)
                    {
                        m_progressBar.FinishStep();
                        m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_COMPLETED, 100, false);
                    }
                }
            }
            finally
            {
                // Cleanup always detaches the handler and closes the connection. ClearPool drops
                // the pooled physical connections for this connection. m_database is set to null
                // here, so CheckErrors has to run before this block.
                m_database.ProgressChanged -= DbProgressChanged;
                m_database.CloseConnection();
                SqlConnection.ClearPool(m_database.Connection);
                m_database = null;
                m_progressBar.FinishStep();
            }

            return isFullScript;
        }

        /// <summary>
        /// Returns false in two cases: an unchecked schema entry exists for a selected static-data
        /// table, or a non-empty schema script failed while such a table's schema change was
        /// selected. Example: with "dbo.Orders" and its data selected and a schema script that
        /// errors, the result is false. A failed script with no selected table schema still lets
        /// the data run.
        /// </summary>
        private bool ShouldUpdateStaticData(bool successful)
        {
            if (m_tableIsOnAc)
                return false;

            if (!successful && !m_isEmptyScript && m_tableIsOnAcAndChecked)
                return false;

            return true;
        }

        #region Private Helpers
        private IDatabaseInfo GetDbConnectionInfo(string connectionString)
        {
            // SqlConnectionStringBuilder throws ArgumentException on a malformed string, so the
            // constructor fails before any state is set. Only server, database, the
            // integrated-security flag, user and password go into the session; the session's
            // Pooling value is applied later in ExecuteFullScript.
            var connectionStringBuilder = new SqlConnectionStringBuilder(connectionString);
            IDatabaseInfo dbConnectionInfo = new CurrentSession(connectionStringBuilder.DataSource,
                                                               connectionStringBuilder.InitialCatalog,
                                                               connectionStringBuilder.IntegratedSecurity,
                                                               connectionStringBuilder.UserID,
                                                               connectionStringBuilder.Password);

            return dbConnectionInfo;
        }

        /// <summary>
        /// Queues each selected object with the source-control object, then commits once. Before
        /// touching a file it copies the existing LastChanges and source-control versions into the
        /// two backup folders under the same relative path. That lets
        /// UndoLastChangesFolderOnFailedCommit and UndoSourceControlFolderOnCancel put them back,
        /// and a cancel during queuing resets the changeset and runs both undo methods.
        /// </summary>
        private ISourceControlResponse CommitChangesToSourceControlDedicated()
        {
            int totalObjects = m_changesForSourceControl.Count;
            // Starts at 1 so the first object is reported as number 1 of totalObjects; it grows
            // once per object.
            m_currentPercent = 1;

            bool bAllAdded = true;
            ISourceControlResponse response = null;
            var serverSC = m_dmi.SCSystemForDBWithoutConnection as NativeSCControl;
            // Without this source-control type nothing is backed up or queued and null is
            // returned, which StartWork reports as a failed commit.
            if (serverSC == null)
                return null;

            m_temporaryBackupForLastChangesPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            m_temporaryBackupForSourceControlPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(m_temporaryBackupForLastChangesPath);
            Directory.CreateDirectory(m_temporaryBackupForSourceControlPath);

            // Add all changes to source control

            m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_COMMITTING_CHANGES, totalObjects, true);

            foreach (var pageObj in m_changesForSourceControl)
            {
                if (CheckIfCancel())
                {
                    serverSC.ResetChangeset();
                    UndoSourceControlFolderOnCancel();
                    UndoLastChangesFolderOnFailedCommit();
                    
                    throw new CancelledByUserException();
                }

                m_progressBar.SetStepProgress(StringUtility.Format(GuiStrings.SYNC_SC_DATABASE_PREPARING_OBJECTS_FOR_COMMIT, m_currentPercent, totalObjects, pageObj.Name));
                ObjectMappingInfo objInfo;

                if (pageObj.ObjectType == SqlObjClass.Data)
                    objInfo = new ObjectMappingInfo(m_dmi, pageObj.Schema, pageObj.Name, SqlObjClass.Data, true);
                else
                    objInfo = m_dmi.GetObjectMapping(pageObj.ObjectType, pageObj.Schema, pageObj.Name);

                // We will do a hard copy in case commit fails in order to be able to undo the changes
                var tempBackupLastChanges = m_temporaryBackupForLastChangesPath + "\\" + pageObj.ObjectPath;
                // Backup paths keep the object's relative ObjectPath under each GUID folder, so
                // the undo methods find them by the same path; CreateDir makes the parent folders
                // first.
                var tempBackupSourceControl = m_temporaryBackupForSourceControlPath + "\\" + pageObj.ObjectPath;

                CreateDir(tempBackupLastChanges);
                CreateDir(tempBackupSourceControl);

                // A break after a failed queue call leaves only the switch. The loop carries on
                // with the remaining objects, bAllAdded stays false, and no commit is made. An
                // entry is recorded in m_listOfCommitedChanges only when its queue call succeeded.
                switch (pageObj.ChangeType)
                {
                    // For deletions the current script is still written to LastChanges, because
                    // the queued change points at that file. No backup is taken here, and the
                    // LastChanges undo simply deletes the file again.
                    case DedicatedModelChangeType.Deleted:
                    case DedicatedModelChangeType.DeletedForDatabase:
                        // 1. Write the current object info to the LastChanges folder
                        SourceControlOperations.WriteScriptToLastChangesFile(objInfo);

                        // 2. Tell source control to delete the file
                        CreateDir(objInfo.SourceControlPath);
                        response = serverSC.AddChangeForCommiting(objInfo.LastChangesPath, objInfo.SourceControlPath, CommitChangeType.DeletedFile, pageObj.ResolutionType);
                        if (response == null || response.IsError || response.IsWarning)
                        {
                            bAllAdded = false;
                            break;
                        }

                        m_listOfCommitedChanges.Add(pageObj);
                        break;
                    case DedicatedModelChangeType.Modified:
                    case DedicatedModelChangeType.NewInDatabase:
                    case DedicatedModelChangeType.ModifiedForDatabase:
                        #region HardCopy
                        // Existing files are copied with overwrite. When a file does not exist no
                        // backup is made, and the LastChanges undo then reads the missing backup
                        // as a new file to delete.
                        if (File.Exists(objInfo.LastChangesPath))
                            File.Copy(objInfo.LastChangesPath, tempBackupLastChanges, true);
                        
                        if (File.Exists(objInfo.SourceControlPath))
                            File.Copy(objInfo.SourceControlPath, tempBackupSourceControl, true);
                        
                        // 1. Write the current object info to the LastChanges folder
                        SourceControlOperations.WriteScriptToLastChangesFile(objInfo);

                        // 2. Tell source control to modify the file
                        CreateDir(objInfo.SourceControlPath);
                        response = serverSC.AddChangeForCommiting(objInfo.LastChangesPath, objInfo.SourceControlPath, CommitChangeType.ModifiedFile, pageObj.ResolutionType);
                        if (response == null || response.IsError || response.IsWarning)
                        {
                            bAllAdded = false;
                            break;
                        }

                        m_listOfCommitedChanges.Add(pageObj);
                        break;
                        #endregion
                    // Takes the same backups as a modification, but LastChanges gets the user's
                    // ResolveScript instead of a fresh script from the database.
                    case DedicatedModelChangeType.ResolvedConflict:

                        #region HardCopy
                        if (File.Exists(objInfo.LastChangesPath))
                            File.Copy(objInfo.LastChangesPath, tempBackupLastChanges, true);

                        if (File.Exists(objInfo.SourceControlPath))
                            File.Copy(objInfo.SourceControlPath, tempBackupSourceControl, true);
                        
                        //1. Write the resolved script to the LastChanges location
                        SourceControlOperations.WriteResolvedScriptToLastChangesFile(objInfo.LastChangesPath, pageObj.ResolveScript, objInfo);

                        //2. Add it for commit
                        CreateDir(objInfo.SourceControlPath);
                        response = serverSC.AddChangeForCommiting(objInfo.LastChangesPath, objInfo.SourceControlPath, CommitChangeType.ModifiedFile, pageObj.ResolutionType);
                        if (response == null || response.IsError || response.IsWarning)
                        {
                            bAllAdded = false;
                            break;
                        }

                        m_listOfCommitedChanges.Add(pageObj);
                        break;
                        #endregion
                    case DedicatedModelChangeType.NewInSourceControl:
                    case DedicatedModelChangeType.Conflict:
                        // Here the source-control side wins: the LastChanges copy is backed up,
                        // made writable and deleted, and the change is queued as an Update. These
                        // copies pass no overwrite flag, so a second entry with the same
                        // ObjectPath would make the copy throw IOException.
                        var newObjectMapInfo = new ObjectMappingInfo(m_dmi, pageObj.Schema, pageObj.Name, pageObj.ObjectType, false);
                        var sourcePath = m_dmi.LastChangesPath + "\\" + pageObj.ObjectPath;

                        //HardBackup
                        if (File.Exists(sourcePath))
                        {
                            File.Copy(sourcePath, tempBackupLastChanges);
                            File.SetAttributes(sourcePath, FileAttributes.Normal);
                            File.Delete(sourcePath);
                        }
                        sourcePath = m_dmi.SourceControlPath + "\\" + pageObj.ObjectPath;
                        if (File.Exists(sourcePath))
                            File.Copy(sourcePath, tempBackupSourceControl);

                        response = serverSC.AddChangeForCommiting(newObjectMapInfo.LastChangesPath, newObjectMapInfo.SourceControlPath, CommitChangeType.Update, pageObj.ResolutionType);

                        if (response.IsError || response.IsWarning)
                        {
                            bAllAdded = false;
                            break;
                        }

                        m_listOfCommitedChanges.Add(pageObj);
                        break;
                }

                m_currentPercent++;
                m_progressBar.SetStepProgress(m_currentPercent);
            }

            // A cancel that arrives after the last object is handled like one during queuing: the
            // changeset is reset and both folders are restored before throwing.
            if (CheckIfCancel())
            {
                serverSC.ResetChangeset();
                UndoSourceControlFolderOnCancel();
                UndoLastChangesFolderOnFailedCommit();
                
                throw new CancelledByUserException();

            }

            #region Commit changes

            if (bAllAdded)
            {
                // Do the actual commit to the local repository
                m_progressBar.SetStepProgress(GuiStrings.SYNC_SC_DATABASE_PERFORMING_COMMIT);
                // One commit of everything queued. On an error or warning only the source-control
                // backup is deleted here; StartWork then runs the LastChanges undo, which restores
                // from its backup folder and then removes it.
                response = m_dmi.SourceControlSystemForDB.CommitChanges(m_dmi.SourceControlPath, m_comment, m_repoConnectionAvailable);
                m_progressBar.FinishStep();


                if (response == null || response.IsError || response.IsWarning)
                {
                    DeleteTempDir(m_temporaryBackupForSourceControlPath);

                    return response;
                }

                // Get latest source control results (remove committed objects from the table)
                foreach (var pageObj in m_listOfCommitedChanges)
                    SsmsCommandTarget.RemoveCommittedObjectsFromMonitoredTable(pageObj, m_dmi);

                // Both backup folders are dropped only after a clean commit, once the committed
                // rows have left the monitored table.
                DeleteTemporaryBackups();
                return response;
            }

            // Reached when some queue call failed. Nothing is committed, and the response returned
            // is the one from the last object processed, which StartWork then inspects.
            m_progressBar.FinishStep();
            return response;
            #endregion
        }

        /// <summary>
        /// Callback for parse failures while the temporary folder's scripts load. Messages
        /// containing the certificate text are only logged as a warning and never reach m_strb, so
        /// on their own they do not open the error dialog.
        /// </summary>
        private void OnParseErrorDetected(string error)
        {
            if (error.Contains("Can't script this Certificate"))
            {
                LogHelper.LogWarning(string.Format("Cert cannot be created because of PK: {0}",error));
                return;
            }

            m_strb.AppendLine(GuiStrings.ERROR_APPLY_TO_DATABASE);
            m_strb.AppendLine(string.Format("-{0}", error));
        }

        /// <summary>
        /// Returns true only from the successful-apply branches after OK in the sync form. Every
        /// other path, a cancel included, ends with the false held in bApplied. On a first run it
        /// rebuilds both scripting models; on a retry it goes straight to script generation with
        /// the models kept from before.
        /// </summary>
        private bool ApplyAllChangesToDatabase()
        {
            bool bApplied = false;
            var helper = new ObjectUpdater();

            try
            {
                if (!m_retryScriptCreation)
                {
                    // 3. Create a file structure. Each object with corresponding DDL will
                    //    be written to its file. After that, we can use that file structure
                    //    to use the ObjectUpdater class with fileStructure as its parameter
                    #region Undo changes
                    m_progressBar.StartStep(GuiStrings.UNDO_CHANGES_SCRIPT_DATABASE_TO_FILES, m_dmi.Objects.Count, false);

                    // The local model comes from the mapping info and is kept in a field so a
                    // retry can reuse it.
                    m_scripterLocal = m_dmi.GetScripter();

                    if (CheckIfCancel())
                    {
                        SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                        SsmsCommandTarget.SetChangesListenerState(true);
                        throw new CancelledByUserException();
                    }

                    int percent = 1;
                    foreach (KeyValuePair<QualifiedKey, ObjectMappingInfo> kvpObjMapInfo in m_dmi.Objects)
                    {
                        var objInfo = kvpObjMapInfo.Value;
                        var stepTitle = string.Format("Scripting {0}", objInfo.QualifiedName);

                        m_progressBar.SetStepProgress(stepTitle, percent);

                        if (CheckIfCancel())
                        {
                            SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                            SsmsCommandTarget.SetChangesListenerState(true);
                            throw new CancelledByUserException();
                        }
                        
                        // Every mapped object is scripted, not only the selected ones. Tables with
                        // an insert script also get a data file named after the table plus "
                        // [Data]".
                        SourceControlOperations.WriteScriptToTempFolderFile(objInfo, m_temporaryFolder);
                        percent++;

                        ObjectMappingInfo insertFileInfo = null;

                        if (objInfo.ObjectType == SqlObjClass.Table)
                        {
                            if (objInfo.HasInsertScript)
                                insertFileInfo = new ObjectMappingInfo(m_dmi, objInfo.Schema, objInfo.ObjectName + " [Data]", SqlObjClass.Data, true);
                        }

                        if (insertFileInfo != null)
                        {
                            SourceControlOperations.WriteInsertScriptToTempFolderFile(insertFileInfo, m_temporaryFolder);
                            percent++;
                        }
                    }
                    if (CheckIfCancel())
                    {
                        SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                        SsmsCommandTarget.SetChangesListenerState(true);
                        throw new CancelledByUserException();
                    }

                    // Copy the selected files from Source Control folder, to the temporary, changed folder.
                    // The reason for this is because thesource control folders may contain more latest files 
                    // (of other users) that we don't want to be applied
                    foreach (var pageObject in m_changesForDatabase)
                    {
                        if (CheckIfCancel())
                        {
                            SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                            SsmsCommandTarget.SetChangesListenerState(true);
                            throw new CancelledByUserException();
                        }

                        // After this loop the temporary folder matches the scripted database
                        // except for the selected objects. Those present in source control take
                        // its version, and those missing from it lose their scripted file.
                        if (File.Exists(m_dmi.SourceControlPath + "\\" + pageObject.ObjectPath))
                        {
                            CreateDir(m_temporaryFolder + "\\" + pageObject.ObjectPath);
                            File.Copy(m_dmi.SourceControlPath + "\\" + pageObject.ObjectPath, m_temporaryFolder + "\\" + pageObject.ObjectPath, true);
                        }
                        else if (File.Exists(m_temporaryFolder + "\\" + pageObject.ObjectPath)) // New in database. Not in source control but was scripted before in the temporary folder
                        {
                            File.Delete(m_temporaryFolder + "\\" + pageObject.ObjectPath);
                        }
                    }

                    m_progressBar.FinishStep();

                    if (CheckIfCancel())
                    {
                        SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                        SsmsCommandTarget.SetChangesListenerState(true);
                        throw new CancelledByUserException();
                    }

                    m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_COMPILE_DATABASE, 0, true);

                    var filesToScript = new List<string>();
                    // Each top-level folder is searched recursively, except folders whose path
                    // contains "Tables", where only the top level is read. As a result, .sql files
                    // in subfolders below such a folder stay out of the remote model. Contains
                    // tests the whole path, the temporary folder part included.
                    var subDirs = Directory.GetDirectories(m_temporaryFolder);
                    for (var i = 0; i < subDirs.Count(); i++)
                    {
                        var searchOption = SearchOption.AllDirectories;
                        if (subDirs[i].Contains("Tables"))
                            searchOption = SearchOption.TopDirectoryOnly;

                        var subDirSQLFiles = Directory.GetFiles(subDirs[i], "*.sql", searchOption);
                        filesToScript.AddRange(subDirSQLFiles);
                    }

                    // The remote model is built from the collected files; Reload performs the
                    // load, and parse errors reach m_strb through OnParseErrorDetected.
                    var metadataSource = new MetadataSource(filesToScript.ToArray());
                    metadataSource.OnParseError = OnParseErrorDetected;
                    m_scripterRemote = new Scripting();
                    m_scripterRemote.Init(metadataSource);
                    m_scripterRemote.Reload();

                    m_progressBar.FinishStep();
                }

                #endregion

                // The flag is cleared before generation so the Retry branch below can set it
                // again.
                m_retryScriptCreation = false;

                // 4a. Generate the complete script
                m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_CREATING_SYNC_SCRIPT, 0, true);

                // Data entries go in as (qualified name, source-control root, relative path) so
                // their scripts are read from source control. Every other entry goes in as (type,
                // schema, name) for the schema diff.
                var metaDataScripts = new List<SelsaRen.Common.Util.Tuple<string, string, string>>();
                var fileInfoList = new List<SelsaRen.Common.Util.Tuple<SqlObjClass, string, string>>();

                foreach (var pageObject in m_changesForDatabase)
                {
                    if (pageObject.ObjectType == SqlObjClass.Data)
                    {
                        metaDataScripts.Add(new SelsaRen.Common.Util.Tuple<string, string, string>(pageObject.Schema + '.' + pageObject.Name, m_dmi.SourceControlPath, pageObject.ObjectPath));
                    }
                    else
                    {
                        fileInfoList.Add(new SelsaRen.Common.Util.Tuple<SqlObjClass, string, string>(pageObject.ObjectType, pageObject.Schema, pageObject.Name));
                    }
                }

                if (CheckIfCancel())
                {
                    SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                    SsmsCommandTarget.SetChangesListenerState(true);
                    throw new CancelledByUserException();
                }

                // A false result returns false straight away; StartWork's finally still turns the
                // triggers and listener back on.
                if (!helper.GenerateCompleteSyncScryptDedicated(m_scripterLocal, m_scripterRemote, fileInfoList, metaDataScripts, m_scriptDependencies))
                    return false;

                if (CheckIfCancel())
                {
                    SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                    SsmsCommandTarget.SetChangesListenerState(true);
                    throw new CancelledByUserException();
                }

                m_progressBar.FinishStep();

                // Errors from parsing or generation are logged and shown first. If summaries also
                // exist, the user may stop here: No closes the progress form and returns false.
                // Yes, or errors without any summaries, let the method continue.
                if (helper.Errors.Length > 0 || m_strb.Length != 0)
                {
                    if (m_strb == null)
                    {
                        m_strb = new StringBuilder();
                        m_strb.AppendLine(GuiStrings.ERROR_APPLY_TO_DATABASE);
                    }

                    foreach (var err in helper.Errors)
                    {
                        m_strb.AppendLine(string.Format("-{0}", err));
                    }

                    string err1 = m_strb.ToString();
                    LogHelper.LogWarning(err1);

                    using (SQLScriptResults result = new SQLScriptResults())
                    {
                        result.ShowIcon = false;
                        result.ShowDialog(err1, m_parent);
                    }

                    if (helper.Summaries.Length != 0 &&
                    Messages.ShowQuestion(ServiceCache.MainShellWindow, GuiStrings.SYNC_SC_DATABASE_CONTINUE_EXECUTION, MessageBoxButtons.YesNo) == DialogResult.No)
                    {
                        m_progressBar.Close();
                        return false;
                    }
                }

                // The sync form shows the summaries. OK executes the script, Retry regenerates it
                // with dependency scripting flipped, and any other result is treated as a cancel.
                if (helper.Summaries.Length > 0)
                {
                    using (var syncFrom = new ObjectSyncForm(helper, true))
                    {
                        syncFrom.Icon = Resource.SourceControl;
                        syncFrom.ShowIcon = true;
                        syncFrom.Text = "Apply changes to database: " + m_dmi.DatabaseName;
                        DialogResult applyResult = syncFrom.ShowDialog(m_parent);
                        if (applyResult == DialogResult.OK)
                        {
                            // Lets the updater poll for cancellation during execution;
                            // HelperCheckIfCancel rolls back its transaction before throwing.
                            helper.CheckIfCancel += HelperCheckIfCancel;
                            bool isFullScript = ExecuteFullScript(helper);
                            if (isFullScript)
                            {
                                // In the dedicated model the applied schema objects leave the
                                // monitored table, while data entries stay in it.
                                if (m_dmi.DatabaseSCConnectionInfo.DatabaseModel == DatabaseModel.Dedicated)
                                {
                                    // Get latest source control results (remove committed objects from the table)
                                    foreach (var pageObj in m_changesForDatabase)
                                        if (pageObj.ObjectType != SqlObjClass.Data)
                                            SsmsCommandTarget.RemoveCommittedObjectsFromMonitoredTable(pageObj, m_dmi);
                                }
                                // With a successful schema script, applied data returns true with
                                // no message. Data blocked by an unchecked schema entry gets a
                                // warning, and data that failed otherwise gets an offer of the
                                // error list. Every one of these cases returns true.
                                if (m_staticDataSelected)
                                {
                                    if (m_dataChanges)
                                        return true;

                                    if (m_tableIsOnAc && !m_tableIsOnAcAndChecked)
                                    {
                                        Messages.ShowWarning(ServiceCache.MainShellWindow, "Schema changes has been successfully applied. In order to apply selected data changes, schema changes of those tables must be applied.", GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                                        m_progressBar.FinishStep();
                                    }
                                    else
                                        ShowMessage("Schema changes has been successfully applied. ", "data ");
                                }
                                return true;
                            }

                            // From here on, the schema script either failed or was empty. Example:
                            // a failed non-empty script with no static data selected shows the
                            // generic failure message, and the method then returns false.
                            if (!m_isEmptyScript && !m_dataChanges && !m_staticDataSelected)
                                ShowMessage(string.Empty, string.Empty);

                            // An empty schema script together with applied data counts as success.
                            if (m_isEmptyScript && m_dataChanges)
                                return true;

                            // The data went in but the schema script failed, so the user is
                            // offered the error list.
                            if (!m_isEmptyScript && m_dataChanges)
                                ShowMessage("Data changes has been successfully applied. ", "schema ");

                            // Static data was selected but not applied. The message chosen depends
                            // on whether the script was empty and on which of the two table flags
                            // is set.
                            var someTablesFailed = !m_dataChanges && m_staticDataSelected;
                            if (someTablesFailed)
                            {
                                if (m_isEmptyScript)
                                {
                                    if (m_tableIsOnAc)
                                    {
                                        Messages.ShowWarning(ServiceCache.MainShellWindow, "In order to apply selected data changes, schema changes of those tables must be applied.", GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                                        m_progressBar.FinishStep();
                                    }
                                    else
                                        ShowMessage(string.Empty, string.Empty);
                                }
                                else if (m_tableIsOnAcAndChecked)
                                    ShowMessage(string.Empty, string.Empty, "Data changes cannot be applied because of an error on schema level of that or some other selected table. Transaction has been rollbacked. Do you want to see the error list?");
                                else if (m_tableIsOnAc)
                                {
                                    ShowMessage(string.Empty, string.Empty, "Applying schema changes to database failed. Transaction has been rollbacked. In order to apply selected data changes, schema changes of those tables must be applied. Do you want to see the error list?");
                                    m_progressBar.FinishStep();
                                }
                                else
                                    ShowMessage(string.Empty, string.Empty);
                            }
                        }
                        else if (applyResult == DialogResult.Retry)
                        {
                            // The flag change and Close are posted to the progress form's thread,
                            // and Close makes its ShowDialog return Cancel so that Show reopens
                            // it. This posting happens only when InvokeRequired is true.
                            if (m_progressBar.InvokeRequired)
                                m_progressBar.BeginInvoke(new Action(() =>
                                    {
                                        m_retryScriptCreation = true;
                                        m_scriptDependencies = !m_scriptDependencies;
                                        m_progressBar.Close();
                                    }));
                        }
                        else
                        {
                            // Closing the sync form in any other way cancels: the triggers and
                            // listener are restored, and the cancel is reported by the catch
                            // below.
                            SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                            SsmsCommandTarget.SetChangesListenerState(true);
                            throw new CancelledByUserException();
                        }
                    }
                }

                // No errors and no summaries means the two models matched for the selected
                // objects.
                if (helper.Errors.Length == 0 && helper.Summaries.Length == 0)
                {
                    SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                    SsmsCommandTarget.SetChangesListenerState(true);
                    throw new NothingToSyncException();
                }

                // Delete the file structure that was generated for diff
                if (!m_retryScriptCreation) DeleteTemporaryFolder();
            }
            catch (CancelledByUserException)
            {
                // Cancellation from any step inside, ExecuteFullScript included, ends here as a
                // reported error and a false result instead of an exception.
                m_progressBar.ReportError("Cancellation", GuiStrings.OPERATION_CANCELED_BY_THE_USER);
                bApplied = false;
            }
            catch (NothingToSyncException)
            {
                DeleteTemporaryFolder();

                throw;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("SDASCEx:: ApplyAllChangesToDatabase: ", ex);

                throw;
            }

            return bApplied;
        }

        /// <summary>
        /// Handler for the updater's cancel check. It restores the triggers and listener and rolls
        /// back the updater's transaction before throwing the cancel.
        /// </summary>
        private void HelperCheckIfCancel(ObjectUpdater helper)
        {
            if (CheckIfCancel())
            {
                SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                SsmsCommandTarget.SetChangesListenerState(true);
                helper.RollbackTransaction();
                throw new CancelledByUserException();
            }
        }

        /// <summary>
        /// Shows mainText, or else the default failure text with text and text1 as its format
        /// arguments {0} and {1}. Answering Yes opens the execution errors collected in Errors.
        /// Either answer finishes the current progress step.
        /// </summary>
        private void ShowMessage(string text, string text1, string mainText = "")
        {
            var message = !string.IsNullOrEmpty(mainText) ? mainText : GuiStrings.WARNING_APPLYING_CHANGES_TO_DATABASE_FAILED;

            if (Messages.ShowWarning(ServiceCache.MainShellWindow, string.Format(message, text, text1), GuiStrings.ADDIN_NAME, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                using (SQLScriptResults result = new SQLScriptResults())
                {
                    result.ShowIcon = false;
                    result.ShowDialog(Errors, m_parent);
                }
                m_progressBar.FinishStep();
            }
            else
            {
                m_progressBar.FinishStep();
            }
        }

        /// <summary>
        /// Resets the folder's attributes and removes it together with its read-only files. It does
        /// nothing when the folder is already gone, so the repeated calls from CheckIfCancel and
        /// the catch blocks have no further effect.
        /// </summary>
        private void DeleteTemporaryFolder()
        {
            if (Directory.Exists(m_temporaryFolder))
            {

                var directory = new DirectoryInfo(m_temporaryFolder);
                directory.Attributes = FileAttributes.Normal;
                Utility.DeleteDirectoryWithReadOnlyFiles(directory);
            }
        }

        /// <summary>
        /// Reports a pending cancel from the progress form and, whenever it does, deletes the
        /// temporary folder at once. It returns false while no form exists yet.
        /// </summary>
        private bool CheckIfCancel()
        {
            if (m_progressBar != null && m_progressBar.IfCanceling())
            {
                DeleteTemporaryFolder();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true only when m_database reported no message flagged as an error; informational
        /// messages are skipped. The builder is reset first, so errors from an earlier execution in
        /// this instance are dropped. Example: two informational messages and one error leave the
        /// error text in the builder and return false.
        /// </summary>
        private bool CheckErrors()
        {
            bool successful = false;
            m_sbSyncExecutionErrors.Length = 0;

            //Check if those errors are real errors
            foreach (SQLServerMessage message in m_database.SQLServerMessages)
            {
                if (!message.IsError)
                    continue;

                m_sbSyncExecutionErrors.AppendLine(message.Message);
                successful = true;
            }

            return !successful;
        }

        /// <summary>
        /// Returns true when the updater's failed-insert text is empty; otherwise that text is
        /// appended after any schema errors and false is returned.
        /// </summary>
        private bool CheckErrorsForStaticData(ObjectUpdater helper)
        {
            bool successful = false;

            if (helper.InsertScriptFailed.Length > 0)
            {
                m_sbSyncExecutionErrors.AppendLine(helper.InsertScriptFailed);
                successful = true;
            }

            return !successful;
        }

        /// <summary>
        /// Runs during script execution. A cancel throws out of the database call, which
        /// ExecuteFullScript's finally block cleans up and ApplyAllChangesToDatabase reports.
        /// Progress is m_currentPercent plus the event's percentage, and m_currentPercent is 0 at
        /// this point.
        /// </summary>
        private void DbProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (m_progressBar != null && m_progressBar.IfCanceling())
                throw new CancelledByUserException();
            m_progressBar.SetStepProgress(m_currentPercent + e.ProgressPercentage);
        }

        /// <summary>
        /// Puts LastChanges back as it was before the commit: deleted-file entries are removed, and
        /// modified or new entries are restored from the backup, or removed when there was no
        /// earlier file. Conflict entries are restored from the backup like new-in-source-control ones.
        /// </summary>
        private void UndoLastChangesFolderOnFailedCommit()
        {
            // Only entries that were actually queued are undone. The backup folder is removed once
            // the loop ends; when no backup path was ever assigned, as in the shared model,
            // Directory.Exists(null) is false and nothing is deleted.
            foreach (var pageObject in m_listOfCommitedChanges)
            {
                var objPath = m_dmi.LastChangesPath + "\\" + pageObject.ObjectPath;
                var objTempPath = m_temporaryBackupForLastChangesPath + "\\" + pageObject.ObjectPath;

                switch (pageObject.ChangeType)
                {
                    case DedicatedModelChangeType.DeletedForDatabase:
                    case DedicatedModelChangeType.Deleted:
                        if (File.Exists(objPath))
                            File.Delete(objPath);
                        break;
                    case DedicatedModelChangeType.NewInDatabase:
                    case DedicatedModelChangeType.Modified:
                    case DedicatedModelChangeType.ResolvedConflict:
                    case DedicatedModelChangeType.ModifiedForDatabase:
                        if (File.Exists(objTempPath))
                            File.Copy(objTempPath, objPath, true);
                        else
                            if (File.Exists(objPath))
                                File.Delete(objPath);
                        break;
                    case DedicatedModelChangeType.NewInSourceControl:
                    case DedicatedModelChangeType.Conflict:
                        if (File.Exists(objTempPath))
                            File.Copy(objTempPath, objPath, true);
                        break;
                }
            }

            DeleteTempDir(m_temporaryBackupForLastChangesPath);
        }

        /// <summary>
        /// Restores the source-control folder after a cancel during queuing: deleted entries lose
        /// their file, and modified and new-in-source-control entries are copied back from backup.
        /// Conflict entries match no case and are left as they are, and a modified entry without a
        /// backup keeps whatever file is there.
        /// </summary>
        private void UndoSourceControlFolderOnCancel()
        {
            foreach (var pageObject in m_listOfCommitedChanges)
            {
                var objPath = m_dmi.SourceControlPath + "\\" + pageObject.ObjectPath;
                var objTempPath = m_temporaryBackupForSourceControlPath + "\\" + pageObject.ObjectPath;

                switch (pageObject.ChangeType)
                {
                    case DedicatedModelChangeType.DeletedForDatabase:
                    case DedicatedModelChangeType.Deleted:
                        if (File.Exists(objPath))
                            File.Delete(objPath);
                        break;
                    case DedicatedModelChangeType.NewInDatabase:
                    case DedicatedModelChangeType.Modified:
                    case DedicatedModelChangeType.ResolvedConflict:
                    case DedicatedModelChangeType.ModifiedForDatabase:
                        if (File.Exists(objTempPath))
                            File.Copy(objTempPath, objPath, true);
                        break;
                    case DedicatedModelChangeType.NewInSourceControl:
                        if (File.Exists(objTempPath))
                            File.Copy(objTempPath, objPath, true);
                        break;
                }
            }

            DeleteTempDir(m_temporaryBackupForSourceControlPath);
        }

        /// <summary>
        /// After a successful apply, makes LastChanges match source control for each applied
        /// object, Data entries included: deletions remove the file, and every other type copies
        /// the source-control file over it. Read-only is cleared first so that Delete and the
        /// overwriting Copy can succeed. File.Copy throws FileNotFoundException when the
        /// source-control file is absent, and that exception escapes StartWork.
        /// </summary>
        private void UpdateLastChangesFolderOnSuccessfulApplyToDatabase()
        {
            foreach (var pageObject in m_changesForDatabase)
            {
                var objPath = m_dmi.LastChangesPath + "\\" + pageObject.ObjectPath;
                var objSCPath = m_dmi.SourceControlPath + "\\" + pageObject.ObjectPath;
                var dirPath = Path.GetDirectoryName(objPath);

                if (!Directory.Exists(dirPath))
                    Directory.CreateDirectory(dirPath);

                if (File.Exists(objPath))
                {
                    var attrs = File.GetAttributes(objPath);
                    var isReadOnly = (attrs & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
                    if (isReadOnly)
                        File.SetAttributes(objPath, attrs & ~FileAttributes.ReadOnly);
                }

                switch (pageObject.ChangeType)
                {
                    case DedicatedModelChangeType.Deleted:
                    case DedicatedModelChangeType.DeletedForDatabase:
                        File.Delete(objPath);
                        break;
                    case DedicatedModelChangeType.Conflict:
                    case DedicatedModelChangeType.Modified:
                    case DedicatedModelChangeType.NewInDatabase:
                    case DedicatedModelChangeType.ResolvedConflict:
                    case DedicatedModelChangeType.ModifiedForDatabase:
                        File.Copy(objSCPath, objPath, true);
                        break;
                    case DedicatedModelChangeType.NewInSourceControl:
                        File.Copy(objSCPath, objPath, true);
                        break;
                }
            }
        }

        /// <summary>
        /// Removes both backup folders; it is called only after a clean dedicated commit.
        /// </summary>
        private void DeleteTemporaryBackups()
        {
            DeleteTempDir(m_temporaryBackupForLastChangesPath);
            DeleteTempDir(m_temporaryBackupForSourceControlPath);
        }

        /// <summary>
        /// Does nothing for a missing folder, and Directory.Exists returns false for null, so it
        /// can run before any backup path was assigned.
        /// </summary>
        private void DeleteTempDir(string path)
        {
            if (Directory.Exists(path))
            {
                var directory = new DirectoryInfo(path);
                directory.Attributes = FileAttributes.Normal;
                Utility.DeleteDirectoryWithReadOnlyFiles(directory);
            }
        }

        /// <summary>
        /// Takes a file path, not a folder, and creates that file's parent folder along with any
        /// missing ancestors.
        /// </summary>
        private void CreateDir(string path)
        {
            var tempDir = Path.GetDirectoryName(path);
            if (!Directory.Exists(tempDir))
                Directory.CreateDirectory(tempDir);
        }

        /// <summary>
        /// Follows the same queue-then-commit flow as the dedicated path but without LastChanges or
        /// backups. Scripts are written straight into the source-control folder, so a cancel only
        /// resets the changeset and leaves the written files in place. StartWork performs the
        /// server check-ins after a clean commit.
        /// </summary>
        private ISourceControlResponse CommitChangesToSourceControlShared()
        {
            int totalObjects = m_changesForSourceControl.Count;
            m_currentPercent = 1;

            bool bAllAdded = true;
            ISourceControlResponse response = null;
            var serverSC = m_dmi.SCSystemForDBWithoutConnection as NativeSCControl;
            if (serverSC == null)
                return null;

            // Add all changes to source control

            m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_COMMITTING_CHANGES, totalObjects, true);


            foreach (var pageObj in m_changesForSourceControl)
            {
                if (CheckIfCancel())
                {
                    serverSC.ResetChangeset();
                    throw new CancelledByUserException();
                }
                m_progressBar.SetStepProgress(StringUtility.Format(GuiStrings.SYNC_SC_DATABASE_PREPARING_OBJECTS_FOR_COMMIT, m_currentPercent, totalObjects, pageObj.Name));
                ObjectMappingInfo objInfo;

                if (pageObj.ObjectType == SqlObjClass.Data)
                    objInfo = new ObjectMappingInfo(m_dmi, pageObj.Schema, pageObj.Name, SqlObjClass.Data, true);
                else
                    objInfo = m_dmi.GetObjectMapping(pageObj.ObjectType, pageObj.Schema, pageObj.Name);

                // As in the dedicated path, break leaves only the switch, so later objects are
                // still queued after a failure and no commit follows.
                switch (pageObj.ChangeType)
                {
                    case DedicatedModelChangeType.Deleted:
                    case DedicatedModelChangeType.DeletedForDatabase:
                        CreateDir(objInfo.SourceControlPath);
                        // 1. Write the current object script to the source control folder
                        SourceControlOperations.WriteScriptToSc(objInfo);
                        // 2. Tell source control to delete the file
                        response = serverSC.AddChangeForCommiting(objInfo.SourceControlPath, CommitChangeType.DeletedFile, pageObj.ResolutionType);
                        if (response == null || response.IsError || response.IsWarning)
                        {
                            bAllAdded = false;
                            break;
                        }

                        m_listOfCommitedChanges.Add(pageObj);
                        break;
                    case DedicatedModelChangeType.Modified:
                    case DedicatedModelChangeType.ModifiedForDatabase:
                    case DedicatedModelChangeType.NewInDatabase:

                        // 1. Write the current object script to the source control folder
                        SourceControlOperations.WriteScriptToSc(objInfo);
                        // 2. Tell source control to modify the file
                        response = serverSC.AddChangeForCommiting(objInfo.SourceControlPath, CommitChangeType.ModifiedFile, pageObj.ResolutionType);
                        if (response == null || response.IsError || response.IsWarning)
                        {
                            bAllAdded = false;
                            break;
                        }

                        m_listOfCommitedChanges.Add(pageObj);
                        break;
                    case DedicatedModelChangeType.NewInSourceControl:
                    case DedicatedModelChangeType.Conflict:
                        // Entries whose newer version is in source control write nothing; they are
                        // only queued as an Update of the source-control file.
                        var newObjectMapInfo = new ObjectMappingInfo(m_dmi, pageObj.Schema, pageObj.Name, pageObj.ObjectType, false);
                        response = serverSC.AddChangeForCommiting(newObjectMapInfo.SourceControlPath, CommitChangeType.Update, pageObj.ResolutionType);

                        if (response.IsError || response.IsWarning)
                        {
                            bAllAdded = false;
                            break;
                        }

                        m_listOfCommitedChanges.Add(pageObj);
                        break;
                }

                m_currentPercent++;
                m_progressBar.SetStepProgress(m_currentPercent);
            }

            if (CheckIfCancel())
            {
                serverSC.ResetChangeset();
                throw new CancelledByUserException();
            }

            #region Commit changes

            if (bAllAdded)
            {
                // Do the actual commit to the local repository
                m_progressBar.SetStepProgress(GuiStrings.SYNC_SC_DATABASE_PERFORMING_COMMIT);
                response = m_dmi.SourceControlSystemForDB.CommitChanges(m_dmi.SourceControlPath, m_comment, m_repoConnectionAvailable);
                m_progressBar.FinishStep();


                if (response == null || response.IsError || response.IsWarning)
                {
                    return response;
                }

                return response;
            }

            m_progressBar.FinishStep();
            return response;
            #endregion
        }

        #endregion
    }
}
