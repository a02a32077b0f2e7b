/*
 * Time-keyed row with int MovingAverage and TotalWaitTime values.
 */
namespace SelsaRen.QueryExecutionPlan.ViewModel
{
   public class WaitTimeIntervalViewModel:QueryTimeBase
    {
        public int MovingAverage { get; set; }
        public int TotalWaitTime { get; set; }
    }
}
