using System;

namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Enum for status
	/// </summary>
	public enum DatabaseState
	{
		Online,
		Restoring,
		Recovering,
		Recovery_Pending,
		Suspect,
		Emergency,
		Offline,
		Copying,
		/// <summary>
		/// Values 0 to 7 follow declaration order; the explicit 10 leaves 8 and 9 unused.
		/// </summary>
		Offline_Secondary = 10
	}
}
