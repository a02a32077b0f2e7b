/*
 * Reverts selected database objects to their last-changes scripts. It shows a sync preview, then
 * applies a generated script, all driven by a ProgressBarForm through IProgressInfo2.
 * UndoChangesToDatabase first scripts every mapped object into a fresh temporary folder. There,
 * each changed object's file is overwritten with its last-changes copy, or deleted when no such
 * copy exists. The folder is loaded into a second Scripting instance. ObjectUpdater then builds a
 * script that takes the live database to that state. The user confirms in ObjectSyncForm before
 * ExecuteFullScript runs it. While the work runs, StartWork turns off the change listener and the
 * database trigger, and it always turns them back on. A Retry answer reopens the form and reuses
 * both scripters, skipping the scripting steps.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Data.SqlClient;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Misc;
using System.IO;
using SelsaRen.Common.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.Common.UI;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Common.Decry;
using SelsaRen.Common.Util;
using SelsaRen.SourceControlUI.UI.Forms;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.ObjectEditor;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControl.Ssms.WrapperClasses;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Executor to undo changes to database
    /// </summary>
    class UndoChangesToDatabaseExecutor : IProgressInfo2
    {
        #region Private members
        /// <summary>
        /// Rebuilt by each CheckErrors call; exposed through Errors for the results dialog.
        /// </summary>
        readonly StringBuilder m_sbSyncExecutionErrors = new StringBuilder();
        readonly List<CommitPageObject> m_changesForDatabase;
        int m_currentPercent;
        IWin32Window m_parent;
        ProgressBarForm m_progressBar;
        readonly IDatabaseInfo m_session;
        Database m_database;
        /// <summary>
        /// A new GUID-named folder under the system temp path, so concurrent runs do not share
        /// files. It is not created here; WriteScriptToTempFolderFile and CreateDir fill it.
        /// </summary>
        readonly string m_temporaryFolder;
        /// <summary>
        /// True while a Retry is pending. InitializeSteps and UndoChangesToDatabase then skip the
        /// first two steps, and the finally block keeps both scripters and the temporary folder.
        /// </summary>
        private bool m_retryScriptCreation;
        /// <summary>
        /// Starts from the application option and is inverted on each Retry, so the user can
        /// regenerate the script with the opposite dependency setting.
        /// </summary>
        private bool m_scriptDependencies;

        private Scripting m_scripterLocal;
        /// <summary>
        /// Built from the temporary folder's .sql files; it represents the state the database
        /// should be reverted to.
        /// </summary>
        private Scripting m_scripterLastChanges;

        private readonly DatabaseMappingInfo m_dmi;
        #endregion

        public UndoChangesToDatabaseExecutor(DatabaseMappingInfo dmi, List<CommitPageObject> changesForDatabase)
        {
            m_session = GetDbConnectionInfo(dmi.ConnectionString);
            m_dmi = dmi;
            m_changesForDatabase = changesForDatabase;

            //create tmp folder to hold the database state
            m_temporaryFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            m_scriptDependencies = SelsaRen.SourceControlTool.Options.ApplicationOptions.Instance.Public.SourceControlPublic.ScriptDependencies;
        }

        public string Errors
        {
            get { return m_sbSyncExecutionErrors.ToString(); }
        }

        #region Public functions
        /// <summary>
        /// Start sync progress form dialog
        /// </summary>
        /// <param name="parentForm">Parent form</param>
        public void Show(IWin32Window parentForm)
        {
            // The local copy keeps a reference to this run's form, so the finally block disposes
            // it. The recursive call below assigns a new form to m_progressBar.
            ProgressBarForm progressBar = m_progressBar = new ProgressBarForm(string.Empty, this);
            try
            {
                m_parent = parentForm;
                DialogResult result = m_progressBar.ShowDialog(parentForm);
                // Closing the form from the Retry handler ends the dialog with Cancel. The retry
                // flag tells that apart from a real cancel and opens the form again.
                if(result == DialogResult.Cancel && m_retryScriptCreation)
                {
                    Show(parentForm);
                }
            }
            finally
            {
                if (progressBar != null)
                    progressBar.Dispose();
            }
        }
        #endregion

        #region IProgressInfo2 Members
        /// <summary>
        /// The count must match the StartStep calls in UndoChangesToDatabase and ExecuteFullScript.
        /// A first run has six steps, a retry has four, and an empty change list has none.
        /// </summary>
        public string[] InitializeSteps()
        {
            List<string> steps = new List<string>();

            if (m_changesForDatabase.Count > 0)
            {
                if (!m_retryScriptCreation)
                {
                    steps.Add(GuiStrings.UNDO_CHANGES_SCRIPT_DATABASE_TO_FILES);
                    steps.Add(GuiStrings.UNDO_CHANGES_COMPILE_DATABASE);
                }
                steps.Add(GuiStrings.SYNC_SC_DATABASE_CREATING_SYNC_SCRIPT);
                steps.Add(GuiStrings.SYNC_SC_DATABASE_CONNECTING_TO_DB);
                steps.Add(GuiStrings.SYNC_SC_DATABASE_APPLY_CHANGES_TO_DB);
                steps.Add(GuiStrings.SYNC_SC_DATABASE_COMPLETED);
            }

            return steps.ToArray();
        }

        public void StartWork()
        {
            if (m_changesForDatabase.Count > 0)
            {
                // Listener and trigger are switched off so the executor's own DDL is not recorded
                // as new changes. The finally block turns them back on even when the work throws.
                SsmsCommandTarget.SetChangesListenerState(false);
                SsmsCommandTarget.SetTriggerStateForCurrentDatabase(false, m_dmi);
                try
                {
                    UndoChangesToDatabase();
                }
                finally
                {
                    SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                    SsmsCommandTarget.SetChangesListenerState(true);
                }
            }
        }

        /// <summary>
        /// Closes the form directly and only logs; the running work notices cancellation separately
        /// through CheckIfCancel or DbProgressChanged.
        /// </summary>
        public void CancelWork()
        {
            m_progressBar.Close();
            LogHelper.LogInformation("SyncDatabaseAndSourceControlExecutor - Commit canceled by user.");
        }
        #endregion
        
        private IDatabaseInfo GetDbConnectionInfo(string connectionString)
        {
            SqlConnectionStringBuilder conBuilder = new SqlConnectionStringBuilder(connectionString);

            CurrentSession info = new CurrentSession(conBuilder.DataSource, conBuilder.InitialCatalog, conBuilder.IntegratedSecurity
                , conBuilder.UserID, conBuilder.Password);

            return info;
        }

        /// <summary>
        /// Polled between units of work. Before throwing, it removes the temporary folder and
        /// re-enables the trigger and listener, because the exception skips the normal path.
        /// </summary>
        private void CheckIfCancel()
        {
            if (m_progressBar != null && m_progressBar.IfCanceling())
            {
                DeleteTemporaryFolder();
                SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                SsmsCommandTarget.SetChangesListenerState(true);
                throw new CancelledByUserException();
            }
        }

        /// <summary>
        /// CancelledByUserException ends here with an error entry on the form and is not rethrown.
        /// NothingToSyncException and every other exception are rethrown, the others after logging.
        /// </summary>
        private void UndoChangesToDatabase()
        {
            try
            {
                ObjectUpdater updater = new ObjectUpdater();
                if (!m_retryScriptCreation)
                {
                    // The step total is the number of mapped objects, and i counts from 1. With 50
                    // objects, the bar reaches 50 of 50 after the last file.
                    m_progressBar.StartStep(GuiStrings.UNDO_CHANGES_SCRIPT_DATABASE_TO_FILES, m_dmi.Objects.Count, false);

                    // The scripter for the live database; the sync script compares it against
                    // m_scripterLastChanges.
                    m_scripterLocal = m_dmi.GetScripter();
                    CheckIfCancel();

                    int i = 1;
                    foreach (KeyValuePair<QualifiedKey, ObjectMappingInfo> kvp in m_dmi.Objects)
                    {
                        var mi = kvp.Value;
                        string data = string.Format("Scripting {0}", mi.QualifiedName);
                        m_progressBar.SetStepProgress(data, i);

                        //create tmp folder, holding original state
                        CheckIfCancel();
                        SourceControlOperations.WriteScriptToTempFolderFile(mi, m_temporaryFolder);
                        i++;
                    }
                    CheckIfCancel();
                    // Each changed object is overwritten with its last-changes copy. An object
                    // with no copy there has its scripted file deleted, so the target state lacks
                    // it.
                    foreach (CommitPageObject cpo in m_changesForDatabase)
                    {
                        CheckIfCancel();
                        if (System.IO.File.Exists(m_dmi.LastChangesPath + "\\" + cpo.ObjectPath))
                        {
                            // CreateDir receives the file path and creates its parent directory.
                            // File.Copy would fail on a missing directory.
                            CreateDir(m_temporaryFolder + "\\" + cpo.ObjectPath);
                            System.IO.File.Copy(m_dmi.LastChangesPath + "\\" + cpo.ObjectPath, m_temporaryFolder + "\\" + cpo.ObjectPath, true);
                        }
                        else
                        {
                            if (System.IO.File.Exists(m_temporaryFolder + "\\" + cpo.ObjectPath))
                            {
                                System.IO.File.Delete(m_temporaryFolder + "\\" + cpo.ObjectPath);
                            }
                        }
                    }
                    m_progressBar.FinishStep();

                    CheckIfCancel();
                    
                    m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_COMPILE_DATABASE, 0, true);
                    // Only .sql files, searched recursively, make up the target state.
                    string[] filesForScripting = Directory.GetFiles(m_temporaryFolder, "*.sql", SearchOption.AllDirectories);

                    MetadataSource scripterLastChangesMetadataSource = new MetadataSource(filesForScripting);
                    m_scripterLastChanges = new Scripting();
                    m_scripterLastChanges.Init(scripterLastChangesMetadataSource);
                    m_scripterLastChanges.Reload();

                    m_progressBar.FinishStep();
                }

                // Cleared here so a retry run, once past the skipped steps, behaves like a normal
                // run; only the Retry handler sets it again.
                m_retryScriptCreation = false;

                m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_CREATING_SYNC_SCRIPT, 0, true);

                CheckIfCancel();

                // Schema objects go in a separate list, keyed by "schema.name" together with the
                // source-control path and object path. Every other object is identified by type,
                // schema and name.
                List<SelsaRen.Common.Util.Tuple<string, string, string>> dataSchema = new List<SelsaRen.Common.Util.Tuple<string, string, string>>();
                List<SelsaRen.Common.Util.Tuple<SqlObjClass, string, string>> data = new List<SelsaRen.Common.Util.Tuple<SqlObjClass, string, string>>();
                foreach (CommitPageObject item in m_changesForDatabase)
                {
                    if ((item.ObjectType == SqlObjClass.Schema))
                    {
                        dataSchema.Add(new SelsaRen.Common.Util.Tuple<string, string, string>(item.Schema + "." + item.Name, m_dmi.SourceControlPath, item.ObjectPath));
                    }
                    else
                    {
                        data.Add(new SelsaRen.Common.Util.Tuple<SqlObjClass, string, string>(item.ObjectType, item.Schema, item.Name));
                    }
                }

                // Compares the live-database scripter with the target-state scripter, restricted
                // to the listed objects, and fills Errors, Summaries and SyncScript.
                updater.GenerateCompleteSyncScryptDedicated(
                      m_scripterLocal,
                      m_scripterLastChanges,
                      data,
                      dataSchema, m_scriptDependencies
                      );

                CheckIfCancel();

                m_progressBar.FinishStep();
                // Generation errors are logged and shown as a warning, but work continues if there
                // are summaries to apply.
                if (updater.Errors.Length > 0)
                {
                    StringBuilder txt = new StringBuilder();
                    txt.AppendLine(GuiStrings.ERROR_APPLY_TO_DATABASE);
                    foreach (var error in updater.Errors)
                    {
                        txt.AppendLine(StringUtility.Format("-{0}", error));
                    }

                    string text = txt.ToString();
                    LogHelper.LogWarning(text);

                    SelsaRen.Common.UI.Forms.Messages.ShowWarning(Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.MainShellWindow, text,
                        GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                }

                // Empty summaries mean no differences were found. The else branch restores the
                // trigger and listener and throws NothingToSyncException.
                if (updater.Summaries.Length > 0)
                {
                    using (ObjectSyncForm dialog = new ObjectSyncForm(updater, true))
                    {
                        dialog.Icon = Resource.SourceControl;
                        dialog.ShowIcon = true;
                        dialog.Text = "Undo changes to database: " + m_dmi.DatabaseName;
                        // OK applies the script, Retry regenerates it, and any other answer is
                        // treated as a user cancel.
                        DialogResult result = dialog.ShowDialog(m_parent);
                            
                        if (result == DialogResult.OK)
                        {

                            // On success every change is removed from the monitored table, so it
                            // no longer appears as pending. On failure the server errors are shown
                            // and the monitored rows are kept.
                            if (!ExecuteFullScript(updater.SyncScript))
                            {
                                using (SQLScriptResults dialog2 = new SQLScriptResults())
                                {
                                    dialog2.ShowIcon = false;
                                    dialog2.ShowDialog(Errors, m_parent);
                                    m_progressBar.FinishStep();
                                }
                            }
                            else
                            {
                                foreach (CommitPageObject item in m_changesForDatabase)
                                {
                                    //remove committed rows from the monitort table
                                    SsmsCommandTarget.RemoveCommittedObjectsFromMonitoredTable(item, m_dmi);
                                }
                            }
                            m_progressBar.FinishStep();
                        }
                        else if (result == DialogResult.Retry)
                        {
                            // The Retry changes are queued only when the form belongs to another
                            // thread. The lambda then runs on the form's UI thread, where Close is
                            // allowed.
                            if (m_progressBar.InvokeRequired)
                            {
                                m_progressBar.BeginInvoke(new Action(() =>
                                {
                                    m_retryScriptCreation = true;
                                    m_scriptDependencies = !m_scriptDependencies;
                                    m_progressBar.Close();
                                }));
                            }
                        }
                        else
                        {
                            // Restores the trigger and listener before throwing; the catch below
                            // turns this into a cancellation message.
                            SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                            SsmsCommandTarget.SetChangesListenerState(true);
                            throw new CancelledByUserException();
                        }
                    }
                    m_progressBar.FinishStep();
                }
                else
                {
                    SsmsCommandTarget.SetTriggerStateForCurrentDatabase(true, m_dmi);
                    SsmsCommandTarget.SetChangesListenerState(true);
                    throw new NothingToSyncException();
                }
            }
            catch (CancelledByUserException)
            {
                m_progressBar.ReportError("Cancellation", GuiStrings.OPERATION_CANCELED_BY_THE_USER);
            }
            catch (NothingToSyncException)
            {
                // Rethrown unchanged so the caller sees it, unlike user cancellation.
                throw;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error in UndoChangesToDatabase method:", ex);
                throw;
            }
            finally
            {
                // While a retry is pending, the temporary folder is kept, together with the
                // scripters built from it.
                if (!m_retryScriptCreation)
                {
                    DeleteTemporaryFolder();
                }
            }
        }

        /// <summary>
        /// Expects a file path: only its directory part is created, and an existing directory is
        /// left alone.
        /// </summary>
        private void CreateDir(string path)
        {
            DirectoryInfo fileInfo = new DirectoryInfo(Path.GetDirectoryName(path));

            if (!fileInfo.Exists)
            {
                fileInfo.Create();
            }
        }

        /// <summary>
        /// Resets the root folder's attributes and deletes read-only files too, since scripted
        /// files may be marked read-only.
        /// </summary>
        private void DeleteTemporaryFolder()
        {
            if (Directory.Exists(m_temporaryFolder))
            {
                DirectoryInfo directory = new DirectoryInfo(m_temporaryFolder);
                directory.Attributes = FileAttributes.Normal;
                Utility.DeleteDirectoryWithReadOnlyFiles(directory);
            }
        }

        #region Database execution functions
        /// <summary>
        /// Mirrors the steps listed in InitializeSteps for connecting, applying and completing.
        /// Returns false only when a server message is flagged as an error, and then skips starting
        /// the "completed" step.
        /// </summary>
        private bool ExecuteFullScript(string script)
        {
            bool isSuccessed = true;

            // Start first step
            m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_CONNECTING_TO_DB, 100, false);

            m_database = new Database(m_session);
            try
            {
                m_currentPercent = 0;

                // Subscribed only for this run and removed in the finally block. Progress events
                // outside ExecuteFullScript never reach the form.
                m_database.ProgressChanged += DbProgressChanged;

                m_database.DatabaseInfo.Pooling = m_session.Pooling;
                m_database.Connect();


                // Finish first step
                m_progressBar.FinishStep();

                // Start second step
                m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_APPLY_CHANGES_TO_DB, 100, false);

                m_database.ExecuteScript(script, false);

                if (!CheckErrors())
                {
                    isSuccessed = false;
                }
                else
                {

                    // Finish second step
                    m_progressBar.FinishStep();

                    // Start third step
                    m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_COMPLETED, 100, false);
                }

            }
            finally
            {
                // Cleanup runs even on cancellation or a failed connect. Clearing the pool drops
                // any pooled connection to this database after the DDL run.
                m_database.ProgressChanged -= DbProgressChanged;

                m_database.CloseConnection();

                // Clear connection pool for sure!
                System.Data.SqlClient.SqlConnection.ClearPool(m_database.Connection);
                m_database = null;

                m_progressBar.FinishStep();
            }

            return isSuccessed;
        }

        private bool CheckErrors()
        {
            bool isError = false;

            // Cleared so Errors shows only this run's messages. Non-error messages are ignored.
            m_sbSyncExecutionErrors.Length = 0;

            foreach (SQLServerMessage message in m_database.SQLServerMessages)
            {
                if (message.IsError)
                {
                    m_sbSyncExecutionErrors.AppendLine(message.Message);

                    isError = true;
                }
            }

            return !isError;
        }

        /// <summary>
        /// Maps each event directly onto the step's 0–100 range, because m_currentPercent is reset
        /// to 0. Throwing here is how a cancel requested on the form interrupts the script run.
        /// </summary>
        private void DbProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            if (m_progressBar != null && m_progressBar.IfCanceling())
            {
                throw new CancelledByUserException();
            }

            m_progressBar.SetStepProgress(m_currentPercent + e.ProgressPercentage);
        }
        #endregion

        /// <summary>
        /// Private to this class and rethrown by UndoChangesToDatabase, so callers can catch it
        /// only as a general Exception.
        /// </summary>
        private class NothingToSyncException : Exception
        {
            public NothingToSyncException() : base("There was nothing to sync between SourceControl and Database.")
            {
            }
        }
    }
}
