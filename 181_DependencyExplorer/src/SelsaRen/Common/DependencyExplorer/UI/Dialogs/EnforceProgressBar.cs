/*
 * Runs a list of named executors one after another behind a modal progress form, with one step per
 * executor. The static RuleExecutorProgressBar overloads reset the shared Cancel and Exception
 * state, build an instance, hand it to a ProgressForm as its IProgressInfo and show the form
 * modally. Because Cancel is static, executors poll CheckForCanceledOperation, which throws to
 * abort the run. StartWork catches any exception, stores it in Exception and logs it, so callers
 * read Exception after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.DependencyExplorer.Exceptions;
using SelsaRen.Common.DependencyExplorer.View.UI.Dialogs.ProgressForm;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.DependencyExplorer.UI.Dialogs
{
    internal class EnforceProgressBar : IProgressInfo
    {
        private List<IProgressBarExecutor> m_executors;
        private ProgressForm m_progressBar;
        private List<string> m_reportingSteps;
        /// <summary>
        /// Static so executors can check it without a reference to this instance; every concurrent
        /// run shares the same value.
        /// </summary>
        public static bool Cancel { get; private set; }
        public static Exception Exception { get; set; }

        public void CancelWork()
        {
            Cancel = true;
        }

        /// <summary>
        /// Get the progress steps
        /// </summary>
        public List<string> InitializeSteps()
        {
            return m_reportingSteps;
        }

        public IProgressUpdate ProgressUpdate { get; set; }

        /// <summary>
        /// Start the work to run
        /// </summary>
        public bool StartWork()
        {
            try
            {
                // Iterates over a copy of the list. Each executor gets a fresh 100-unit step
                // starting at 0 and receives this instance as its progress info.
                foreach (IProgressBarExecutor progressBarExecutor in m_executors.ToList())
                {
                    ProgressUpdate.StartStep(100);
                    ProgressUpdate.SetProgress(0);
                    progressBarExecutor.Execute(this);
                }
            }
            catch (Exception exception)
            {
                // The first exception, including a cancellation, ends the loop, so later executors
                // do not run; it is kept rather than rethrown.
                Exception = exception;
                Logger.Exception(Exception);
            }
            // Returns true even after a failure, so success must be judged from Exception.
            return true;
        }

        /// <summary>
        /// Check whether the user wants to cancel the operation
        /// If so, throw new exception
        /// </summary>
        public static void CheckForCanceledOperation()
        {
            if (Cancel) throw new UserCanceledOperation();
        }

        /// <summary>
        /// Show the progress bar
        /// </summary>
        /// <param name="executors">The list of executer</param>
        /// <param name="cancelButtonVisable">Show a cancel button</param>
        public static void RuleExecutorProgressBar(IWin32Window owner, List<IProgressBarExecutor> executors, bool cancelButtonVisable = false)
        {
            // The static values persist from the previous run, so they are cleared before the new
            // one starts.
            Cancel = false;
            Exception = null;
            EnforceProgressBar progressBarForm = new EnforceProgressBar();
            progressBarForm.m_progressBar = new ProgressForm(progressBarForm, cancelButtonVisable);
            progressBarForm.m_reportingSteps = new List<string>();
            // One step name per executor, in the same order StartWork runs them.
            executors.ToList().ForEach(x => progressBarForm.m_reportingSteps.Add(x.Name));
            progressBarForm.m_executors = executors;
            var result = progressBarForm.m_progressBar.ShowDialog(owner);
        }

        public static void RuleExecutorProgressBar(IWin32Window owner, string name, Action action)
        {
            Cancel = false;
            Exception = null;

            // Wraps the single action as a one-step run with no cancel button.
            var executors = new List<IProgressBarExecutor>
            {
                new CustomExecuter(name, action)
            };

            EnforceProgressBar progressBarForm = new EnforceProgressBar();
            progressBarForm.m_progressBar = new ProgressForm(progressBarForm, false);
            progressBarForm.m_reportingSteps = new List<string>();
            executors.ToList().ForEach(x => progressBarForm.m_reportingSteps.Add(x.Name));
            progressBarForm.m_executors = executors;
            progressBarForm.m_progressBar.ShowDialog(owner);
        }
    }
}
