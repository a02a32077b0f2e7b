using System;

namespace SelsaRen.Audit.Shared.Reports
{
    /// <summary>
    /// Request data for updating paged report
    /// </summary>
    [Serializable]
    public class PagedReportDataRequest
    {
        /// <summary>
        /// Current page number
        /// </summary>
        public int CurrentPage { get; set; }
        /// <summary>
        /// Report definition XML
        /// </summary>
        public string ReportDefinitionXml { get; set; }
        /// <summary>
        /// Rows per page
        /// </summary>
        public int RowsPerPage { get; set; }
        /// <summary>
        /// Filter by user
        /// </summary>
        public string Username { get; set; }
    }
}
