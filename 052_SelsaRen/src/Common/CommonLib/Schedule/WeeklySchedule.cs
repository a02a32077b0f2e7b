/*
 * Weekly recurring schedule: it stores a week interval and a set of day flags, builds a readable
 * description, and works out how long it is until the next run. GetNextInterval steps in periods
 * of EveryCountWeeks weeks until it reaches the current week. It then scans each period's week day
 * by day for a flagged day on which the daily occurrence yields a time. Week boundaries follow the
 * current culture, and a run after the end date throws.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Common.CommonLib.Schedule
{
    [DataContract]
    public class WeeklySchedule : RecurringSchedule
    {
        /// <summary>
        /// An everyCountWeeks below 1 throws ArgumentOutOfRangeException. The daily occurrence and
        /// the duration go to the base constructor.
        /// </summary>
        public WeeklySchedule(int everyCountWeeks, WeekDay everyWeekOnDays, DailyOccurance dailyOccurance, Duration duration) : base(dailyOccurance, duration)
        {
            if (everyCountWeeks < 1)
                throw new ArgumentOutOfRangeException("EveryCountWeek parameter must be greater then zero.");

            this.EveryCountWeeks = everyCountWeeks;
            this.EveryWeekOnDays = everyWeekOnDays;
        }

        [DataMember(EmitDefaultValue = false)]
        public int EveryCountWeeks { get; private set; }

        /// <summary>
        /// This value is tested with HasFlag, so several days can be combined. With
        /// EmitDefaultValue false, a default value is left out of serialized data.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public WeekDay EveryWeekOnDays { get; private set; }

        public override string Description
        {
            get
            {
                String dayDescription = string.Empty;
                // When no day flag is set, the text has no "on" part and reads, for example,
                // "Occurs every 2 week(s) " followed by the daily and duration texts.
                if (EveryWeekOnDays.HasFlag(WeekDay.Mon) || EveryWeekOnDays.HasFlag(WeekDay.Tue) ||
                    EveryWeekOnDays.HasFlag(WeekDay.Wed) || EveryWeekOnDays.HasFlag(WeekDay.Thu) ||
                    EveryWeekOnDays.HasFlag(WeekDay.Fri) || EveryWeekOnDays.HasFlag(WeekDay.Sat) ||
                    EveryWeekOnDays.HasFlag(WeekDay.Sun))
                {
                    dayDescription = $" on{EveryWeekOnDays.ToString(',')}";
                }

                return $"Occurs every {EveryCountWeeks} week(s){dayDescription} {DailyOccurance.Description}. {Duration.Description}";
            }
        }

        public override TimeSpan GetNextInterval()
        {
            var nextRun = Duration.StartDate.Date;
            // When the start date is in an earlier year, stepping restarts at January 1 of this
            // year, so periods then count from that week and not from the start date.
            if (nextRun.Year < DateTime.Now.Year)
            {
                nextRun = new DateTime(DateTime.Now.Year, 1, 1);
            }

            // Example: with an interval of 2 and a start three weeks before today's week, one step
            // still lands a week early. A second step lands one week after today's week, and the
            // scan starts there.
            while (GetFirstDayOfWeek(nextRun) < GetFirstDayOfWeek(DateTime.Now.Date))
            {
                nextRun = nextRun + TimeSpan.FromDays(EveryCountWeeks * 7);
            }

            var nextRunDate = new DateTime();
            var timeFound = false;

            while (!timeFound)
            {
                var firstDayOfWeek = GetFirstDayOfWeek(nextRun);
                var lastDayOfWeek = firstDayOfWeek + TimeSpan.FromDays(6);

                if (firstDayOfWeek.Date < Duration.StartDate.Date)
                {
                    firstDayOfWeek = Duration.StartDate.Date;
                }

                nextRunDate = firstDayOfWeek;

                while (nextRunDate <= lastDayOfWeek)
                {
                    // A past day jumps straight to today. If today falls after this week's last
                    // day, the inner loop ends and the next period is tried.
                    if (nextRunDate.Date < DateTime.Now.Date)
                    {
                        nextRunDate = DateTime.Now.Date;
                    }

                    else if (!EveryWeekOnDays.HasFlag(ToWeekDay(nextRunDate.DayOfWeek)))
                    {
                        nextRunDate += TimeSpan.FromDays(1);
                    }

                    else if (DailyOccurance.GetTimeIntervalForDate(nextRunDate, out var timeInterval))
                    {
                        // A true return from GetTimeIntervalForDate skips the day. A false return
                        // adds the returned interval to the day's midnight and ends both loops.
                        nextRunDate += TimeSpan.FromDays(1);
                    }

                    else
                    {
                        nextRunDate += timeInterval;

                        timeFound = true;
                        break;
                    }
                }

                nextRun += TimeSpan.FromDays(7 * EveryCountWeeks);
            }

            nextRun = nextRunDate;

            // With no EndDate set, the search never expires here.
            if (Duration.EndDate.HasValue && nextRun > Duration.EndDate)
                throw new InvalidOperationException("Schedule duration has expired.");

            return nextRun - DateTime.Now;
        }
    
        public static WeekDay ToWeekDay(DayOfWeek dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    return WeekDay.Mon;
                case DayOfWeek.Tuesday:
                    return WeekDay.Tue;
                case DayOfWeek.Wednesday:
                    return WeekDay.Wed;
                case DayOfWeek.Thursday:
                    return WeekDay.Thu;
                case DayOfWeek.Friday:
                    return WeekDay.Fri;
                case DayOfWeek.Saturday:
                    return WeekDay.Sat;
                case DayOfWeek.Sunday:
                    return WeekDay.Sun;
                default:
                    return WeekDay.Mon;
            }
        }

        private DateTime GetFirstDayOfWeek(DateTime date)
        {
            // The first day of the week comes from the current culture, so which days form one
            // period changes with it. The walk back takes at most six steps.
            var firstDayOfWeek = System.Globalization.DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek;

            while (date.DayOfWeek != firstDayOfWeek)
            {
                date = date.AddDays(-1);
            }

            return date;
        }
    }
}
