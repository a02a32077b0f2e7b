using DependencyExplorer.Controller.Forms;
using DependencyExplorer.UI.Dialogs;

namespace DependencyExplorer.View.UI.Dialogs.ProgressForm
{
    /// <summary>
    /// IProgressBarExecutor implementation for the generation of print preview pages
    /// </summary>
    internal class PrintPreviewExecutor : IProgressBarExecutor
    {
        #region Ctors

        /// <summary>
        /// Constuctor
        /// </summary>
        /// <param name="controller">the controller used to generate print preview pages</param>
        public PrintPreviewExecutor(PrintFormController controller)
        {
            m_controller = controller;
        }
        #endregion

        #region IProgressBarExecutor Members

        string IProgressBarExecutor.Name => OPERATIONS_NAME;

        void IProgressBarExecutor.Execute(EnforceProgressBar progressBar)
        {
            // Page generation reports no progress, so the bar goes straight to 100 once it
            // returns.
            m_controller.GeneratePagesImages();

            progressBar.ProgressUpdate.SetProgress(100);
        }
        #endregion

        #region Private members

        private readonly PrintFormController m_controller;
        private const string OPERATIONS_NAME = "Generating print preview...";
        #endregion
    }
}
