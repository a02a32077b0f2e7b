using DependencyExplorer.Controller;
using DependencyExplorer.UI.Dialogs;

namespace DependencyExplorer.View.UI.Dialogs.ProgressForm
{
    /// <summary>
    /// Progress bar UI executor
    /// used for showing the progress of new project process.
    /// </summary>
    internal class NewProjectExecutor :
        IProgressBarExecutor
    {
        #region Construction & destructor

        /// <summary>
        /// Default constructor of the class <see cref="NewProjectExecutor"/>
        /// </summary>
        /// <param name="controller">Controller of main <see cref="DependencyExplorer"/></param>
        public NewProjectExecutor(ControllerDependencyExplorerControl controller)
        {
            // Holds the controller that builds the graph; this executor owns no other state.
            m_controller = controller;
        }
        #endregion


        #region IProgressBarExecutor Members

        /// <summary>
        /// Gets the operation name shown in the progress bar window.
        /// </summary>
        public string Name
        {
            get
            {
                return "Creating project";
            }
        }


        /// <summary>
        /// Execute the specified progress bar.
        /// </summary>
        /// <param name="progressBar">The progress bar.</param>
        public void Execute(EnforceProgressBar progressBar)
        {
            // All progress reporting is left to CreateGraph; nothing here sets the bar to 100 when
            // it returns.
            m_controller.CreateGraph(progressBar.ProgressUpdate);
        }
        #endregion

        #region Private members

        private ControllerDependencyExplorerControl m_controller;
        #endregion
    }
}
