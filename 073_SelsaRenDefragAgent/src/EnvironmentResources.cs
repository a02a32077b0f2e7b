/*
 * Value type that holds a server's resource snapshot as returned by EnvironmentResourcesProvider:
 * processor, memory and disk usage, job and transaction counts, and prediction parameters.
 */
namespace SelsaRen.Defrag.Agent
{
    public struct EnvironmentResources
    {
        public int ProcessorLoad { get; set; }

        public int MemoryUsage { get; set; }

        public int MemoryTotal { get; set; }

        public int HardDiskUsage { get; set; }

        #region Predict parameters resource

        /// <summary>
        /// The prediction parameters are plain ints, and no range or unit is enforced here.
        /// </summary>
        public int PageDensity { get; set; }

        public int MinPages { get; set; }

        public int MaxPages { get; set; }

        public int PercentOfIndexes { get; set; }

        #endregion

        /// <summary>
        ///  Number of active jobs.
        /// </summary>
        public int ActiveJobCount { get; set; }

        /// <summary>
        /// Number of active transactions.
        /// </summary>
        public int ActiveTransactionCount { get; set; }
    }
}
