/*
 * Describes one query-history column: its field, caption and whether it can be filtered.
 */
namespace SelsaRen.QueryExecutionPlan.DataModel
{
	public class QueryHistoryCategory
	{
		public bool CanFilter { get; set; }
		public string Caption { get; set; }
		public string FieldName { get; set; }
	}
}
