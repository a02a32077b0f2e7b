namespace SelsaRen.Discover.UI.Reports.Controllers
{
    using System;
    using Enums;
    using Extensions;
    using global::System.Windows.Forms;
    using DevExpress.XtraReports.UI;
    using Models;
    using Objects;

    /// <summary>
    /// Exports the statistics page shown (ExportType) in the chosen format, asking where to save under OwnerWin32Window.
    /// </summary>
    public static class ReportController
    {
        public static ExportType ExportType { get; set; }

        public static ExportFormat ExportFormat { get; set; }

        public static IWin32Window OwnerWin32Window { get; set; }

        /// <summary>
        /// The report of the page shown, bound to its model; null when that page has no data yet.
        /// </summary>
        public static XtraReport CreateReport(ServerUsageReportModel serverUsage, Top10ReportModel top10Databases)
        {
            switch (ExportType)
            {
                case ExportType.ServerUsage:
                    return serverUsage == null ? null : new ServerUsageReport { DataSource = new[] { serverUsage } };
                case ExportType.Top10DatabasesBySize:
                    return top10Databases == null ? null : new Top10DatabasesReport { DataSource = new[] { top10Databases } };
                default:
                    throw new ArgumentOutOfRangeException(nameof(ExportType), ExportType, null);
            }
        }

        public static void Export(ServerUsageReportModel serverUsage, Top10ReportModel top10Databases)
        {
            XtraReport report = CreateReport(serverUsage, top10Databases);
            if (report == null)
                return;
            using (report)
                report.Export(ExportFormat, OwnerWin32Window);
        }
    }
}
