using System;

namespace SelsaRen.Discover.UI.Reports.Models
{
    /// <summary>
    /// One sample of a time chart (CPU usage).
    /// </summary>
    public class StatisticsEntryModel
    {
        public DateTime DateTime { get; set; }
        public double Value { get; set; }
    }

    /// <summary>
    /// One slice of a pie chart (memory or disk).
    /// </summary>
    public class StatisticsEntryPieModel
    {
        public string Caption { get; set; }
        public double Value { get; set; }
    }

    /// <summary>
    /// The usage statistics of one server: CPU samples, memory and disk pies.
    /// </summary>
    public class ServerUsageReportModel
    {
        public string ServerName { get; set; }
        public string MemoryUsageUnit { get; set; }
        public StatisticsEntryModel[] CpuStatistics { get; set; }
        public StatisticsEntryPieModel[] RamUsagePie { get; set; }
        public StatisticsEntryPieModel[] DiskUsagePie { get; set; }
    }

    /// <summary>
    /// A database of a server's ten largest, with its size.
    /// </summary>
    public class Top10StatisticEntry
    {
        public string DatabaseName { get; set; }
        public int DatabaseSize { get; set; }
    }

    /// <summary>
    /// The ten largest databases of one server.
    /// </summary>
    public class Top10ReportModel
    {
        public string ServerName { get; set; }
        public Top10StatisticEntry[] Databases { get; set; }
    }
}
