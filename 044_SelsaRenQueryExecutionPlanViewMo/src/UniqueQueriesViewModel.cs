/*
 * Time-keyed row holding QueriesCount for the distinct-queries chart.
 */
namespace SelsaRen.QueryExecutionPlan.ViewModel
{
   public class UniqueQueriesViewModel:QueryTimeBase
    {
        public int QueriesCount { get; set; }
    }
}
