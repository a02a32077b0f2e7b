using System;
using System.Threading;
using DependencyExplorer.Controller;
using DependencyExplorer.Model;
using DependencyExplorer.UI.Dialogs;

namespace DependencyExplorer.View.UI.Dialogs.ProgressForm
{
    /// <summary>
    /// Progress bar UI executor 
    /// used for applying a layout
    /// </summary>
    internal class ApplyLayoutExecutor :
        IProgressBarExecutor
    {
        #region Constructor

        /// <summary>
        /// Default constructor of the class <see cref="ApplyLayoutExecutor"/>
        /// </summary>
        /// <param name="controller">Controller of main DependencyExplorerControl</param>
        public ApplyLayoutExecutor(ControllerDependencyExplorerControl controller)
        {
            m_controller = controller;
        }
        #endregion

        #region IProgressBarExecutor Members

        /// <summary>
        /// Gets the operation name shown in the progress bar window
        /// </summary>
        public string Name
        {
            get { return "Applying layout..."; }
        }

        /// <summary>
        /// Executes the specified progress bar.
        /// </summary>
        /// <param name="progressBar">The progress bar.</param>
        public void Execute(EnforceProgressBar progressBar)
        {
            // The layout finishes asynchronously and signals through the callback; this event lets
            // the worker thread block until then.
            var stopWaitHandle = new AutoResetEvent(false);
            m_controller.ApplyLayout(DeContext.Instance.LayoutName, () => stopWaitHandle.Set());

            // Waits with no timeout, so the callback must always be invoked or this thread never
            // returns.
            stopWaitHandle.WaitOne();
            // Undo is re-enabled only after the layout has completed, then a cancel request is
            // checked last.
            m_controller.EnableUndo();

            EnforceProgressBar.CheckForCanceledOperation();
        }
        #endregion

        #region Private members

        private ControllerDependencyExplorerControl m_controller;
        #endregion
    }
}
