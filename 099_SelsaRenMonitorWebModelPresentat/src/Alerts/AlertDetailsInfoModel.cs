/*
 * Holds the detailed payload of one alert: source and description text, long counters for waits,
 * reads, writes, I/O, elapsed and CPU time and rows, query id, text and plan, session details and
 * a process id. TimeRaised is a DateTimeOffset, so it keeps its offset.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    public class AlertDetailsInfoModel
    {
        public string Description { get; set; }

        public string SourceName { get; set; }

        public DateTimeOffset TimeRaised { get; set; }

        public string Value { get; set; }

        public long TotalWaitTime { get; set; }

        public long PhysicalReads { get; set; }

        public long LogicalWrites { get; set; }

        public long LogicalReads { get; set; }

        public long Io { get; set; }

        public long ElapsedTime { get; set; }

        public long CpuTime { get; set; }

        public long RowCount { get; set; }

        public string QueryId { get; set; }

        public string QueryText { get; set; }

        public string QueryPlan { get; set; }

        public string LoginName { get; set; }

        public string DatabaseName { get; set; }

        public string HostName { get; set; }

        public string ApplicationName { get; set; }

        public int Pid { get; set; }

        public string Handle { get; set; }

        /// <summary>
        /// Starts empty; SingleWait.ExtractSingleQueries returns a list of this same type.
        /// </summary>
        public List<SingleWait> SingleWaits { get; set; } = new List<SingleWait>();

        /// <summary>
        /// Starts empty; WaitResource.ExtractWaitResources returns a list of this same type.
        /// </summary>
        public List<WaitResource> WaitResources { get; set; } = new List<WaitResource>();
    }
}
