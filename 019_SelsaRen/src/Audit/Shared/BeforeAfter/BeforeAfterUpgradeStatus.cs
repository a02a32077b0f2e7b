/*
 * Serializable outcome of an old trigger database upgrade: a success flag and error text.
 */
using System;

namespace SelsaRen.Audit.Shared.BeforeAfter
{
	[Serializable]
	public class BeforeAfterUpgradeStatus
	{
		public String Errors { get; set; }
		public Boolean OldTriggerDbUpgradedOk { get; set; }
	}
}
