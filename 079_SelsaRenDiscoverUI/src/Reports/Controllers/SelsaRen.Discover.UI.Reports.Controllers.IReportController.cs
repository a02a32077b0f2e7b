namespace SelsaRen.Discover.UI.Reports.Controllers
{
    using Enums;
    using global::System.Windows.Forms;
    using Objects;
    
    /// <summary>
    /// Defines a report controller
    /// </summary>
    interface IReportController
    {
        /// <summary>
        /// Export the report
        /// </summary>
        /// <param name="format"> Format to be used to export report. </param>
        /// <param name="parent"> The parent form. </param>
        void ExportReport(ExportFormat format, IWin32Window parent);
    }
}
