/*
 * Flag set of weekdays; EveryDay, 127, is all seven day bits combined.
 */
using System;

namespace SelsaRen.Defrag.Shared.Data
{
	[Flags]
	public enum DaysOfWeek
	{
		None = 0,
		Monday = 1,
		Tuesday = 2,
		Wednesday = 4,
		Thursday = 8,
		Friday = 16,
		Saturday = 32,
		Sunday = 64,
		EveryDay = 127
	}
}
