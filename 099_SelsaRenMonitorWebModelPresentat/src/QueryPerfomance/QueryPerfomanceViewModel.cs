/*
 * Bundles the query performance rows for one server and database with two list options,
 * LastEntriesAmount and ShowAllQueries.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.QueryPerfomance
{
    public class QueryPerfomanceViewModel
    {
        public QueryPerfomanceViewModel()
        {
        }

        public Guid ServerId { get; set; }
        public Guid DatabaseId { get; set; }
        public int LastEntriesAmount { get; set; }
        public bool ShowAllQueries { get; set; }

        /// <summary>
        /// Starts as an empty list, so readers never meet null unless a caller sets it to null.
        /// </summary>
        public List<QueryPerfomanceDetail> QueryPerfomanceDetails { get; set; } = new List<QueryPerfomanceDetail>();
    }
}
