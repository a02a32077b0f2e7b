namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: an agent log entry shown to the user.
	/// </summary>
	public class ServiceLogEntry : IEntityBase
	{
		public int Id { get; set; }

		public string Policy { get; set; }

		public string Description { get; set; }

		public ServiceLogEntryLevel Level { get; set; }

		public string Message { get; set; }

		public bool Seen { get; set; }

		/// <summary>
		/// When the entry was written (the console shows the entries newer than the last it saw).
		/// </summary>
		public System.DateTimeOffset DateTime { get; set; } = System.DateTimeOffset.Now;
	}
}
