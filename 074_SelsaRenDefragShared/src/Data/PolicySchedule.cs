using System;

namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: when a policy runs.
	/// </summary>
	public class PolicySchedule : IEntityBase
	{
		public int Id { get; set; }

		public PolicyScheduleType Type { get; set; }

		/// <summary>
		/// Once: the time of the run. Daily: the first day and the time of day of the runs.
		/// </summary>
		public DateTimeOffset DateTime { get; set; }

		public DaysOfWeek Days { get; set; }

		public string Description { get; set; }

		/// <summary>
		/// First run strictly after the given time, or null when none is left.
		/// </summary>
		public DateTimeOffset? GetNextRun(DateTimeOffset after)
		{
			if (Type == PolicyScheduleType.Once)
			{
				return DateTime > after ? DateTime : (DateTimeOffset?)null;
			}

			if (Days == DaysOfWeek.None)
			{
				return null;
			}

			var from = after < DateTime ? DateTime.AddTicks(-1) : after.ToOffset(DateTime.Offset);
			var run = new DateTimeOffset(from.Date + DateTime.TimeOfDay, DateTime.Offset);
			for (int i = 0; i <= 7; i++, run = run.AddDays(1))
			{
				if (run > from && run >= DateTime && (Days & ToDaysOfWeek(run.DayOfWeek)) != 0)
				{
					return run;
				}
			}

			return null;
		}

		private static DaysOfWeek ToDaysOfWeek(DayOfWeek day)
		{
			return day == DayOfWeek.Sunday ? DaysOfWeek.Sunday : (DaysOfWeek)(1 << ((int)day - 1));
		}
	}
}
