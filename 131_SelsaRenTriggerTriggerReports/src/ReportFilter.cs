using System.Collections.Generic;

namespace SelsaRen.Trigger.TriggerReports
{
    /// <summary>
    /// One filter of a report (database, schema, table, user...): the query that lists its values, from the template, and the
    /// values the user checked; the filters it depends on narrow its values
    /// </summary>
    public class ReportFilter
    {
        public ReportFilter(string name, string sqlTemplate)
        {
            Name = name;
            SqlTemplate = sqlTemplate;
            Dependencies = new List<ReportFilter>();
            FilterSource = new List<ReportFilterItem>();
        }

        public string Name { get; private set; }

        /// <summary>
        /// The template's query listing the filter's values, with /*filter:name:column*/ marks where other filters apply
        /// </summary>
        public string SqlTemplate { get; private set; }

        /// <summary>
        /// The query with the other filters joined in; built on first use
        /// </summary>
        public string Sql { get; set; }

        public List<ReportFilter> Dependencies { get; private set; }

        public List<ReportFilterItem> FilterSource { get; set; }

        /// <summary>
        /// Set when a filter it may depend on changed, so its values are fetched again
        /// </summary>
        public bool NeedUpdate { get; set; }
    }
}
