using System;

namespace SelsaRen.Audit.Shared.Reports
{
    /// <summary>
    /// Request for exporting reports to a specific file format
    /// </summary>
    [Serializable]
    public class StartExportReportRequest
    {
        /// <summary>
        /// Generated GUID by the database for tracking purposes
        /// </summary>
        public Guid ExportedReportId { get; set; }
        /// <summary>
        /// File content in bytes
        /// </summary>
        public byte[] FileBytes { get; set; }
        /// <summary>
        /// File format for exported report
        /// </summary>
        public string FileFormat { get; set; }
        /// <summary>
        /// Full filename
        /// </summary>
        public string FullFilename { get; set; }
        /// <summary>
        /// Report definition XML
        /// </summary>
        public string ReportDefinitionXml { get; set; }
        /// <summary>
        /// Date and time of request.
        /// </summary>
        public DateTime RequestedDate { get; set; }
        /// <summary>
        /// User name that requested export
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// Default constructor
        /// </summary>
        public StartExportReportRequest() { }
    }
}
