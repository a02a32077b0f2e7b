/*
 * Holds one query's Guid, display name, SQL handle and SQL text as plain properties.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class QueryTextViewModel
    {
        public QueryTextViewModel()
        {
        }

        public Guid Id { get; set; }
        public string SQLHandle { get; set; }
        public string SQLText { get; set; }
        public string QueryName { get; set; }
    }
}
