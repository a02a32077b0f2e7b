/*
 * Adds CPU and memory usage series to the container report. MemoryUsageUnit defaults to the
 * Kilobytes resource string after the base constructor sets SpaceUsageUnit the same way.
 */
using SelsaRen.Defrag.UI.Properties;

namespace SelsaRen.Defrag.UI.Reports.Models
{
    public class ServerReportModel : IndexContainerReportModel
    {
        public ServerReportModel()
        {
            MemoryUsageUnit = Resources.Kilobytes;
        }

        public StatisticsEntryModel[] CpuStatistics { get; set; }
        public StatisticsEntryModel[] MemoryUsageStatistics { get; set; }
        public string MemoryUsageUnit { get; set; }
    }
}
