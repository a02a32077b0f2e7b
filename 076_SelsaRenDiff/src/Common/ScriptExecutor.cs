/*
 * Runs a SQL script against a database built from an IDatabaseInfo, optionally wrapped by the pre-
 * and post-processing scripts set in the project options. Progress uses 100 units per stage.
 * OnStartWork receives the total, and OnUpdateProgress receives absolute positions made from a
 * stage offset plus the database's own progress events. CheckError subscribers can stop the run
 * after each stage. The Database is created for each run, exposed through DB only while the run
 * lasts, and always closed in a finally block.
 */
using System;
using SelsaRen.Diff.Engine;
using SelsaRen.Common.Db;
using SelsaRen.Diff.Engine.Options;
using System.ComponentModel;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Common
{
    class ScriptExecutor : ProgressHelper
    {
        /// <summary>
        /// Receives the total progress range computed for the run.
        /// </summary>
        internal delegate void DelegateOnStartWork(int total);
        /// <summary>
        /// Receives the stage text and an absolute position within the total range, not a per-stage
        /// percentage.
        /// </summary>
        internal delegate void DelegateOnUpdateProgress(string text, int progress);

        /// <summary>
        /// The stage of the script execution.
        /// </summary>
        public enum ScriptOrder
        {
            PreScript = 0,
            Script,
            PostScript,
        };

        readonly DiffProject diffProject;
        readonly string fileName;
        /// <summary>
        /// Holds the current stage's text so db_ProgressChanged can repeat it with each database
        /// progress event.
        /// </summary>
        string progressMessage = string.Empty;
        /// <summary>
        /// Updated as the run moves between stages, so CurrentStep shows which script is running.
        /// </summary>
        ScriptOrder currentStep;

        internal event DelegateOnStartWork OnStartWork;

        internal event DelegateOnUpdateProgress OnUpdateProgress;

        /// <summary>
        /// Occurs when check for an error.
        /// </summary>
        public event CancelEventHandler CheckError;
        /// <summary>
        /// Project
        /// </summary>
        private SelsaRen.Diff.Engine.CoreProject m_project;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelsaRen.Diff.Common.ScriptExecutor"/> class.
        /// </summary>
        /// <param name="project">The project.</param>
        /// <param name="fileName">Name of the file.</param>
        public ScriptExecutor(DiffProject diffProject, SelsaRen.Diff.Engine.CoreProject project, string fileName)
        {
            this.diffProject = diffProject;
            this.fileName = fileName;
            m_project = project;
        }

        /// <summary>
        /// With no file name, ExecuteFullScript runs the text passed in its script argument.
        /// </summary>
        public ScriptExecutor(DiffProject diffProject, SelsaRen.Diff.Engine.CoreProject project)
        {
            this.diffProject = diffProject;
            m_project = project;
            fileName = null;
        }

        /// <summary>
        /// Gets or sets the project.
        /// </summary>
        internal SelsaRen.Diff.Engine.CoreProject Project
        {
            get
            {
                return m_project;
            }
            set
            {
                m_project = value;
            }
        }

        /// <summary>
        /// Called when [check error].
        /// </summary>
        /// <returns></returns>
        private bool OnCheckError()
        {
            // Returns true only if a subscriber set Cancel. All subscribers share one
            // CancelEventArgs, so the final value of Cancel decides, and with no subscribers the
            // run continues.
            bool bResult = false;

            if (CheckError != null)
            {
                CancelEventArgs cea = new CancelEventArgs(false);
                CheckError(this, cea);
                bResult = cea.Cancel;
            }

            return bResult;
        }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName
        {
            get
            {
                return fileName;
            }
        }

        /// <summary>
        /// Gets the current step.
        /// </summary>
        /// <value>The current step.</value>
        public ScriptOrder CurrentStep
        {
            get
            {
                return currentStep;
            }
        }

        /// <summary>
        /// Assigned at the start of ExecuteFullScript and set back to null in its finally block, so
        /// DB is null outside a run.
        /// </summary>
        Database database;
        /// <summary>
        /// Gets the DB.
        /// </summary>
        public Database DB
        {
            get
            {
                return database;
            }
        }

        /// <summary>
        /// Executes the preprocessing script.
        /// </summary>
        /// <param name="db">The db.</param>
        private bool ExecutePreprocessingScript(Database db)
        {
            // An Internal script runs its inline text, and any other type runs its file. Nothing
            // runs unless Core.IsProVersion is set. The method returns true either way, so its
            // callers always go on to OnCheckError.
            if (Core.IsProVersion)
            {
                if (m_project.Options.PreProcessingScript.ProcessingScriptType == ProcessingType.Internal)
                {
                    db.ExecuteScript(m_project.Options.PreProcessingScript.Script, false);
                }
                else
                {
                    db.ExecuteScriptFile(m_project.Options.PreProcessingScript.ProcessingFile, false);
                }
            }
            return true;
        }

        /// <summary>
        /// Executes the post processing script.
        /// </summary>
        /// <param name="db">The db.</param>
        private bool ExecutePostprocessingScript(Database db)
        {
            // Same choice as the preprocessing method, using the PostProcessingScript settings.
            if (Core.IsProVersion)
            {
                if (m_project.Options.PostProcessingScript.ProcessingScriptType == ProcessingType.Internal)
                {
                    db.ExecuteScript(m_project.Options.PostProcessingScript.Script, false);
                }
                else
                {
                    db.ExecuteScriptFile(m_project.Options.PostProcessingScript.ProcessingFile, false);
                }
            }
            return true;
        }

        /// <summary>
        /// Executes the full apx script.
        /// </summary>
        /// <param name="CP">The CP.</param>
        public bool ExecuteFullScriptFromFile(SelsaRen.Diff.Engine.CoreProject CP)
        {
            // Runs against the project's destination database.
            return ExecuteFullScriptFromFile(CP.DestinationDatabase.DatabaseInfo);
        }

        public bool ExecuteFullScriptFromFile(IDatabaseInfo dbi)
        {
            // The script argument is null, so the script comes from the file name given to the
            // constructor.
            return ExecuteFullScript(dbi, null);
        }

        /// <summary>
        /// Gets the total progress.
        /// </summary>
        /// <returns></returns>
        private int GetTotalProgress()
        {
            // Adds 100 units for each configured stage. For example, pre and post scripts both
            // configured give 300, and neither gives 100.
            int iTotalProgress = 100;
            if (m_project.Options.PreProcessingScript.ProcessingScriptType != ProcessingType.None)
            {
                iTotalProgress = iTotalProgress + 100;
            }
            if (m_project.Options.PostProcessingScript.ProcessingScriptType != ProcessingType.None)
            {
                iTotalProgress = iTotalProgress + 100;
            }
            return iTotalProgress;
        }

        /// <summary>
        /// Stages the start.
        /// </summary>
        /// <param name="countItems">The count items.</param>
        private void StageStart(int countItems)
        {
            if (OnStartWork != null)
                OnStartWork(countItems);
        }

        /// <summary>
        /// Updates the progress.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="stepValue">The step value.</param>
        private void UpdateProgress(string text, int stepValue)
        {
            if (OnUpdateProgress != null)
                OnUpdateProgress(text, stepValue);
        }

        /// <summary>
        /// Offset of the running stage; db_ProgressChanged adds the database's percentage to it.
        /// </summary>
        int currentPercent;

        /// <summary>
        /// Executes the full apx script.
        /// </summary>
        /// <param name="dbi">The DBI.</param>
        public bool ExecuteFullScript(IDatabaseInfo dbi, string script)
        {
            SelsaRen.Diff.Engine.AppLog.Info(SelsaRen.Diff.Properties.strings.ScriptExecutionStarted);
            DateTime startTime = DateTime.Now;
            int iTotalProgress = GetTotalProgress();
            // Sets the inherited progress range from 0 to the total before connecting.
            InitProgress(SelsaRen.Diff.Properties.strings.ConnectingDotted, 0, iTotalProgress);

            database = new Database(dbi);
            try
            {
                currentPercent = 0;
                currentStep = ScriptOrder.PreScript;
                // Subscribed before any script runs so the database's progress maps onto the
                // current stage offset. The finally block removes it again.
                DB.ProgressChanged += new ProgressChangedEventHandler(db_ProgressChanged);
                DB.DatabaseInfo.Pooling = dbi.Pooling;
                DB.Connect();

                StageStart(iTotalProgress);

                if (Core.IsProVersion)
                {
                    if (m_project.Options.PreProcessingScript.ProcessingScriptType != ProcessingType.None)
                    {
                        progressMessage = SelsaRen.Diff.Properties.strings.ExecutingPreProcessingScript;
                        UpdateProgress(progressMessage, currentPercent);
                        // The pre-script runs only if diffProject.IsExists. The offset still moves
                        // to 100, so the main script reports from 100 whether or not it ran.
                        if (diffProject.IsExists)
                        {
                            if (ExecutePreprocessingScript(DB))
                            {
                                // A cancelled check returns false. The finally block still closes
                                // the connection and logs the elapsed time.
                                if (OnCheckError())
                                    return false;
                            }
                        }
                        currentPercent = 100;
                    }
                }
                progressMessage = SelsaRen.Diff.Properties.strings.ExecutingScript;
                UpdateProgress(progressMessage, currentPercent);
                currentStep = ScriptOrder.Script;
                // A non-empty file name takes precedence over the script argument.
                if (!string.IsNullOrEmpty(fileName))
                {
                    // For example, after a pre-script, 40 percent from the database is reported as
                    // 140.
                    DB.ExecuteScriptFile(fileName, false);
                }
                else
                {
                    DB.ExecuteScript(script, false);
                }

                if (OnCheckError())
                    return false;
                if (Core.IsProVersion)
                {

                    if (m_project.Options.PostProcessingScript.ProcessingScriptType != ProcessingType.None)
                    {
                        progressMessage = SelsaRen.Diff.Properties.strings.ExecutingPostProcessingScript;
                        // The post stage is placed at 200, and database progress during it is
                        // reported from there.
                        currentPercent = 200;
                        UpdateProgress(progressMessage, currentPercent);
                        currentStep = ScriptOrder.PostScript;
                        if (diffProject.IsExists)
                        {
                            if (ExecutePostprocessingScript(DB))
                            {
                                if (OnCheckError())
                                    return false;
                            }
                        }
                    }
                }

                progressMessage = SelsaRen.Diff.Properties.strings.Completed;
                // Reports the full total so listeners see completion, whatever the last stage
                // reached.
                UpdateProgress(progressMessage, iTotalProgress);
            }
            finally
            {
                // Runs on success, on early return and on exceptions alike, leaving DB null and
                // the connection closed.
                DB.ProgressChanged -= new ProgressChangedEventHandler(db_ProgressChanged); DB.CloseConnection(); database = null;
                SelsaRen.Diff.Engine.AppLog.Info(SelsaRen.Diff.Properties.strings.ScriptExecutionFinished);
                TimeSpan finishTime = DateTime.Now.Subtract(startTime);
                // Logs the elapsed time in milliseconds, formatted with the current culture.
                SelsaRen.Diff.Engine.AppLog.Info(string.Format( System.Globalization.CultureInfo.CurrentCulture, SelsaRen.Diff.Properties.strings.ScriptExecutionTime, finishTime.TotalMilliseconds));
            }
            return true;
        }

        /// <summary>
        /// Returns 1 when a CheckError subscriber cancels or a CancelledByUserException is thrown,
        /// and 2 on success. Any other exception reaches the caller.
        /// </summary>
        internal int Execute()
        {
            try
            {
                if (!ExecuteFullScriptFromFile(m_project))
                    return 1;
            }
            catch (SelsaRen.Common.Misc.CancelledByUserException)
            {
                return 1;
            }
            return 2;
        }
        /// <summary>
        /// Returns false without affecting a running script.
        /// </summary>
        internal bool Cancel()
        {
            return false;
        }



        private void db_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // For example, an offset of 200 and a database progress of 50 report position 250 with
            // the current stage's text.
            this.UpdateProgress(progressMessage, currentPercent + e.ProgressPercentage);
        }
    }
}
