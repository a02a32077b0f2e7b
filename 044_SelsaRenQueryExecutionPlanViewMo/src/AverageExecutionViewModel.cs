/*
 * Row for the execution-count chart: query identity from TopQueryBase plus ExecutionsCount.
 */
namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class AverageExecutionViewModel:TopQueryBase
    {
        public int ExecutionsCount { get; set; }
    }
}
