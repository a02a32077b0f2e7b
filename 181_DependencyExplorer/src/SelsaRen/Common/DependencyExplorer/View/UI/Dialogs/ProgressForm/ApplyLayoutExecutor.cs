/*
 * Runs a layout pass as a progress-bar job: the controller applies the layout named in the shared
 * context, undo is enabled, and CheckForCanceledOperation is called last.
 */
using SelsaRen.Common.DependencyExplorer.Controller;
using SelsaRen.Common.DependencyExplorer.UI.Dialogs;

namespace SelsaRen.Common.DependencyExplorer.View.UI.Dialogs.ProgressForm
{
    /// <summary>
    /// Executor for applying layout
    /// </summary>
    class ApplyLayoutExecutor : IProgressBarExecutor
    {
        ControllerDependencyExplorerControl m_controller;

        public ApplyLayoutExecutor(ControllerDependencyExplorerControl controller)
        {
            this.m_controller = controller;
        }

        public void Execute(EnforceProgressBar progressBar)
        {
            // The layout name is read from the context instance when Execute runs, not when the
            // executor is built.
            m_controller.ApplyLayout(Model.DeContext.Instance.LayoutName);
            m_controller.EnableUndo();
            EnforceProgressBar.CheckForCanceledOperation();
        }

        public string Name => "Applying layout...";
    }
}
