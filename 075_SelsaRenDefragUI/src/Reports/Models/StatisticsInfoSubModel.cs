/*
 * Small data holders used by StatisticsInfoReportModel for its size ratio list, grid rows, pie
 * chart and summary.
 */
using SelsaRen.Defrag.Shared.Data;


namespace SelsaRen.Defrag.UI.Reports.Models
{
    /// <summary>
    /// One labelled integer value in the size ratio list.
    /// </summary>
    public class SizeRatioEntryModel
    {
        public string Argument { get; set; }
        public int Value { get; set; }
    }

    /// <summary>
    /// One name/result pair, both held as strings.
    /// </summary>
    public class GridDataModel
    {
        public string Name { get; set; }
        public string Result { get; set; }
    }

    /// <summary>
    /// Three labels paired with three integer values by position, so FirstArgument labels
    /// FirstPoint, and so on for the second and third.
    /// </summary>
    public class PieDataModel
    {
        public string FirstArgument { get; set; }
        public string SecondArgument { get; set; }
        public string ThirdArgument { get; set; }
        public int FirstPoint { get; set; }

        public int SecondPoint { get; set; }

        public int ThirdPoint { get; set; }
    }

    /// <summary>
    /// A summary for one index and its enclosing table, database and server: object counts, counts
    /// by clustered, nonclustered and other kinds, and integer sizes at each level. SpaceUsageUnit
    /// names the unit of those sizes.
    /// </summary>
    public class StatisticsInfoModel
    {
        public string IndexName { get; set; }
        public string Path { get; set; }

        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string TableName { get; set; }

        /// <summary>
        /// Uses the IndexType type from the shared data namespace, not an int.
        /// </summary>
        public IndexType Type { get; set; }

        public int IndexCount { get; set; }
        public int TableCount { get; set; }
        public int DatabaseCount { get; set; }
        public int ServerCount { get; set; }

        public int IndexClusteredCount { get; set; }
        public int IndexNonclusteredCount { get; set; }
        public int IndexOtherCount { get; set; }

        public int IndexSize { get; set; }
        public int TableIndexSize { get; set; }
        public int DatabaseIndexSize { get; set; }
        public int ServerIndexSize { get; set; }

        public int TableTotalSize { get; set; }
        public int DatabaseTotalSize { get; set; }
        public int ServerTotalSize { get; set; }
        public string SpaceUsageUnit { get; set; }
    }
}
