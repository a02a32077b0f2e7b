/*
 * Holds the I/O, time and row counters for one query, together with its wait resources and a
 * breakdown of wait types as pie chart slices.
 */
using System.Collections.Generic;
using SelsaRen.Monitor.Web.Model.PresentationModel.Alerts;
using SelsaRen.Monitor.Web.Model.PresentationModel.Charts;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.QueryWaits
{
    public class QueryWaitGridDataDetails
    {
        public QueryWaitGridDataDetails()
        {
        }

        public long PhysicalReads { set; get; }
        public long LogicalWrites { set; get; }
        public long LogicalReads { set; get; }
        public long Io { set; get; }
        public long ElapsedTime { set; get; }
        public long CpuTime { set; get; }
        public long RowCount { set; get; }

        /// <summary>
        /// Both lists start empty, so callers can add to them without a null check.
        /// </summary>
        public List<WaitResource> WaitResources { set; get; } = new List<WaitResource>();
        public List<PieChartData> WaitTypes { set; get; } = new List<PieChartData>();
    }
}
