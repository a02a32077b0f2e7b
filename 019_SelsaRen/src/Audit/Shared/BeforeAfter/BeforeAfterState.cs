/*
 * Serializable record of an info text plus the installed flag and first and last dates of an old
 * trigger database.
 */
using System;

namespace SelsaRen.Audit.Shared.BeforeAfter
{
	[Serializable]
	public class BeforeAfterState
	{
		public String Info { get; set; }
		public DateTimeOffset OldTriggerDbFirstDate { get; set; }
		public Boolean OldTriggerDbInstalled { get; set; }
		public DateTimeOffset OldTriggerDbLastDate { get; set; }
	}
}
