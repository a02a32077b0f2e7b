using System;
using DependencyExplorer.UI.Dialogs;

namespace DependencyExplorer.View.UI.Dialogs.ProgressForm
{
    /// <summary>
    /// Represenets a custom progress bar executer 
    /// </summary>
    internal class CustomExecuter : 
        IProgressBarExecutor
    {
        #region Constructor

        /// <summary>
        /// Default constructor of the class <see cref="CustomExecuter"/>
        /// </summary>
        /// <param name="name">The name of the operation</param>
        /// <param name="action">The action</param>
        public CustomExecuter(
            string name,
            Action action)
        {
            // Name is read-only after construction and shown as the operation title.
            Name = name;
            m_action = action;
        }
        #endregion

        #region IProgressBarExecutor Members

        /// <summary>
        /// Gets the operation name shown in the progress bar window
        /// </summary>
        public string Name
        {
            get;
        }

        /// <summary>
        /// Executes the specified progress bar.
        /// </summary>
        /// <param name="progressBar">The progress bar.</param>
        public void Execute(EnforceProgressBar progressBar)
        {
            // A null action is allowed and simply skipped; the bar is still driven to 100
            // afterwards.
            m_action?.Invoke();

            // The action itself reports no progress, so the bar jumps straight to complete when it
            // returns.
            progressBar.ProgressUpdate.SetProgress(100);
        }
        #endregion

        #region Private members

        private readonly Action m_action;
        #endregion
    }
}
