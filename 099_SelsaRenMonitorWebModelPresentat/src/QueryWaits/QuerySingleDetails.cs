/*
 * Holds the details of one query for its single-query view, with a list of named wait statistics
 * whose average, total and selected values are preformatted strings.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.QueryWaits
{
    public class QuerySingleDetails
    {
        public QuerySingleDetails()
        {
        }

        public string Id { set; get; }
        public string LocalId { set; get; }
        public string SqlHandle { set; get; }
        public string ExecutionPlanId { set; get; }
        public string DatabaseName { set; get; }
        public string AccessedObjects { set; get; }
        public string QueryTextId { set; get; }
        public bool HasExecPlan { set; get; }
        /// <summary>
        /// Starts empty so callers can append statistics directly.
        /// </summary>
        public List<QueryWaitsStatistics> Statistics { get; set; } = new List<QueryWaitsStatistics>();
    }

    public class QueryWaitsStatistics
    {
        public QueryWaitsStatistics()
        {
        }

        public string Name { get; set; }
        public string Average { get; set; }
        public string Total { get; set; }
        /// <summary>
        /// Defaults to an empty string rather than null, unlike Name, Average and Total, which stay
        /// null until set.
        /// </summary>
        public string Selected { get; set; } = string.Empty;
    }
}
