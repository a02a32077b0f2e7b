namespace SelsaRen.QueryExecutionPlan.DataModel.QueryExecution
{
	using System.Collections.Generic;

	/// <summary>
	/// The statements of one execution, in the order they ran.
	/// </summary>
	public class StatementList : List<Statement>
	{
	}
}
