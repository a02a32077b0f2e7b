namespace SelsaRen.QueryExecutionPlan.DataModel
{
	using GalaSoft.MvvmLight;

	/// <summary>
	/// Wait stats class to store the wait type,times
	/// </summary>
	public class WaitStats : BindingAndDisposable
	{
		/// <summary>
		/// Gets or sets the signal time.
		/// </summary>
		/// <value>
		/// The signal time.
		/// </value>
		public long SignalTime { get; set; }

		/// <summary>
		/// Gets or sets the wait time.
		/// </summary>
		/// <value>
		/// The wait time.
		/// </value>
		public long WaitTime { get; set; }

		/// <summary>
		/// Gets or sets the type of the wait.
		/// </summary>
		/// <value>
		/// The type of the wait.
		/// </value>
		public string WaitType { get; set; }
	}
}
