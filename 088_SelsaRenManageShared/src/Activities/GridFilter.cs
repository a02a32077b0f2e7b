/*
 * Holds the choices for filtering a grid: one flag for each StatusType member except Started, one
 * flag for each ActionType member, and optional start and end dates.
 */
using System;

namespace SelsaRen.Manage.Shared.Activities
{
    public class GridFilter
    {
        /// <summary>
        /// The arguments come in this order: statuses, then actions, then the two dates. fixSql
        /// comes before the dates even though FixSql is declared last, so callers passing arguments
        /// by position must follow this order.
        /// </summary>
        public GridFilter(bool success, bool warning, bool fail, 
            bool serverDiscovery, bool healthCheck, bool comparison, bool snapshot, 
            bool documentation, bool fixSql, DateTime? dateFrom, DateTime? dateTo)
        {
            Success = success;
            Warning = warning;
            Fail = fail;
            ServerDiscovery = serverDiscovery;
            HealthCheck = healthCheck;
            Comparison = comparison;
            Snapshot = snapshot;
            Documentation = documentation;
            DateFrom = dateFrom;
            DateTo = dateTo;
            FixSql = fixSql;
        }

        public bool Success { get; set; }
        public bool Warning { get; set; }
        public bool Fail { get; set; }
        public bool ServerDiscovery { get; set; }
        public bool HealthCheck { get; set; }
        public bool Comparison { get; set; }
        public bool Snapshot { get; set; }
        public bool Documentation { get; set; }
        /// <summary>
        /// Either date bound may be null.
        /// </summary>
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public bool FixSql { get; set; }
    }
}
