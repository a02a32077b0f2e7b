using System;
using SelsaRen.Defrag.Shared.Data;

namespace SelsaRen.Defrag.UI.ViewModels
{
	/// <summary>
	/// One unseen agent log entry as the agent-log popup lists it (Id is the list's value, ImageIndex the level's icon).
	/// </summary>
	public class ServiceLogEntryState
	{
		public int EventId { get; set; }

		public ServiceLogEntryLevel Severity { get; set; }

		public string Message { get; set; }

		public DateTimeOffset Timestamp { get; set; }

		public int Id => EventId;

		public int ImageIndex => (int)Severity;
	}
}
