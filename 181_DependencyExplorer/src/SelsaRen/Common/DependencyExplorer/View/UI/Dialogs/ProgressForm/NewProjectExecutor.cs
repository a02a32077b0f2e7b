/*
 * Turns project creation into a progress-bar job: Execute gives the bar's progress reporter to the
 * controller's CreateGraph and reports nothing on its own.
 */
using SelsaRen.Common.DependencyExplorer.Controller;
using SelsaRen.Common.DependencyExplorer.UI.Dialogs;

namespace SelsaRen.Common.DependencyExplorer.View.UI.Dialogs.ProgressForm
{
    /// <summary>
    /// Executor for creation new project
    /// </summary>
    class NewProjectExecutor : IProgressBarExecutor
    {
        ControllerDependencyExplorerControl m_controller;

        /// <summary>
        /// The controller is stored for the later Execute call.
        /// </summary>
        public NewProjectExecutor(ControllerDependencyExplorerControl controller)
        {
            this.m_controller = controller;
        }

        public void Execute(EnforceProgressBar progressBar)
        {
            m_controller.CreateGraph(progressBar.ProgressUpdate);
        }

        public string Name => "Creating project";
    }
}
