/*
 * Runs the exporter's ExportPdfDocx as a progress-bar job. It passes the target file, graph
 * control, image location and the bar's reporter, then forces the bar to 100.
 */
using SelsaRen.Common.DependencyExplorer.Export;
using SelsaRen.Common.DependencyExplorer.UI.Dialogs;
using yWorks.Controls;

namespace SelsaRen.Common.DependencyExplorer.View.UI.Dialogs.ProgressForm
{
    /// <summary>
    /// Executes PdfDocExport
    /// </summary>
    class PdfDocExportExecutor : IProgressBarExecutor
    {
        GraphControl m_control;
        DependencyListExport m_controller;
        string m_fileName;
        string m_graphImageLocation;
        const string post_name = "...";
        string m_operationsName = "Exporting as ";

        public PdfDocExportExecutor(string exportFormat, DependencyListExport controller, string fileName,
            GraphControl control, string graphImageLocation)
        {
            this.m_controller = controller;
            this.m_fileName = fileName;
            this.m_control = control;
            m_graphImageLocation = graphImageLocation;
            // The caption is built once here: for exportFormat "PDF" it becomes "Exporting as
            // PDF...". Each instance appends to its own copy of the prefix.
            m_operationsName += exportFormat + post_name;
        }

        /// <summary>
        /// Implemented explicitly, so Execute and Name are reachable only through
        /// IProgressBarExecutor.
        /// </summary>
        void IProgressBarExecutor.Execute(EnforceProgressBar progressBar)
        {
            m_controller.ExportPdfDocx(m_fileName, m_control, m_graphImageLocation, progressBar.ProgressUpdate);
            progressBar.ProgressUpdate.SetProgress(100);
        }

        string IProgressBarExecutor.Name => m_operationsName;
    }
}
