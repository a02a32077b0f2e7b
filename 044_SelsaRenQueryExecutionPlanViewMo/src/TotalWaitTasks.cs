/*
 * Named row with long total and maximum wait times for the tasks chart.
 */
namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class TotalWaitTasks
    {
        public long MaxWaitTime { get; set; }
        public string Name { get; set; }
        public long TotalWaitTime { get; set; }
    }
}
