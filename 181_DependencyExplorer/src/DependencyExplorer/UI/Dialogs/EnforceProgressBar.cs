/*
 * Runs a list of named executors one after another while a modal progress form is shown. A static
 * entry point creates an instance, copies each executor's name into the reporting steps, and shows
 * the form with that instance as its progress source. Cancel and Exception are static and reset at
 * each entry, so they describe only the most recent run. CheckForCanceledOperation turns a set
 * Cancel flag into a UserCanceledOperation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using DependencyExplorer.Exceptions;
using DependencyExplorer.View.UI.Dialogs.ProgressForm;

namespace DependencyExplorer.UI.Dialogs
{
    internal class EnforceProgressBar : IProgressInfo
    {
        private SelsaRen.Common.UI.Forms.ProgressForm m_progressBar;
        private List<IProgressBarExecutor> m_executors = null;

        private List<string> m_reportingSteps = null;

        public IProgressUpdate ProgressUpdate { get; set; }

        /// <summary>
        /// Resetting the shared flags first keeps a previous run's cancel or error from carrying
        /// over.
        /// </summary>
        public static void RuleExecutorProgressBar(IWin32Window owner, List<IProgressBarExecutor> executors, bool cancelButtonVisable = false)
        {
            Cancel = false;
            Exception = null;
            EnforceProgressBar progress = new EnforceProgressBar();
            progress.m_progressBar = new SelsaRen.Common.UI.Forms.ProgressForm(progress, cancelButtonVisable);
            progress.m_reportingSteps = new List<string>();
            executors.ToList().ForEach(x => progress.m_reportingSteps.Add(x.Name));
            progress.m_executors = executors;
            DialogResult dr = progress.m_progressBar.ShowDialog(owner);
        }

        /// <summary>
        /// Wraps one action as a single named step, shown without a cancel button.
        /// </summary>
        public static void RuleExecutorProgressBar(IWin32Window owner, string name, Action action)
        {
            Cancel = false;
            Exception = null;
            var executors = new List<IProgressBarExecutor>()
            {
                new CustomExecuter(name, action)
            };
            EnforceProgressBar progress = new EnforceProgressBar();
            progress.m_progressBar = new SelsaRen.Common.UI.Forms.ProgressForm(progress, false);
            progress.m_reportingSteps = new List<string>();
            executors.ToList().ForEach(x => progress.m_reportingSteps.Add(x.Name));
            progress.m_executors = executors;
            progress.m_progressBar.ShowDialog(owner);
        }

        /// <summary>
        /// Each executor gets a fresh 100-unit step starting at zero. The first exception stops the
        /// remaining executors and is stored and logged. The method returns true even when an
        /// executor fails.
        /// </summary>
        public bool StartWork()
        {
            try
            {
                foreach (var executor in m_executors.ToList())
                {
                    ProgressUpdate.StartStep(100);
                    ProgressUpdate.SetProgress(0);
                    executor.Execute(this);
                }
            }
            catch (Exception ex)
            {
                Exception = ex;
                Logger.Exception(Exception);
            }
            return true;
        }

        public static Exception Exception { get; set; } = null;
        public static bool Cancel { get; private set; } = false;

        public List<string> InitializeSteps()
        {
            return m_reportingSteps;
        }

        /// <summary>
        /// Only sets the flag; running work stops at its next CheckForCanceledOperation call.
        /// </summary>
        public void CancelWork()
        {
            Cancel = true;
        }

        /// <summary>
        /// If this throws inside an executor during StartWork, that catch stores it in Exception
        /// like any other failure.
        /// </summary>
        public static void CheckForCanceledOperation()
        {
            if (Cancel)
            {
                throw new UserCanceledOperation();
            }
        }
    }
}
