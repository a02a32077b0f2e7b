/*
 * Compares a label, a folder of .sql files, with a mapped database and applies the resulting
 * changes to that database, while a progress dialog drives the work. The constructor turns every
 * file into a CommitPageObject marked Dropped. Show opens ProgressBarForm, which calls
 * InitializeSteps, StartWork and CancelWork through IProgressInfo2, and StartWork runs
 * ApplyLabelToDatabase only when files were found. That method compiles scripting models for the
 * database and the label, asks ObjectUpdater for a sync script, and lets the user accept, retry or
 * cancel it in ObjectSyncForm. On acceptance it runs the script and reports SQL errors. Retry
 * flips the dependency-scripting option and reopens the dialog without compiling again, and the
 * label folder is deleted at the end of every run.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Util;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;
using SelsaRen.SourceControlUI;
using SelsaRen.SourceControlUI.UI.Forms;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControlTool.Options;


namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Defines the sequence of steps while performing SYNC nad also handles the progress of steps
    /// with respect to the current state.
    /// </summary>
    internal class ApplyLabelToDatabaseExecutor : IProgressInfo2
    {
        #region Fields

        private List<CommitPageObject> m_labelForDatabase;

        /// <summary>
        /// Base added to each reported database progress percentage. The shown code sets it only to
        /// 0.
        /// </summary>
        private int m_currentPercent;

        private IWin32Window m_parent;

        private readonly StringBuilder m_sbSyncExecutionErrors = new StringBuilder();
        private ProgressBarForm m_progressBar;
        private readonly IDatabaseInfo m_session;
        private Database m_database;

        /// <summary>
        /// Full paths of the label's .sql files, kept for building the label's MetadataSource.
        /// </summary>
        private string[] m_listOfFiles;
        private string m_labelPath;

        /// <summary>
        /// Set by the Retry choice. It tells Show to reopen the dialog and tells InitializeSteps
        /// and ApplyLabelToDatabase to skip compiling, because the scripters from the first run are
        /// reused.
        /// </summary>
        private bool m_retryScriptCreation;
        private bool m_scriptDependencies;

        /// <summary>
        /// Scripter for the mapped database, taken from the mapping info during the compile step.
        /// </summary>
        private Common.Scripting.Scripting m_scripterLocal;
        /// <summary>
        /// Scripter built from the label's files during the compile step.
        /// </summary>
        private Common.Scripting.Scripting m_scripterLabel;

        private readonly WrapperClasses.DatabaseMappingInfo m_dmi;

        #endregion

        #region Constructor

        public ApplyLabelToDatabaseExecutor(WrapperClasses.DatabaseMappingInfo dmi, string path)
        {
            m_session = GetDbConnectionInfo(dmi.ConnectionString);
            // m_dmi must be assigned before GetListOfObjects runs, because that method reads the
            // database model and source-control path from it.
            m_dmi = dmi;
            m_labelPath = path;

            GetListOfObjects(m_labelPath);

            // Read once per executor. A retry inverts it, so each retry generates the script with
            // the opposite dependency setting.
            m_scriptDependencies = ApplicationOptions.Instance.Public.SourceControlPublic.ScriptDependencies;
        }
        #endregion

        #region Properties

        public string Errors
        {
            get { return m_sbSyncExecutionErrors.ToString(); }
        }
        public List<CommitPageObject> LabelForDatabase
        {
            get { return m_labelForDatabase; }
            set { m_labelForDatabase = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Runs the dialog modally. Closing the dialog from the Retry path returns Cancel with
        /// m_retryScriptCreation set, so Show calls itself and runs the work again with a new
        /// ProgressBarForm.
        /// </summary>
        public void Show(IWin32Window parentForm)
        {
			
            using (m_progressBar = new ProgressBarForm(string.Empty, this))
            {
                m_parent = parentForm;
                DialogResult result = m_progressBar.ShowDialog(parentForm);
                if (result == DialogResult.Cancel && m_retryScriptCreation)
                {
                    Show(parentForm);
                }
            }
        }

        /// <summary>
        /// These step names must match the names that ApplyLabelToDatabase and ExecuteFullScript
        /// pass to StartStep, including leaving out the compile step on a retry. With no label
        /// objects the list is empty.
        /// </summary>
        public string[] InitializeSteps()
        {
            var info = new List<string>();

            if (m_labelForDatabase.Count > 0)
            {

                if (!m_retryScriptCreation)
                {
                    info.Add(GuiStrings.SYNC_SC_DATABASE_COMPILE_DATABASE);
                }

                info.Add(GuiStrings.SYNC_SC_DATABASE_CREATING_SYNC_SCRIPT);
                info.Add(GuiStrings.SYNC_SC_DATABASE_CONNECTING_TO_DB);
                info.Add(GuiStrings.SYNC_SC_DATABASE_APPLY_CHANGES_TO_DB);
                info.Add(GuiStrings.SYNC_SC_DATABASE_COMPLETED);
            }

            return info.ToArray();
        }

        public void StartWork()
        {
            if (m_labelForDatabase.Count > 0)
            {
                ApplyLabelToDatabase();
            }
        }

        public void CancelWork()
        {
            m_progressBar.Close();
            LogHelper.LogInformation("ApplyLabelToDatabaseExecutor - Commit canceled by user.");
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Builds the session from the connection string's data source, initial catalog,
        /// integrated-security flag, user ID and password.
        /// </summary>
        private IDatabaseInfo GetDbConnectionInfo(string connectionString)
        {
            var connectionStrBuilder = new SqlConnectionStringBuilder(connectionString);

            var dbInfo = new CurrentSession(connectionStrBuilder.DataSource, connectionStrBuilder.InitialCatalog,
                                        connectionStrBuilder.IntegratedSecurity,
                                        connectionStrBuilder.UserID, connectionStrBuilder.Password);
            return dbInfo;
        }

        /// <summary>
        /// Throws the exception if the process was canceled by the user, should be checked often because execution time lasts too long.
        /// </summary>
        private void CheckIfCancel()
        {
            if (m_progressBar != null && m_progressBar.IfCanceling())
            {
                throw new CancelledByUserException();
            }
        }

        /// <summary>
        /// Searches the label folder and its subfolders for .sql files. The object name is the full
        /// path with the folder path removed, so "root\dbo\x.sql" under "root" becomes
        /// "\dbo\x.sql". Each object is marked Dropped.
        /// </summary>
        private void GetListOfObjects(string path)
        {
            m_labelForDatabase = new List<CommitPageObject>();

            string[] listOfFiles =
                Directory.GetFiles(path, "*.sql", SearchOption.AllDirectories);

            foreach (string file in listOfFiles)
            {
                if (File.Exists(file))
                {
                    string name = file.Replace(path, "");

                    CommitPageObject outgoingCpo = Utility.CreateCommitPageObject(name,
                                                                                DedicatedModelChangeType.Dropped, 
                                                                                false, m_dmi.DatabaseSCConnectionInfo.DatabaseModel,
                                                                                m_dmi.SourceControlPath);

                    m_labelForDatabase.Add(outgoingCpo);
                }
            }

            m_listOfFiles = listOfFiles;
        }

        /// <summary>
        /// Apply label
        /// </summary>
        private void ApplyLabelToDatabase()
        {
            try
            {
                var updater = new SourceControl.ObjectEditor.ObjectUpdater();

                if (!m_retryScriptCreation)
                {
                    m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_COMPILE_DATABASE, 0, true);

                    // Both scripters are built only here, and the retry path depends on them being
                    // kept.
                    m_scripterLocal = m_dmi.GetScripter();

                    var ms = new MetadataSource(m_listOfFiles);

                    m_scripterLabel = new Common.Scripting.Scripting();
                    m_scripterLabel.Init(ms);
                    m_scripterLabel.Reload();

                    m_progressBar.FinishStep();
                }

                // Cleared once the compile decision is made, so a later ordinary run compiles
                // again.
                m_retryScriptCreation = false;

                CheckIfCancel();

                m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_CREATING_SYNC_SCRIPT, 0, true);

                var scriptObjects = new List<Common.Util.Tuple<SqlObjClass, string, string>>();
                var filePaths = new List<Common.Util.Tuple<string, string, string>>();

                foreach (CommitPageObject o in m_labelForDatabase)
                {
                    // File-type objects go to the file list keyed "schema.name" with their
                    // source-control and object paths. Every other object goes to the
                    // scripted-object list as type, schema and name.
                    if (o.ObjectType == SqlObjClass.File)
                    {
                        filePaths.Add(new Common.Util.Tuple<string, string, string>(o.Schema + "." + o.Name, m_dmi.SourceControlPath, o.ObjectPath));
                    }
                    else
                    {
                        scriptObjects.Add(new Common.Util.Tuple<SqlObjClass, string, string>(o.ObjectType, o.Schema, o.Name));
                    }
                }

                // Every object already mapped for the database is added too, so the comparison
                // covers objects that exist only in the database as well as those in the label.
                foreach (KeyValuePair<QualifiedKey, WrapperClasses.ObjectMappingInfo> kvp in m_dmi.Objects)
                {
                    WrapperClasses.ObjectMappingInfo omi = kvp.Value;
                    scriptObjects.Add(new Common.Util.Tuple<SqlObjClass, string, string>(omi.ObjectType, omi.Schema, omi.ObjectName));
                }

                CheckIfCancel();

                updater.GenerateCompleteSyncScryptDedicated(m_scripterLocal,
                                                    m_scripterLabel,
                                                    scriptObjects, filePaths,
                                                    m_scriptDependencies);

                m_progressBar.FinishStep();

                CheckIfCancel();

                // Generation errors are logged and shown as a warning, but processing still
                // continues with whatever summaries were produced.
                if (updater.Errors.Length > 0)
                {
                    var sb = new StringBuilder();
                    sb.AppendLine(GuiStrings.ERROR_APPLY_TO_DATABASE);
                    foreach (string error in updater.Errors)
                    {
                        sb.AppendLine(StringUtility.Format("-{0}", error));
                    }

                    string text = sb.ToString();
                    SelsaRen.SourceControlTool.LogHelper.LogWarning(text);

                    Messages.ShowWarning(Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.MainShellWindow, text,
                                        GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                }

                // With no summaries there is nothing to apply. The user is told so, and
                // NothingToSyncException leaves this method through its own rethrowing catch.
                if (updater.Summaries.Length > 0)
                {
                    using (var frm = new ObjectSyncForm(updater, true))
                    {
                        frm.Icon = Resource.SourceControl;
                        frm.ShowIcon = true;
                        frm.Text = "Apply changes to database: " + m_dmi.DatabaseName;
                        DialogResult dialogResult = frm.ShowDialog(m_parent);
                        if (dialogResult == DialogResult.OK)
                        {
                            // A failed run shows the collected SQL errors from Errors. A
                            // successful run removes the label objects and every mapped object
                            // from the monitored table.
                            if (!ExecuteFullScript(updater.SyncScript))
                            {
                                using (var sqlResultsForm = new SQLScriptResults())
                                {
                                    sqlResultsForm.ShowIcon = false;
                                    sqlResultsForm.ShowDialog(Errors, m_parent);
                                    m_progressBar.FinishStep();
                                }
                            }
                            else
                            {
                                var myObjects = new List<CommitPageObject>(m_labelForDatabase);

                                foreach (WrapperClasses.ObjectMappingInfo omi in m_dmi.Objects.Values)
                                {
                                    // The single-model flag is passed to each CommitPageObject
                                    // built from the mapping.
                                    bool Ts = m_dmi.DatabaseSCConnectionInfo.DatabaseModel == Common.SC.DatabaseModel.SingleModel;
                                    var objectMappingInfo = new CommitPageObject(false, omi.RelativePath, omi.ObjectName, omi.Schema, omi.ObjectType,
                                                                        DedicatedModelChangeType.Dropped, Ts, false);
                                    // Avoids adding a mapped object twice when an equal entry
                                    // already came from the label.
                                    if (!myObjects.Contains(objectMappingInfo))
                                    {
                                        myObjects.Add(objectMappingInfo);
                                    }
                                }

                                foreach (CommitPageObject CPO in myObjects)
                                {
                                    SsmsCommandTarget.RemoveCommittedObjectsFromMonitoredTable(CPO, m_dmi);
                                }

                                Messages.ShowMessage(m_parent, "Label applied successfully", GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);
                            }

                            m_progressBar.FinishStep();
                        }
                        else if (dialogResult == DialogResult.Retry)
                        {
                            // Retry works only when called off the UI thread. The flag changes and
                            // the dialog close are then queued on the progress form's thread, and
                            // closing it ends ShowDialog in Show with Cancel.
                            if (m_progressBar.InvokeRequired)
                            {
                                m_progressBar.BeginInvoke(
                                    new System.Action(
                                        () =>
                                        {
                                            m_retryScriptCreation = true;
                                            m_scriptDependencies = !m_scriptDependencies;

                                            m_progressBar.Close();
                                        }));
                            }
                        }
                        else
                        {
                            // Any other result from the sync form is handled as a user
                            // cancellation in the catch below.
                            throw new CancelledByUserException();
                        }
                    }
                    m_progressBar.FinishStep();
                }
                else
                {
                    Messages.ShowMessage(m_parent, "There are no differences between objects in database: "+ m_dmi.DatabaseName+" and selected label.", 
                        GuiStrings.ADDIN_NAME, MessageBoxButtons.OK);

                    throw new NothingToSyncException();
                }
            }
            catch (NothingToSyncException)
            {
                // Rethrown before the general handler so it is not reported as an error in the
                // progress dialog.
                throw;
            }
            catch (CancelledByUserException)
            {
                m_progressBar.ReportError("Cancellation",
                        GuiStrings.OPERATION_CANCELED_BY_THE_USER);
            }
            catch (System.Exception Ex)
            {
                // Any other failure is logged and reported to the user.
                LogHelper.LogException(Ex);
                m_progressBar.ReportError("Error", Ex.Message);
            }
            finally
            {
                // Runs on every outcome, including Retry, because the reused label scripter no
                // longer needs the files.
                DeleteTempDir(m_labelPath);
            }
        }

        /// <summary>
        /// Returns false when the script produced any SQL Server error message. In every case the
        /// finally block detaches the progress handler, closes the connection, clears its pool,
        /// drops the Database and finishes the current step.
        /// </summary>
        private bool ExecuteFullScript(string script)
        {
            bool retVal = true;

            m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_CONNECTING_TO_DB, 100, false);

            m_database = new Database(m_session);

            try
            {
                m_currentPercent = 0;
                m_database.ProgressChanged += DbProgressChanged;

                // Copies the session's pooling setting onto the database connection info before
                // connecting.
                m_database.DatabaseInfo.Pooling = m_session.Pooling;
                m_database.Connect();

                m_progressBar.FinishStep();

                m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_APPLY_CHANGES_TO_DB, 100, false);

                m_database.ExecuteScript(script, false);

                if (!CheckErrors())
                {
                    retVal = false;
                }
                else
                {
                    m_progressBar.FinishStep();

                    m_progressBar.StartStep(GuiStrings.SYNC_SC_DATABASE_COMPLETED, 100, false);
                }
            }
            finally
            {
                m_database.ProgressChanged -= DbProgressChanged;
                m_database.CloseConnection();
                SqlConnection.ClearPool(m_database.Connection);
                m_database = null;
                m_progressBar.FinishStep();
            }

            return retVal;
        }

        /// <summary>
        /// Returns true when no message is an error. The error text is cleared first, so Errors
        /// describes only the latest run.
        /// </summary>
        private bool CheckErrors()
        {
            bool retVal = false;

            m_sbSyncExecutionErrors.Length = 0;

            foreach (SQLServerMessage msg in m_database.SQLServerMessages)
            {
                if (msg.IsError)
                {
                    m_sbSyncExecutionErrors.AppendLine(msg.Message);
                    retVal = true;
                }
            }

            return !retVal;
        }

        /// <summary>
        /// Checks for cancellation again because this handler runs while the script executes, then
        /// reports the progress percentage offset by m_currentPercent.
        /// </summary>
        private void DbProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (m_progressBar != null && m_progressBar.IfCanceling())
            {
                throw new CancelledByUserException();
            }

            m_progressBar.SetStepProgress(m_currentPercent + e.ProgressPercentage);
        }

        /// <summary>
        /// Resets the folder's attributes to Normal before the delete helper removes it together
        /// with any read-only files.
        /// </summary>
        private void DeleteTempDir(string path)
        {
            if (Directory.Exists(path))
            {
                var dirInfo = new DirectoryInfo(path)
                {
                    Attributes = FileAttributes.Normal
                };

                Utility.DeleteDirectoryWithReadOnlyFiles(dirInfo);
            }
        }
        #endregion

        /// <summary>
        /// Private marker that tells the "nothing to apply" case apart from a cancellation or a
        /// failure.
        /// </summary>
        private class NothingToSyncException : System.Exception
        {
            public NothingToSyncException()
                : base("There was nothing to sync between SourceControl and Database.")
            {
            }
        }
    }
}
