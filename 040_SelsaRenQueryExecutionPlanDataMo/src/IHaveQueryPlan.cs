namespace SelsaRen.QueryExecutionPlan.DataModel
{
	/// <summary>
	/// A row that carries the XML of a query plan.
	/// </summary>
	public interface IHaveQueryPlan
	{
		string QueryPlan { get; set; }
	}
}
