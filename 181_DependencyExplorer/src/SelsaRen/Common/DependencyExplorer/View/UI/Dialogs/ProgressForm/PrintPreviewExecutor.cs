/*
 * Wraps print-preview page image generation as a progress-bar job with a fixed caption. The bar is
 * set to 100 once the form controller has generated the page images.
 */
using SelsaRen.Common.DependencyExplorer.Controller.Forms;
using SelsaRen.Common.DependencyExplorer.UI.Dialogs;

namespace SelsaRen.Common.DependencyExplorer.View.UI.Dialogs.ProgressForm
{
    /// <summary>
    /// Executes PrintPreview
    /// </summary>
    internal class PrintPreviewExecutor : IProgressBarExecutor
    {
        private const string OPERATIONS_NAME = "Generating print preview...";

        private readonly PrintFormController m_controller;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="controller">Form controller</param>
        public PrintPreviewExecutor(PrintFormController controller)
        {
            m_controller = controller;
        }

        void IProgressBarExecutor.Execute(EnforceProgressBar progressBar)
        {
            // GeneratePagesImages gets no progress reporter, so the bar jumps straight to full
            // only after it returns.
            m_controller.GeneratePagesImages();
            progressBar.ProgressUpdate.SetProgress(100);
        }

        string IProgressBarExecutor.Name => OPERATIONS_NAME;
    }
}
