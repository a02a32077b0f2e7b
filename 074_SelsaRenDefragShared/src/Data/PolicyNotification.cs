namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: who is told about a policy run.
	/// </summary>
	public class PolicyNotification : IEntityBase
	{
		public int Id { get; set; }

		public int PolicyId { get; set; }

		/// <summary>
		/// The run result that sends this notification.
		/// </summary>
		public PolicyRunResult Result { get; set; }

		/// <summary>
		/// Recipients, separated by ';'.
		/// </summary>
		public string To { get; set; }
	}
}
