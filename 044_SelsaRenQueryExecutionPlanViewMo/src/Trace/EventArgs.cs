namespace SelsaRen.QueryExecutionPlan.DataModel.EventArgs
{
	/// <summary>
	/// Event arguments carrying one value.
	/// </summary>
	public class EventArgs<T> : System.EventArgs
	{
		public EventArgs(T arg)
		{
			Arg = arg;
		}

		public T Arg { get; }
	}
}
