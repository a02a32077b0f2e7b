namespace SelsaRen.QueryExecutionPlan.DataModel.Enums
{
	/// <summary>
	/// Kind of server a query runs on.
	/// </summary>
	public enum ServerInstanceType
	{
		Standalone,
		SqlServer,
		Azure,
		AzureSql,
		AzureSQLDatabase,
		AzureSQLManagedInstance,
	}
}
