using DependencyExplorer.Export;
using DependencyExplorer.UI.Dialogs;
using yWorks.yFiles.UI;

namespace DependencyExplorer.View.UI.Dialogs.ProgressForm
{
    /// <summary>
    /// IProgressBarExecutor implementation for pdf/doc export operations
    /// </summary>
    internal class PdfDocExportExecutor : IProgressBarExecutor
    {
        #region Ctors

        /// <summary>
        /// Constuctor
        /// </summary>
        /// <param name="exportFormat">export format</param>
        /// <param name="controller">the controller used for the export</param>
        /// <param name="fileName">the name of the file to create</param>
        /// <param name="control">the graphes control used for the export</param>
        /// <param name="graphImageLocation">the path to the graph image file that has been previously generated</param>
        public PdfDocExportExecutor(
            string exportFormat, 
            DependencyListExport controller, 
            string fileName, 
            GraphControl control, 
            string graphImageLocation)
        {
            m_controller = controller;
            m_fileName = fileName;
            m_control = control;
            m_graphImageLocation = graphImageLocation;
            // Appends the format to the prefix, e.g. "PDF" gives "Exporting as PDF...".
            m_operationsName = m_operationsName + exportFormat + "...";
        }
        #endregion

        #region IProgressBarExecutor Members

        /// <summary>
        /// Members are implemented explicitly, so they are reachable only through the interface.
        /// </summary>
        string IProgressBarExecutor.Name => m_operationsName;

        void IProgressBarExecutor.Execute(EnforceProgressBar progressBar)
        {
            // Relies on the graph image having been written to graphImageLocation before this
            // runs.
            m_controller.ExportPdfDocx(m_fileName,
                m_control, m_graphImageLocation, progressBar.ProgressUpdate);

            // Forces the bar to 100 in case the export's own reporting stops short.
            progressBar.ProgressUpdate.SetProgress(100);
        }
        #endregion

        #region Private members

        private readonly DependencyListExport m_controller;
        private readonly string m_fileName;
        private readonly GraphControl m_control;
        private readonly string m_graphImageLocation;
        private string m_operationsName = "Exporting as ";
        #endregion
    }
}
