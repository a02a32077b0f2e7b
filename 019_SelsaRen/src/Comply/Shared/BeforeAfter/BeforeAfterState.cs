using System;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Shared.BeforeAfter
{
	/// <summary>
	/// The serialized property names must not change, so that earlier versions can still exchange
	/// this type.
	/// </summary>
	[Serializable]
	public class BeforeAfterUpgradeStatus
	{
		///<summary>
		/// We are using OldTriggerDbUpgradedOk string name to support previous versions
		///</summary>
		public bool OldTriggerDbUpgradedOk { get; set; }
		public string Errors { get; set;}
	}

    [Serializable]
	public class BeforeAfterState
	{
		///<summary>
		/// We are using OldTriggerDbInstalled string name to support previous versions
		///</summary>
		public bool OldTriggerDbInstalled { get; set; }
		
		///<summary>
		/// We are using OldTriggerDbFirstDate string name to support previous versions
		///</summary>

		public DateTimeOffset OldTriggerDbFirstDate { get; set; }
		///<summary>
		/// We are using OldTriggerDbLastDate string name to support previous versions
		///</summary>
		public DateTimeOffset OldTriggerDbLastDate { get; set; }

		public string Info { get; set; }
	}
}
