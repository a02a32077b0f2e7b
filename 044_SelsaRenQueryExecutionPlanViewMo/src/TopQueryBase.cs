/*
 * Base for per-query rows, identifying each by QueryId and its QueryText.
 */
namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class TopQueryBase
    {
        public int QueryId { get; set; }
        public string QueryText { get; set; }
    }
}
