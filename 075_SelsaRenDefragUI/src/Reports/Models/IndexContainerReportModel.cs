/*
 * Report data for an object that contains indexes: names, an index count, four fragmentation-group
 * time series and a space usage series. SpaceUsageUnit starts as the Kilobytes resource string,
 * and callers may overwrite it. ServerReportModel extends it with CPU and memory series.
 */
using SelsaRen.Defrag.UI.Properties;

namespace SelsaRen.Defrag.UI.Reports.Models
{
    public class IndexContainerReportModel
    {
        public IndexContainerReportModel()
        {
            SpaceUsageUnit = Resources.Kilobytes;
        }

        public string Name { get; set; }
        public string Path { get; set; }

        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string TableName { get; set; }
        public string IndexName { get; set; }

        public int IndexCount { get; set; }

        public StatisticsEntryModel[] FirstFragmentationGroupStatistics { get; set; }
        public StatisticsEntryModel[] SecondFragmentationGroupStatistics { get; set; }
        public StatisticsEntryModel[] ThirdFragmentationGroupStatistics { get; set; }
        public StatisticsEntryModel[] FourthFragmentationGroupStatistics { get; set; }
        public StatisticsEntryModel[] SpaceUsageStatistics { get; set; }
        public string SpaceUsageUnit { get; set; }
    }
}
