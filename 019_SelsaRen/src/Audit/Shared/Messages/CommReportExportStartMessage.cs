using System;
using SelsaRen.Audit.Shared.Reports;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Starts a report export. IsCanceled on the same message marks the export as canceled.
    /// </summary>
    [Serializable]
    public class CommReportExportStartMessage : CommMessageBase
    {
        /// <summary>
        /// IsCanceled stays false here; only setting the property changes it.
        /// </summary>
        public CommReportExportStartMessage(StartExportReportRequest startExportReportRequest)
        {
            // The request is stored as passed and not copied.
            StartExportReportRequest = startExportReportRequest;
        }

        /// <summary>
        /// Initializes the <see cref="CommReportExportStartMessage"/>
        /// </summary>
        public CommReportExportStartMessage()
        {
        }

        /// <summary>
        /// The original <see cref="StartExportReportRequest"/> send by the client
        /// </summary>
        public StartExportReportRequest StartExportReportRequest { get; set; }

        /// <summary>
        /// Is <see cref="StartExportReportRequest"/> canceled
        /// </summary>
        public bool IsCanceled { get; set; }       
    }
}
