/*
 * A result for one query's total wait time, carrying the plans, waits, texts and lookup data
 * gathered with it.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Monitor.Core.Measurements;
using SelsaRen.Monitor.Shared;

namespace SelsaRen.Monitor.Core.Results
{
    public class QueryWaitsResult : SimpleResult
    {
        /// <summary>
        /// Every list starts empty, so callers can add to them without a null check.
        /// </summary>
        public QueryWaitsResult(MeasurementConfig config)
        {
            Config = config;
            Plans = new List<MonitorQueryPlan>();
            Queries = new List<MonitorQueryWaits>();
            SqlTexts = new List<MonitorQueryText>();
            LookupInfo = new List<MonitorQueryLookupInfo>();
        }

        public List<MonitorQueryPlan> Plans { get; set; }

        public List<MonitorQueryWaits> Queries { get; set; }

        public List<MonitorQueryText> SqlTexts { get; set; }

        public string CurrentDatabaseName { get; set; }

        public byte[] CurrentHandle { get; set; }

        public List<MonitorQueryLookupInfo> LookupInfo { get; set; }

        /// <summary>
        /// Shows the handle as 0x followed by uppercase hex with no separators, so the bytes 0A and
        /// FF give 0x0AFF.
        /// </summary>
        public override string GenerateDescription()
        {
            return String.Format("Query {0} on database {1} has total wait time {2}ms",
                                 "0x" + BitConverter.ToString(CurrentHandle).Replace("-", ""), CurrentDatabaseName,
                                 Value); 
        }
    }
}
