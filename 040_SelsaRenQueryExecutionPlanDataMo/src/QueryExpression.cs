/*
 * Holds one named expression of a plan operator in plain and expanded form, plus the names that
 * use it and the names it uses.
 */
namespace SelsaRen.QueryExecutionPlan.DataModel
{
	using System.Collections.Generic;

	public class QueryExpression
	{
		public string ExpandedExpression { get; set; }
		public string Expression { get; set; }
		public string ExpressionName { get; set; }
		public string OperatorType { get; set; }
		public List<string> UsedBy { get; set; } = new List<string>();

		/// <summary>
		/// Joins the entries with no separator, so ["a","b"] gives "ab".
		/// </summary>
		public string UsedByAll => string.Join("", UsedBy);
		public List<string> UsesBy { get; set; } =new List<string>();

		public string UsesByAll => string.Join("", UsesBy);
	}
}
