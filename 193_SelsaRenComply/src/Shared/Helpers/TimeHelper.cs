/*
 * Date arithmetic in a TimeUnit: shifts a DateTimeOffset by whole units, measures such a shift as
 * a TimeSpan, and floors a time to a step.
 */
using System;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Shared.Helpers
{
	public static class TimeHelper
	{
		public static DateTimeOffset AddTime(DateTimeOffset startDate, int ammountToAdd, TimeUnit unitWeAreAdding)
		{
			switch (unitWeAreAdding)
			{
				case TimeUnit.Second:
					return startDate.AddSeconds(ammountToAdd);
				case TimeUnit.Minute:
					return startDate.AddMinutes(ammountToAdd);
				case TimeUnit.Hour:
					return startDate.AddHours(ammountToAdd);
				case TimeUnit.Day:
					return startDate.AddDays(ammountToAdd);
				case TimeUnit.Week:
					// A week is handled as 7 days.
					return startDate.AddDays(ammountToAdd*7);
				case TimeUnit.Month:
					return startDate.AddMonths(ammountToAdd);
				case TimeUnit.Year:
					return startDate.AddYears(ammountToAdd);
				default:
					throw new ArgumentException("Provided TimeUnit is not supported.");
			}
		}

		public static DateTimeOffset AddTimeUnits(this DateTimeOffset startDate, int ammountToAdd, TimeUnit unitWeAreAdding)
		{
			return AddTime(startDate, ammountToAdd, unitWeAreAdding);
		}

		public static TimeSpan TimeSpanFromTimeUnits(this int ammount, TimeUnit unit)
		{
			var now = DateTimeOffset.Now;
			// Months and years vary in length, so the span depends on the current date: 1 Month
			// gives 31 days from 1 January and 28 or 29 days from 1 February.
			return AddTime(now, ammount, unit) - now;
		}

		public static DateTimeOffset RoundDown(DateTimeOffset time, TimeSpan step)
		{
			// Floors the clock ticks to a multiple of step and keeps the offset. Example: 10:37
			// with a 15-minute step gives 10:30.
			return new DateTimeOffset(time.Ticks - time.Ticks % step.Ticks, time.Offset);
		}

		public static TimeSpan TimeSpanFromTimeUnits(this long ammount, TimeUnit unit)
		{
			return TimeSpanFromTimeUnits((int)ammount, unit);
		}
	}
}
