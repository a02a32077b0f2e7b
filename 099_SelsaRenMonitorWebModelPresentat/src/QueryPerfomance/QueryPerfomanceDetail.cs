/*
 * Carries one row of query performance figures for a database: the execution count, average time,
 * CPU, reads and writes, the last run time, the plain query text with its two handles, and the
 * total duration.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.QueryPerfomance
{
    public class QueryPerfomanceDetail
    {
        public Guid Id { get; set; }
        public bool IsLink { get; set; }
        public string LocalId { get; set; }
        public string DataBaseName { get; set; }
        public long ExecutionCount { get; set; }
        public double AvgExecutionTime { get; set; }
        public double AvgCpuTime { get; set; }
        /// <summary>
        /// Nullable, so a missing reading stays null instead of showing as zero; TotalExecutionTime
        /// below works the same way.
        /// </summary>
        public double? AvgIOperSec { get; set; }
        public long AvgPhysicalReads { get; set; }
        public long AvgLogicalReads { get; set; }
        public long AvgLogicalWrites { get; set; }
        public DateTimeOffset LastExecutionTime { get; set; }
        public double? TotalExecutionTime { get; set; }
        public string SQLTextPlain { get; set; }

        public string SqlHandle { get; set; }
        public string PlanHandle { get; set; }

        public long TotalDuration { get; set; }
    }
}
