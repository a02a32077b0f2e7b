/*
 * Per-query row holding AvgRows and MaxRows for the rows chart.
 */
namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class QueryExecutionRowsViewModel:TopQueryBase
    {
        public int AvgRows { get; set; }
        public int MaxRows { get; set; }
    }
}
