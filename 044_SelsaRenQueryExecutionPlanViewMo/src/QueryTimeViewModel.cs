/*
 * Time-keyed row with AvgElapsedTime and MaxElapsedTime for the elapsed-time chart.
 */
namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class QueryTimeViewModel:QueryTimeBase
    {
        public int AvgElapsedTime { get; set; }
        public int MaxElapsedTime { get; set; }
    }
}
