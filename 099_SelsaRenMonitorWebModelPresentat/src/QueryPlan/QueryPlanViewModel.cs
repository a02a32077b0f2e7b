/*
 * Identifies a query plan to show by server, plan handle and plan Guid, with layout mode, rotation
 * and favorite property display settings, a new-plan flag and a deadlock Guid.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.QueryPlan
{
    public class QueryPlanViewModel
    {
        public QueryPlanViewModel()
        {
        }

        public Guid SelectedServer { get; set; }
        public string PlanHandle { get; set; }
        public Guid QueryPlanId { get; set; }
        public string LayoutMode { get; set; }
        public Double Rotation { get; set; }
        public string FavoriteProperty { get; set; }
        public bool IsNew { get; set; }
        public Guid DeadlockId { get; set; }
    }
}
