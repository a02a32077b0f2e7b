using DevExpress.XtraReports.UI;

namespace SelsaRen.Discover.UI.Reports.Objects
{
    /// <summary>
    /// The usage statistics report of a server (bound to one ServerUsageReportModel).
    /// </summary>
    public class ServerUsageReport : XtraReport
    {
        public ServerUsageReport()
        {
            DisplayName = "Server usage statistics";
        }
    }

    /// <summary>
    /// The ten largest databases report of a server (bound to one Top10ReportModel).
    /// </summary>
    public class Top10DatabasesReport : XtraReport
    {
        public Top10DatabasesReport()
        {
            DisplayName = "Top 10 databases by size";
        }
    }
}
