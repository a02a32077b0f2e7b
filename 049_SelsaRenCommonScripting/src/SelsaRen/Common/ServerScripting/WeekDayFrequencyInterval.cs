using System;

namespace SelsaRen.Common.ServerScripting
{
	/// <summary>
	/// Days of the week as the bit mask of msdb (sysoperators.pager_days).
	/// </summary>
	[Flags]
	public enum WeekDayFrequencyInterval : byte
	{
		Sunday = 1,
		Monday = 2,
		Tuesday = 4,
		Wednesday = 8,
		Thursday = 16,
		Friday = 32,
		Saturday = 64
	}
}
