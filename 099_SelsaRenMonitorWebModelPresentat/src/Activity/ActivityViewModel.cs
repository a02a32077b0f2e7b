/*
 * Gathers activity rows for one server and database, identified by Guids. isOnline starts true,
 * and the process and expensive-query lists start empty.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Activity
{
    public class ActivityViewModel
    {
        public Guid ServerId { get; set; }

        public Guid DatabaseId { get; set; }

        public bool isOnline { get; set; } = true;

        public List<ActiveProcessesDetail> ActiveProcessesDetails { get; set; } = new List<ActiveProcessesDetail>();

        public List<ActiveExpensiveQueriesDetails> ActiveExpensiveQueriesDetails { get; set; } = new List<ActiveExpensiveQueriesDetails>();

        /// <summary>
        /// This list has no initializer, unlike the other two, so it is null until assigned.
        /// </summary>
        public List<ResourceWaitsDetails> ResourceWaitsDetails { get; set; }
    }
}
