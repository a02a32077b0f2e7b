/*
 * Per-query row with int average and maximum wait times.
 */
namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class WaitTypesIntervalViewModel:TopQueryBase
    {
        public int AvgWaitTime { get; set; }
        public int MaxWaitTime { get; set; }
    }
}
