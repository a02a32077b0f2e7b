/*
 * Describes one row of the query waits grid: the query text and handle, its database, wait and
 * execution figures, session fields such as login, host, application and SPID, and blocking and
 * deadlock markers. Rows can nest through Items, each child being another QueryWaitGridData, and
 * BlockerId and HeadBlockerId hold Guids of other rows. GridDataDetails carries the row's I/O
 * counters and wait breakdown.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.QueryWaits
{
    public class QueryWaitGridData
    {
        public QueryWaitGridData()
        {
        }

        /// <summary>
        /// Each new row gets a fresh random Guid unless the setter overwrites it, so rows built
        /// without an Id still differ.
        /// </summary>
        public Guid Id { set; get; } = Guid.NewGuid();
        public string LocalId { set; get; }
        public string DataBaseName { set; get; }
        public long TotalWaits { set; get; }
        public DateTime LastExecutionTime { set; get; }
        public long ExecutionCount { set; get; }
        public long AverageExecTime { set; get; }
        public string SqlQueryText { set; get; }
        public QueryWaitGridDataDetails GridDataDetails { set; get; }
        public string SqlHandle { set; get; }
        public string FromSql { set; get; }
        public long ElapsedTime { get; set; }
        public string ContaingWaits { get; set; }
        public string ExecPlan { set; get; }
        public string LoginName { get; set; }
        public string HostName { get; set; }
        public string ApplicationName { get; set; }
        public string SPID { get; set; }
        public string WaitSPIDS { get; set; }
        public bool HasWaitResources { set; get; }
        public bool HasExecPlan { set; get; }
        public bool HeadBlocker { get; set; }
        public bool Deadlock { get; set; }
        public Guid BlockerId { get; set; }
        public Guid? HeadBlockerId { get; set; }
        /// <summary>
        /// Not initialized, so it stays null until set; code walking nested rows must allow for
        /// that.
        /// </summary>
        public List<QueryWaitGridData> Items { set; get; }
    }
}
