namespace SelsaRen.QueryExecutionPlan.DataModel.Enums
{
	/// <summary>
	/// How the arrows between plan operators are drawn.
	/// </summary>
	public enum LinkStyleEnum
	{
		Advanced,
		Plumb,
		Curved,
	}
}
