using System;
using System.IO;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Shared.Reports
{
    public class ExportedReportItem : NotifyPropertyChanged<ExportedReportItem>
    {
        /// Exported report ID (GUID)
        public Guid ExportedReportId { get; set; }
        /// Report name
        public string ReportName { get; set; }
        /// Document name
        public string DocumentFilename { get; set; }
        /// Requested date
        public DateTime RequestedDate { get; set; }
        /// Export status id
        public int ExportingStatusId { get; set; }

        /// <summary>
        /// Status text, based on export status id
        /// </summary>
        public string StatusText
        {
            get
            {
                // Only 0 reads as Pending. Every other id, including negative ones, reads as Done.
                if (ExportingStatusId != 0)
                {
                    return "Done";
                }
                return "Pending";
            }
        }

        /// <summary>
        /// File format
        /// </summary>
        public string FileFormat { get; set; }

        /// <summary>
        /// Document content
        /// </summary>
        public byte[] DocumentData { get; set; }

        /// <summary>
        /// Document icon resource path, used with DocumentFilename
        /// </summary>
        public string DocumentTypeIconResourcePath
        {
            get
            {
                // Path.GetExtension keeps the leading dot, e.g. ".pdf". A null DocumentFilename
                // passes null on.
                return ("Resources\\Images\\" + ExportedReportEntity.GetIconName(Path.GetExtension(DocumentFilename)));
            }
        }

        /// <summary>
        /// Extension for FileFormat
        /// </summary>
        public string Extension
        {
            // FileFormat must name an entry in ExportedReportEntity.Extensions.
            get { return ExportedReportEntity.Extensions[FileFormat].Extension; }
        }

        /// <summary>
        /// FileDialogFilter for FileFormat
        /// </summary>
        public string FileDialogFilter
        {
            get { return ExportedReportEntity.Extensions[FileFormat].FileDialogFilter; }
        }
    }
}
