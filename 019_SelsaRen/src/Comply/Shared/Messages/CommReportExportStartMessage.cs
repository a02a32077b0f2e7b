/*
 * Serializable message wrapping a StartExportReportRequest and an IsCanceled flag. The constructor
 * sets only the request, so IsCanceled starts false; without the constructor the request stays
 * null.
 */
using System;
using System.Reflection;
using SelsaRen.Comply.Shared.Reports;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommReportExportStartMessage : CommMessageBase
    {
        public CommReportExportStartMessage(StartExportReportRequest startExportReportRequest)
        {
            StartExportReportRequest = startExportReportRequest;
        }

        public CommReportExportStartMessage()
        {
        }

        public StartExportReportRequest StartExportReportRequest { get; set; }

        public bool IsCanceled { get; set; }
    }
}
