/*
 * Time-keyed row whose worker times are doubles, unlike the int-valued rows.
 */
namespace SelsaRen.QueryExecutionPlan.ViewModel
{
   public class TimeConsumptionViewModel:QueryTimeBase
    {
        public double AvgWorkerTime { get; set; }
        public double MaxWorkerTime { get; set; }
    }
}
