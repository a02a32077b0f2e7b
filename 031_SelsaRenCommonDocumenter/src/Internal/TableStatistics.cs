using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal
{
    /// <summary>
    /// Holds extended table statistics
    /// </summary>
    internal class TableStatistics
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="table">SqlTable object</param>
        public TableStatistics(SqlTable table)
        {
            // The statistics values default to zero until they are set one by one after
            // construction.
            Table = table;
        }

        /// <summary>
        /// The actual number of records
        /// </summary>
        public long ActualCount { get; set; }

        /// <summary>
        /// Average Free_Bytes value
        /// </summary>
        public double AverageFreeBytes { get; set; }

        /// <summary>
        /// Average page density value.
        /// </summary>
        public double AveragePageDensity { get; set; }

        /// <summary>
        /// Average Record_Size value
        /// </summary>
        public double AverageRecordSize { get; set; }

        /// <summary>
        /// The best possible count of records
        /// </summary>
        public long BestCount { get; set; }

        /// <summary>
        /// Extent_Fragmentation value
        /// </summary>
        public double ExtentFragmentation { get; set; }

        /// <summary>
        /// Extents count
        /// </summary>
        public long ExtentsCount { get; set; }

        /// <summary>
        /// Forwarded_Records value
        /// </summary>
        public long ForwardedRecordsCount { get; set; }

        /// <summary>
        /// Logical_Frag value
        /// </summary>
        public double LogicalFragmentation { get; set; }

        /// <summary>
        /// Maximum_Record_Size value
        /// </summary>
        public int MaximumRecordSize { get; set; }

        /// <summary>
        /// Minimum_Record_Size value
        /// </summary>
        public int MinimumRecordSize { get; set; }

        /// <summary>
        /// Pages count
        /// </summary>
        public long PagesCount { get; set; }

        /// <summary>
        /// Rows count
        /// </summary>
        public long RowsCount { get; set; }

        /// <summary>
        /// Scan_Density value
        /// </summary>
        public double ScanDensity { get; set; }

        /// <summary>
        /// Switches_Count value
        /// </summary>
        public long Switches { get; set; }

        /// <summary>
        /// The table
        /// </summary>
        public SqlTable Table { get; }
    }
}
