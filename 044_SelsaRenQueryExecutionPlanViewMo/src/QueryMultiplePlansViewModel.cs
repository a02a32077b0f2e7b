/*
 * Per-query row carrying PlansCount for the plans chart.
 */
namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class QueryMultiplePlansViewModel:TopQueryBase
    {
        public int PlansCount { get; set; }
    }
}
