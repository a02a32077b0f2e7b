namespace SelsaRen.QueryExecutionPlan.DataModel.QueryExecution
{
	/// <summary>
	/// One event of a server-side trace: its event class, text and nesting level.
	/// </summary>
	public class TraceEvent
	{
		public int Type { get; set; }

		public string Text { get; set; }

		public int NestLevel { get; set; }
	}
}
