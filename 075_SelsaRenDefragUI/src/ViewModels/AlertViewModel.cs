using System;
using SelsaRen.Defrag.Shared.Data;

namespace SelsaRen.Defrag.UI.ViewModels
{
	/// <summary>
	/// One entry of the agent's log as the alerts grid shows it, dated in local time.
	/// </summary>
	public class AlertViewModel : ViewModelBase
	{
		public AlertViewModel(ServiceLogEntry entry)
		{
			if (entry == null)
				throw new ArgumentNullException(nameof(entry));
			Entry = entry;
		}

		public ServiceLogEntry Entry { get; }

		public int ID => Entry.Id;

		public ServiceLogEntryLevel LogEntryLevel => Entry.Level;

		public DateTime Date => Entry.DateTime.LocalDateTime;

		public string Policy => Entry.Policy;

		public string Description => Entry.Description;

		public string Message => Entry.Message;

		public bool Seen => Entry.Seen;
	}
}
