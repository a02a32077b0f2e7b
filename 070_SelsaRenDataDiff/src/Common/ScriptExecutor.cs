using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using SelsaRen.Common.Db;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.UI;
using SelsaRen.DataDiff.Engine;
using SelsaRen.DataDiff.Engine.Data;
using SelsaRen.DataDiff.Properties;

namespace SelsaRen.DataDiff.Common
{
    /// <summary>
    /// Executes the DataDiff script.
    /// </summary>
    public class ScriptExecutor : ProgressHelper
    {
        #region Field dictionaries
        private readonly string r_fileName;
        private readonly DataDiffProject r_project;
        private string m_progressMessage = string.Empty;

        #endregion Field dictionaries

        #region Fields

        /// <summary>
        /// List of script errors
        /// </summary>
        public List<BaseServerMessage> ErrorMessages = new List<BaseServerMessage>();
        /// <summary>
        /// List of script warnings
        /// </summary>
        public List<BaseServerMessage> ServerMessages = new List<BaseServerMessage>();
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes an instance of the class.
        /// </summary>
        /// <param name="diffProject">The DataDiff project.</param>
        /// <param name="fileName">Name of the script file.</param>
        public ScriptExecutor(DataDiffProject diffProject, string fileName)
        {
            r_project = diffProject;
            r_fileName = fileName;
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Event handler for the DelegateOnUpdateProgress event.
        /// </summary>
        /// <param name="text">The text which will be showed to the user.</param>
        /// <param name="progress">The progress that will be represented.</param>
        public delegate void DelegateOnUpdateProgress(string text, int progress);

        /// <summary>
        /// Event handler for the DelegateWriteVerbose event.
        /// </summary>
        /// <param name="message">The message that will be represented.</param>
        public delegate void DelegateWriteVerbose(string message);

        /// <summary>
        /// Event handler for the OnStageStart event.
        /// </summary>
        /// <param name="stage">The stage from the enumeration <see cref="ProgressStage"/>.</param>
        /// <param name="countItems">The number of items which should be presented in one step</param>
        public delegate void DelegateOnStageStart(int stage, long countItems);

        #endregion Events

        #region Enumerations

        /// <summary>
        /// Script order enumeration.
        /// </summary>
        /// <remarks>
        /// Defines the order of script execution.
        /// </remarks>
        public enum ScriptOrder
		{
			/// <summary>
			/// Element for pre-script.
			/// </summary>
			PreScript,
			/// <summary>
			/// Element for script.
			/// </summary>
			Script,
			/// <summary>
			/// Element for post-script.
			/// </summary>
			PostScript
		}

        #endregion Enumerations

        #region Properties

        /// <summary>
        /// Gets or sets the current progress value.
        /// </summary>
        /// <value> 
        /// An <b>Integer</b> which is the current progress value of
        /// the progress bar.
        /// </value>
        public int CurrentPercent { get; set; }

        /// <summary>
        /// Gets the current step.
        /// </summary>
        /// <value>The current step.</value>
        public ScriptOrder CurrentStep { get; private set; }

        /// <summary>
        /// Gets the database to perform script execution on.
        /// </summary>
        public BaseConnection Database { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether execution cancelled.
        /// </summary>
        /// <value>
        /// <c>true</c> if execution cancelled; otherwise, <c>false</c>.
        /// </value>
        public bool ExecutionCancelled { get; set; }

        /// <summary>
        /// Gets or sets the console mode.
        /// </summary>
        /// <value>The console mode.</value>
        protected virtual bool IsConsoleMode
        {
            get { return r_project.IsConsoleMode; }
        }

        /// <summary>
        /// Gets or sets the exists.
        /// </summary>
        /// <value>The exists.</value>
        protected virtual bool IsExists
        {
            get { return r_project.IsExists; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Executes the query.
        /// </summary>
        /// <param name="pInfo">The progress info.</param>
        /// <returns>
        /// Operation result.
        /// </returns>
        public virtual int Execute(IProgressInfo pInfo)
		{
            // Stored in the base ProgressHelper before the run, so that progress calls made during
            // execution have a target.
            Progress = pInfo;

			try
			{
				// Returns 1 when the run fails or is cancelled, and also when any exception
				// occurs; returns 2 only when the full script run completes.
				if (!ExecuteFullScriptFromFile())
					return 1;
			}
			catch (Exception)
			{
				return 1;
			}

			return 2;
		}		

		/// <summary>
		/// Executes the script for the whole project using the file.
		/// </summary>
		/// <returns>The value specifies the success of the execution</returns>
		public bool ExecuteFullScriptFromFile()
		{
			// By default the script runs against the project's destination database.
			return ExecuteFullScriptFromFile(r_project.DestinationDatabase.DatabaseInfo);
		}

		/// <summary>
		/// Executes the script for the whole project using the file and target database.
		/// </summary>
		/// <param name="dbi">The target Database Information</param>
		/// <returns>The value specifies the success of the execution</returns>
		public bool ExecuteFullScriptFromFile(BaseConnectionInfo dbi)
		{
			return ExecuteFullScript(dbi);
		}

        #endregion Methods

        #region Protected methods
        /// <summary>
        /// Creates the database.
        /// </summary>
        /// <param name="dbi">The database connection info.</param>
        /// <returns>Instance of <see cref="BaseConnection"/></returns>
        protected virtual BaseConnection CreateDatabase(BaseConnectionInfo dbi)
        {
            // Overridable; the default assumes the connection info is MsSQLConnectionInfo, and the
            // cast throws for any other type.
            return new MsSQLConnection((MsSQLConnectionInfo)dbi);
        }

        /// <summary>
        /// Executes the full script.
        /// </summary>
        /// <param name="dbi">The database connection info.</param>
        /// <returns>Operation result.</returns>
        protected bool ExecuteFullScript(BaseConnectionInfo dbi)
		{
            // Messages from an earlier run are cleared, so the list reflects only this execution.
            ServerMessages.Clear();
            ServerMessages.Add(new SelsaRen.Common.MsSQL.Db.SqlServerMessage(ControlStrings.RunningScriptDotted, 0, 0, 0));

			// The progress scale is 100 units per enabled script. For example, pre + main + post
			// gives 300, and the main script alone gives 100.
			int progressAllMax = GetTotalProgress();

			InitProgress("Connecting...", 0, progressAllMax);

			Database = CreateDatabase(dbi);

			try
			{
				// we begin with step 1: db connecting
				CurrentPercent = 0;

				// Pre-processing script
				CurrentStep = ScriptOrder.PreScript;

				// Subscribed before Connect, so connection progress is also reported; the finally
				// block always unsubscribes.
				Database.ProgressChanged += db_ProgressChanged;

				// required for pooling
				if (Database is MsSQLConnection conn && dbi is MsSQLConnectionInfo sqlServerConnectionInfo)
					conn.DatabaseInfo.Pooling = sqlServerConnectionInfo.Pooling;

				// Runs before the try/finally's own protection would matter for cleanup, but it
				// sits inside the try so that the handler is still detached if Connect throws.
				Database.Connect();

                StageStart(DataCatalog.ProgressStage.ScriptExecution, progressAllMax);

				// output
				if (IsConsoleMode)
				{
					WriteVerbose("-----------------------------------------------------------------------------------------------------------------------");
					WriteVerbose(" ");
					WriteVerbose("Synchronizing:");
					WriteVerbose(" ");
				}
				#region pre-processing script
				if (r_project != null && r_project.Options.PreProcessingScript.ProcessingScriptType != ProcessingType.None)
				{
					m_progressMessage = "Executing pre-processing script...";
					UpdateProgress(m_progressMessage, CurrentPercent);

					// The pre-script runs only when the project exists or when running in console
					// mode; otherwise only the progress offset advances.
					if (IsExists || IsConsoleMode)
					{
						if (ExecutePreprocessingScript(Database))
						{
							// The error check runs only when the script helper returns true, which
							// it always does; a true result from CheckError cancellation then
							// aborts the run.
							if (OnCheckError())
								return false;
						}

						WriteVerbose("\t" + string.Format(ControlStrings.ExecutionFinished, "pre-processing", "successfully"));
						WriteVerbose(" ");
					}
					// Moves the base offset past the pre-script's 100-unit slice, so the main
					// script's progress is reported from 100 to 200.
					CurrentPercent = 100;
				}
				#endregion

				#region script execution
				// The synchronization script
				m_progressMessage = "Executing the synchronization script...";
				UpdateProgress(m_progressMessage, CurrentPercent);
				CurrentStep = ScriptOrder.Script;

				ServerMessages.Add(new SelsaRen.Common.MsSQL.Db.SqlServerMessage(string.Format(Environment.NewLine + ControlStrings.ExecutingScript, "synchronization"), 0, 0, 0));

				if (IsConsoleMode)
					WriteVerbose("\tExecuting the synchronization script");
				else
					WriteVerbose(string.Format(ControlStrings.ExecutingScript, "synchronization"));

				// The main script runs even if no pre-script is configured; in that case its
				// progress is reported from 0.
				Database.ExecuteScriptFile(r_fileName, false);

				// Server messages are appended after each script, so ServerMessages keeps the
				// output in execution order.
				ServerMessages.AddRange(Database.SQLServerMessages);

				if (OnCheckError())
					return false;

				if (IsConsoleMode)
					WriteVerbose("\tThe synchronization script was executed successfully");
				else
					WriteVerbose(string.Format(ControlStrings.ExecutionFinished, "synchronization", "successfully"));

				#endregion
                
				#region post-processing script
				if (r_project != null && r_project.Options.PostProcessingScript.ProcessingScriptType != ProcessingType.None)
				{
					m_progressMessage = "Executing post-processing script...";
					// Hardcoded as 200, so it assumes the pre-script's slice was counted; with no
					// pre-script, the offset exceeds the 200 total.
					CurrentPercent = 200;
					UpdateProgress(m_progressMessage, CurrentPercent);

					// Post processing Script
					CurrentStep = ScriptOrder.PostScript;

					if (IsExists || IsConsoleMode)
					{
						WriteVerbose(" ");

						// The post-script casts the connection to MsSQLConnection, so an
						// overridden CreateDatabase must still return that type when a post-script
						// is configured.
						if (ExecutePostprocessingScript((MsSQLConnection)Database))
						{
							if (OnCheckError())
								return false;
						}

                        WriteVerbose("\t" + string.Format(ControlStrings.ExecutionFinished, "post-processing", "successfully"));
					}
				}
				#endregion

				m_progressMessage = "Completed.";

			    // this is needed to mark progress as done.
			    UpdateProgress(m_progressMessage, progressAllMax);
			}
			finally
			{
                Database.ProgressChanged -= db_ProgressChanged;
                Database.CloseConnection();
                // Cleared so that Database is non-null only while a run is in progress.
                Database = null;
			}

			return true;
		}

        void db_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Connection progress is added to the current step's offset. For example, 40% during
            // the main script after a pre-script reports 140.
            UpdateProgress(m_progressMessage, CurrentPercent + e.ProgressPercentage);
        }

        private bool ExecutePostprocessingScript(MsSQLConnection db)
		{
			ServerMessages.Add(new SelsaRen.Common.MsSQL.Db.SqlServerMessage(string.Format(ControlStrings.ExecutingScript, "post-processing"), 0, 0, 0));
			WriteVerbose("\t" + string.Format(ControlStrings.ExecutingScript, "post-processing"));

			// Switches back to the configured database, because the earlier scripts may have
			// changed the current database with USE.
			if (db.Connection.Database != db.DatabaseInfo.DatabaseName)
				db.Connection.ChangeDatabase(db.DatabaseInfo.DatabaseName);

			// Internal runs the script text stored in the options; External runs the referenced
			// file.
			if (r_project.Options.PostProcessingScript.ProcessingScriptType == ProcessingType.Internal)
				db.ExecuteScript(r_project.Options.PostProcessingScript.Script, false);
			else
				db.ExecuteScriptFile(r_project.Options.PostProcessingScript.ProcessingFile, false);

            ServerMessages.AddRange(db.SQLServerMessages);

		    return true;
		}

		private bool ExecutePreprocessingScript(BaseConnection db)
		{
			ServerMessages.Add(new SelsaRen.Common.MsSQL.Db.SqlServerMessage(string.Format(ControlStrings.ExecutingScript, "pre-processing"), 0, 0, 0));
			WriteVerbose("\t" + string.Format(ControlStrings.ExecutingScript, "pre-processing"));

			if (r_project.Options.PreProcessingScript.ProcessingScriptType == ProcessingType.Internal)
				db.ExecuteScript(r_project.Options.PreProcessingScript.Script, false);
			else
                db.ExecuteScriptFile(r_project.Options.PreProcessingScript.ProcessingFile, false);

            ServerMessages.AddRange(db.SQLServerMessages);

		    return true;
		}

        private int GetTotalProgress()
		{
			int result = 0;

			if (r_project != null)
			{
				if (r_project.Options.PreProcessingScript.ProcessingScriptType != ProcessingType.None)
					result += 100;

				if (r_project.Options.PostProcessingScript.ProcessingScriptType != ProcessingType.None)
					result += 100;
			}

            result += 100;
            
			return result;
		}

		/// <summary>
		/// Returns true only if a CheckError subscriber sets Cancel; with no subscribers, the run
		/// always continues.
		/// </summary>
		private bool OnCheckError()
		{
			bool result = false;

			if (CheckError != null)
			{
				CancelEventArgs e = new CancelEventArgs(false);
				CheckError(this, e);
				result = e.Cancel;
			}

			return result;
		}

        private void StageStart(DataCatalog.ProgressStage stage, long countItems)
        {
            OnStageStart?.Invoke((int)stage, countItems);
        }

        private void UpdateProgress(string text, int stepValue)
		{
		    OnUpdateProgress?.Invoke(text, stepValue);
		}

		private void WriteVerbose(string message)
		{
			OnWriteVerbose?.Invoke(message);
		}

		#endregion Protected methods

		#region Events

		/// <summary>
		/// Called on the error.
		/// </summary>
		public event CancelEventHandler CheckError;

		public event DelegateOnUpdateProgress OnUpdateProgress;

        public event DelegateWriteVerbose OnWriteVerbose;

        /// <summary>
        /// Informs the subscribers that a stage of the work has started. </summary>
        public event DelegateOnStageStart OnStageStart;
		#endregion Events
	}
}
