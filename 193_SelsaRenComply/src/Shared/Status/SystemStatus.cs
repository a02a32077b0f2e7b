/*
 * A serializable summary of how many instances are running, unresponsive, or stopped, plus the
 * activation and central states.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Status
{
	[Serializable]
	[Obfuscation(ApplyToMembers = true, Exclude = true)]
	public class SystemStatus
	{
		public SystemStatus() { }

		public int RunningCount { get; set; }

		public int UnresponsiveCount { get; set; }

		public int StoppedCount { get; set; }

		public int FullInstanceCount { get; set; }

		public string CentralStatus { get; set; }

		public bool IsActivated { get; set; }

		public DateTime LookupsLastChangedOn { get; set; }

		public bool IsOK()
		{
			// Stopped instances do not affect this result; only activation and a zero unresponsive
			// count decide it.
			return IsActivated && UnresponsiveCount == 0;
		}
	}
}
