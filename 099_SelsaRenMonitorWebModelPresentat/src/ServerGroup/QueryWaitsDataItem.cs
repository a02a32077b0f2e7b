/*
 * One query's wait figures: name, SQL text, total and average wait time, execution count, handle
 * and Id.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup
{
    public class QueryWaitsDataItem
    {
        public string QueryName { get; set; }
        public string SQLText { get; set; }
        public double TotalWaitTime { get; set; }
        public double AverageWaitTime { get; set; }
        public int ExecCount { get; set; }
        public string SqlHandle { get; set; }
        public Guid QueryId { get; set; }
    }
}
