using System;
using SelsaRen.Common.CommonLib.Schedule;
using SelsaRen.Defrag.Shared.Data;

namespace SelsaRen.Defrag.UI.ViewModels
{
	/// <summary>
	/// Wraps a policy's schedule entity for the schedule editor. The editor's schedule (AxScheduleInfo) is written through
	/// to the entity: a one-time schedule runs once at its time, a daily or weekly one on its days at its time of day.
	/// </summary>
	public class PolicyScheduleViewModel : ViewModelBase
	{
		private ScheduleInfo m_axScheduleInfo;

		public PolicyScheduleViewModel()
			: this(new PolicySchedule { Type = PolicyScheduleType.Once, DateTime = DateTimeOffset.Now })
		{
		}

		public PolicyScheduleViewModel(PolicySchedule schedule)
		{
			Schedule = schedule;
		}

		public PolicySchedule Schedule { get; set; }

		public PolicyScheduleType Type => Schedule.Type;

		/// <summary>The run time (once) or the first day and time of day (recurring), in local time.</summary>
		public DateTime DateTime => Schedule.DateTime.LocalDateTime;

		/// <summary>The days of a recurring schedule (the editor's weekday flags have the same bits).</summary>
		public WeekDay Days => (WeekDay)(int)Schedule.Days;

		public string Description => Schedule.Description;

		public DateTimeOffset? NextRun => Schedule.GetNextRun(DateTimeOffset.Now);

		/// <summary>
		/// The schedule as the editor shows it; null until the editor sets one. Setting it writes the entity.
		/// </summary>
		public ScheduleInfo AxScheduleInfo
		{
			get => m_axScheduleInfo;
			set
			{
				m_axScheduleInfo = value;
				if (value is OneTimeSchedule oneTime)
				{
					Schedule.Type = PolicyScheduleType.Once;
					Schedule.DateTime = new DateTimeOffset(oneTime.OccursOn);
					Schedule.Days = DaysOfWeek.None;
				}
				else if (value is RecurringSchedule recurring)
				{
					Time at = recurring.DailyOccurance.OnceAt ?? recurring.DailyOccurance.StartAtTime ?? new Time(0, 0, 0);
					DateTime start = recurring.Duration?.StartDate.Date ?? System.DateTime.Today;
					Schedule.Type = PolicyScheduleType.Daily;
					Schedule.DateTime = new DateTimeOffset(start + at.ToTimeSpan());
					Schedule.Days = value is WeeklySchedule weekly ? (DaysOfWeek)(int)weekly.EveryWeekOnDays : DaysOfWeek.EveryDay;
				}
				if (value != null)
					Schedule.Description = value.Description;
				OnPropertyChanged(nameof(AxScheduleInfo));
			}
		}
	}
}
