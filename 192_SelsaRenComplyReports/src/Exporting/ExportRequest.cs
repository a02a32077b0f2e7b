/*
 * Pairs a report with the identity it is exported under. ExportProcessor checks Validate before
 * running ExportReport on a background thread.
 */
using SelsaRen.Comply.Reports.Shared.Exporting;
using Microsoft.Reporting.WebForms;

namespace SelsaRen.Comply.Reports.Exporting
{
    public class ExportRequest
    {
        public LocalReport LocalReport { get; set; }
        public ExportedReportIdentity Identity;

        public void ExportReport()
        {
            Export.ExportReport(LocalReport, Identity);
        }

        public bool Validate()
        {
            return Identity.IsValid() && LocalReport != null;
        }
    }
}
