/*
 * Runs one SQL script against a database behind a modal progress form and reports any server error
 * messages. The static Show creates a ProgressBarForm with the executor as its IProgressInfo2,
 * stores the form and the parent window on that executor, and returns true only when the dialog
 * ends with OK. StartWork runs ExecuteFullScript in three steps (connect, execute, completed). On
 * success it invokes the optional callback with the constructor's tag. On failure it shows the
 * collected errors in a SQLScriptResults dialog. The progress form is shared state, so
 * ExecuteFullScript and the progress handler need Show to have set it first.
 */
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Data.SqlClient;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Ssms.Properties;
using SelsaRen.Common.Misc;
using System.Windows.Forms;
using SelsaRen.Common.Decry;
using SelsaRen.SourceControl.Ssms.SsmsLibrary;

namespace SelsaRen.SourceControl.Ssms.Model
{
    /// <summary>
    /// Executor to synchronize SourceControl with a database
    /// </summary>
    class SyncScriptExecutor : IProgressInfo2
    {
        /// <summary>
        /// Takes an already built session and sets neither script nor tag, so both stay null.
        /// </summary>
        public SyncScriptExecutor(SelsaRen.Common.Db.IDatabaseInfo session)
        {
            m_session = session;
        }

        public SyncScriptExecutor(string connectionString, string script)
        {
            m_session = SyncScriptExecutor.GetDbConnectionInfo(connectionString);
            m_script = script;
        }

        public SyncScriptExecutor(SsmsNodeContext context, string script, object tag)
        {
            m_session = SyncScriptExecutor.GetDbConnectionInfo(context);
            m_script = script;
            m_tag = tag;
        }

        public SyncScriptExecutor(string connectionString, string script, object tag)
        {
            m_session = SyncScriptExecutor.GetDbConnectionInfo(connectionString);
            m_script = script;
            m_tag = tag;
        }

        #region Public properties
        /// <summary>
        /// Receives the tag given to the constructor. StartWork calls it only after the script ran
        /// without any error message.
        /// </summary>
        public delegate void ExecutionCompletedCallback(object tag);

        public ExecutionCompletedCallback ScriptExecutionSucceeded
        {
            set { m_scriptExecutionSucceeded = value; }
        }

        /// <summary>
        /// Errors catched, if any
        /// </summary>
        public string Errors
        {
            // Holds only the errors of the most recent CheckErrors run, one line per server
            // message flagged as an error.
            get { return m_sbSyncExecutionErrors.ToString(); }
        }
        #endregion

        #region Public static functions
        /// <summary>
        /// The database named in the node context takes precedence over any catalog in its
        /// connection string. For example, a string pointing at master with context.Database
        /// "Sales" yields a session for Sales, keeping the string's server and credentials.
        /// </summary>
        public static SelsaRen.Common.Db.IDatabaseInfo GetDbConnectionInfo(SsmsNodeContext context)
        {
            SqlConnectionStringBuilder conBuilder = new SqlConnectionStringBuilder(context.ConnectionString);

            conBuilder.InitialCatalog = context.Database;

            CurrentSession info = new CurrentSession(conBuilder.DataSource, context.Database, conBuilder.IntegratedSecurity
                , conBuilder.UserID, conBuilder.Password);

            return info;
        }

        /// <summary>
        /// Parse connection string and return database connection info
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        /// <returns></returns>
        public static SelsaRen.Common.Db.IDatabaseInfo GetDbConnectionInfo(string connectionString)
        {
            SqlConnectionStringBuilder conBuilder = new SqlConnectionStringBuilder(connectionString);

            CurrentSession info = new CurrentSession(conBuilder.DataSource, conBuilder.InitialCatalog, conBuilder.IntegratedSecurity
                , conBuilder.UserID, conBuilder.Password);

            return info;
        }

        /// <summary>
        /// Stores the form and parent on the given executor before showing it, so ExecuteFullScript
        /// and the error dialog in StartWork can reach them. The using block disposes the form once
        /// the modal loop returns.
        /// </summary>
        public static bool Show(IWin32Window parentForm, SyncScriptExecutor progress)
        {
            bool result;

            progress.m_progressBar = new ProgressBarForm("testing progress", progress);

            using (progress.m_progressBar)
            {
                progress.m_parent = parentForm;
                result = progress.m_progressBar.ShowDialog(parentForm) == DialogResult.OK;
            }

            return result;
        }
        #endregion

        #region Public functions
        /// <summary>
        /// Needs m_progressBar to be set through Show first. Returns false only when the server
        /// reported at least one error message. In that case the "completed" step is never started,
        /// and the finally block closes the current step instead.
        /// </summary>
        public bool ExecuteFullScript(string script)
        {
            bool isSuccessed = true;

            // Start first step
            m_progressBar.StartStep("Connecting...", 100, false);

            m_database = new Database(m_session);

            try
            {
                // Reset so each progress event maps directly to the step's 0–100 range. For
                // example, an event reporting 40 sets the bar to 40.
                m_currentPercent = 0;

                m_database.ProgressChanged += db_ProgressChanged;

                // Copies the session's pooling choice onto the Database object's own info before
                // connecting.
                m_database.DatabaseInfo.Pooling = m_session.Pooling;
                m_database.Connect();


                // Finish first step
                m_progressBar.FinishStep();

                // Start second step
                m_progressBar.StartStep(GuiStrings.PROGRESS_MESSAGE_EXECUTING_SCRIPT, 100, false);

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
                    m_progressBar.StartStep(GuiStrings.PROGRESS_MESSAGE_COMPLETED, 100, false);
                }

            }
            finally
            {
                // Unsubscribes before closing so no late progress event reaches the form. Clearing
                // the pool keeps no pooled connection for this connection string open after the
                // run. This also happens when ExecuteScript or the handler throws.
                m_database.ProgressChanged -= db_ProgressChanged;

                m_database.CloseConnection();

                // Clear connection pool for sure!
                System.Data.SqlClient.SqlConnection.ClearPool(m_database.Connection);
                m_database = null;

                m_progressBar.FinishStep();
            }

            return isSuccessed;
        }
        #endregion

        #region IProgressInfo2 Members

        /// <summary>
        /// The three captions must match, in order, the captions passed to StartStep in
        /// ExecuteFullScript.
        /// </summary>
        public string[] InitializeSteps()
        {
            List<string> steps = new List<string>();

            steps.Add("Connecting...");
            steps.Add(GuiStrings.PROGRESS_MESSAGE_EXECUTING_SCRIPT);
            steps.Add(GuiStrings.PROGRESS_MESSAGE_COMPLETED);

            return steps.ToArray();
        }

        /// <summary>
        /// A null callback is skipped, so success with no subscriber does nothing further.
        /// </summary>
        public void StartWork()
        {
            if (ExecuteFullScript(m_script))
            {
                if (m_scriptExecutionSucceeded != null) m_scriptExecutionSucceeded(m_tag);
            }
            else
            {
                using (SQLScriptResults dialog = new SQLScriptResults())
                {
                    dialog.ShowIcon = false;
                    dialog.ShowDialog(Errors, m_parent);
                    m_progressBar.FinishStep();
                }
            }
        }

        /// <summary>
        /// Intentionally empty: cancellation is detected in db_ProgressChanged through IfCanceling
        /// instead.
        /// </summary>
        public void CancelWork()
        {
        }

        #endregion

        /// <summary>
        /// Clears the buffer first so errors from an earlier run do not leak into Errors. Returns
        /// true when no message is flagged as an error; informational messages are ignored.
        /// </summary>
        private bool CheckErrors()
        {
            bool isError = false;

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
        /// Cancellation is signalled by throwing from inside the database's progress event. If it
        /// propagates, ExecuteFullScript's finally still closes the connection.
        /// </summary>
        private void db_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            if (m_progressBar != null && m_progressBar.IfCanceling())
            {
                throw new CancelledByUserException();
            }

            m_progressBar.SetStepProgress(m_currentPercent + e.ProgressPercentage);
        }

        #region Private members
        readonly StringBuilder m_sbSyncExecutionErrors = new StringBuilder();
        readonly IDatabaseInfo m_session;
        private Database m_database;

        private readonly string m_script;
        private readonly object m_tag;

        private ExecutionCompletedCallback m_scriptExecutionSucceeded = null;

        /// <summary>
        /// Owner window for the SQLScriptResults dialog; set by Show.
        /// </summary>
        IWin32Window m_parent;
        int m_currentPercent;
        ProgressBarForm m_progressBar;
        #endregion
    }
}
