using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace SelsaRen.Defrag.UI.Reports.Controls
{
    /// <summary>
    /// The statistics of one index (bound to IndexReportModel). It takes the kind of object it covers (containerType), which the export names its file and page after;
    /// its bands are those the export settings show or hide.
    /// </summary>
    public class IndexReport : XtraReport
    {
        public IndexReport()
        {
            Name = "IndexReport";
            DisplayName = "Index statistics";
            Parameters.Add(new Parameter { Name = "containerType", Visible = false });
            Parameters.Add(new Parameter { Name = "spaceUsageUnit", Visible = false });
            var detail = new DetailBand { Name = "Detail" };
            detail.SubBands.Add(new SubBand { Name = "BandTotalFragmentation" });
            detail.SubBands.Add(new SubBand { Name = "BandTotalSpaceUsage" });
            Bands.Add(detail);
        }
    }

    /// <summary>
    /// The statistics of the root, a database or a table: the indexes they hold (bound to IndexContainerReportModel). It takes the kind of object it covers (containerType), which the export names its file and page after;
    /// its bands are those the export settings show or hide.
    /// </summary>
    public class IndexContainerReport : XtraReport
    {
        public IndexContainerReport()
        {
            Name = "IndexContainerReport";
            DisplayName = "Index container statistics";
            Parameters.Add(new Parameter { Name = "containerType", Visible = false });
            Parameters.Add(new Parameter { Name = "spaceUsageUnit", Visible = false });
            var detail = new DetailBand { Name = "Detail" };
            detail.SubBands.Add(new SubBand { Name = "BandTotalFragmentation" });
            detail.SubBands.Add(new SubBand { Name = "BandTotalSpaceUsage" });
            Bands.Add(detail);
        }
    }

    /// <summary>
    /// The statistics of a server, with its CPU and memory (bound to ServerReportModel). It takes the kind of object it covers (containerType), which the export names its file and page after;
    /// its bands are those the export settings show or hide.
    /// </summary>
    public class ServerReport : XtraReport
    {
        public ServerReport()
        {
            Name = "ServerReport";
            DisplayName = "Server statistics";
            Parameters.Add(new Parameter { Name = "containerType", Visible = false });
            Parameters.Add(new Parameter { Name = "memoryUsageUnit", Visible = false });
            var detail = new DetailBand { Name = "Detail" };
            detail.SubBands.Add(new SubBand { Name = "BandTotalFragmentation" });
            detail.SubBands.Add(new SubBand { Name = "BandTotalSpaceUsage" });
            Bands.Add(detail);
        }
    }

    /// <summary>
    /// The statistics-info report of the selected object (bound to StatisticsInfoReportModel). It takes the kind of object it covers (containerType), which the export names its file and page after;
    /// its bands are those the export settings show or hide.
    /// </summary>
    public class StatisticsInfoReport : XtraReport
    {
        public StatisticsInfoReport()
        {
            Name = "StatisticsInfoReport";
            DisplayName = "Statistics info";
            Parameters.Add(new Parameter { Name = "containerType", Visible = false });
            Parameters.Add(new Parameter { Name = "memoryUsageUnit", Visible = false });
            var detail = new DetailBand { Name = "Detail" };
            detail.SubBands.Add(new SubBand { Name = "SubBandFragmentationComparison" });
            detail.SubBands.Add(new SubBand { Name = "SubBandSizeComparison" });
            detail.SubBands.Add(new SubBand { Name = "SubBandPageDensity" });
            detail.SubBands.Add(new SubBand { Name = "SubBandIndexFragments" });
            detail.SubBands.Add(new SubBand { Name = "SubBandSizeRatio" });
            Bands.Add(detail);
            Bands.Add(new DetailReportBand { Name = "DetailReportGrid" });
        }
    }

    /// <summary>
    /// The most fragmented clustered and nonclustered indexes (bound to TopN_ReportModel). It takes the kind of object it covers (containerType), which the export names its file and page after;
    /// its bands are those the export settings show or hide.
    /// </summary>
    public class Top_NExport : XtraReport
    {
        public Top_NExport()
        {
            Name = "Top_NExport";
            DisplayName = "Top N fragmented indexes";
            Parameters.Add(new Parameter { Name = "containerType", Visible = false });
            var detail = new DetailBand { Name = "Detail" };
            Bands.Add(detail);
            Bands.Add(new DetailReportBand { Name = "Dr_chrClustered" });
            Bands.Add(new DetailReportBand { Name = "Dr_chrNonClustered" });
            Bands.Add(new DetailReportBand { Name = "Dr_TableClustered" });
            Bands.Add(new DetailReportBand { Name = "Dr_TableNonClustered" });
        }
    }

    /// <summary>
    /// Every registered server with its databases, tables and indexes (bound to AllRegisteredObjectsModel). It takes the kind of object it covers (containerType), which the export names its file and page after;
    /// its bands are those the export settings show or hide.
    /// </summary>
    public class AllRegisteredObjectsReport : XtraReport
    {
        public AllRegisteredObjectsReport()
        {
            Name = "AllRegisteredObjectsReport";
            DisplayName = "All registered objects";
            Parameters.Add(new Parameter { Name = "containerType", Visible = false });
            var detail = new DetailBand { Name = "Detail" };
            Bands.Add(detail);
            Bands.Add(new DetailReportBand { Name = "DetailReport" });
            Bands.Add(new DetailReportBand { Name = "DetailReportHtml" });
        }
    }
}
