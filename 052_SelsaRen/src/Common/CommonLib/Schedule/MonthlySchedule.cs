using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelsaRen.Common.CommonLib.Schedule
{
    /// <summary>
    /// Class representing a monthly schedule
    /// </summary>
    [DataContract]
    public class MonthlySchedule : RecurringSchedule
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="onMonthDay">Occur on the defined day of the month</param>
        /// <param name="everyCountMonths">Run every (months)</param>
        /// <param name="dailyOccurance">Daily recurrance object</param>
        /// <param name="duration">Schedule duration</param>
        /// <remarks>Used to create a monthly schedule based on a fixed time interval</remarks>
        public MonthlySchedule(int onMonthDay, int everyCountMonths, DailyOccurance dailyOccurance, Duration duration)
            : base(dailyOccurance, duration)
        {
            // The day is checked only against 1 to 31; in shorter months the schedule occurs on the
            // month's last day, e.g. day 31 in April is 30 April.
            if (onMonthDay < 1 || onMonthDay > 31)
                throw new ArgumentOutOfRangeException("OnDay parameter value must be between 1 and 31.");

            if (everyCountMonths < 1)
                throw new ArgumentOutOfRangeException("EveryCountMonth parameter must be greater than 1.");

            OnMonthDay = onMonthDay;
            EveryCountMonths = everyCountMonths;
            Type = MonthlySheduleType.OnMonthDay;
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="onMonthSegment">Occur on the defined segment of the month</param>
        /// <param name="onMonthWeekDay">Occur on the defined day of the week</param>
        /// <param name="everyCountMonths">Run every (months)</param>
        /// <param name="dailyOccurance">Daily recurrance object</param>
        /// <param name="duration">Schedule duration</param>
        /// <remarks>Used to create a monthly schedule based on a fixed day of the week in a particular segment (first, second, third, fourth, last)</remarks>
        public MonthlySchedule(MonthlySegment onMonthSegment, WeekDay onMonthWeekDay, int everyCountMonths, DailyOccurance dailyOccurance, Duration duration)
            : base(dailyOccurance, duration)
        {
            if (everyCountMonths < 1)
                throw new ArgumentOutOfRangeException("EveryCountMonth parameter must be greater than 1.");

            OnMonthSegment = onMonthSegment;
            OnMonthWeekDay = onMonthWeekDay;
            EveryCountMonths = everyCountMonths;
            Type = MonthlySheduleType.OnMonthSegmentWeekDay;
        }

        /// <summary>
        /// Monthly scheduler description
        /// </summary>
        public override string Description
        {
            get
            {
                string description = string.Empty;

                if (Type == MonthlySheduleType.OnMonthDay)
                {
                    description = string.Format("Occurs every {0} month(s) on day {1} of that month {2}. {3}",
                        EveryCountMonths,
                        OnMonthDay,
                        DailyOccurance.Description,
                        Duration.Description);
                }
                else
                {
                    description = string.Format("Occurs every {0} {1} of every {2} month(s) {3}. {4}",
                        OnMonthSegment.ToString(','),
                        OnMonthWeekDay.ToString(','),
                        EveryCountMonths,
                        DailyOccurance.Description,
                        Duration.Description);
                }

                return description;
            }
        }
        #region Properties
        /// <summary>
        /// Run every ? month(s)
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int EveryCountMonths { get; private set; }

        /// <summary>
        /// Defines when should the actions be performed - a fixed day of each month
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int OnMonthDay { get; private set; }

        /// <summary>
        /// Defines when should the actions be performed - a particular segment of a month 
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public MonthlySegment OnMonthSegment { get; private set; }

        /// <summary>
        /// Defines when should the actions be performed - a particular week of the month
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public WeekDay OnMonthWeekDay { get; private set; }

        /// <summary>
        /// Defines when should the actions be performed
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public MonthlySheduleType Type { get; private set; }
        #endregion Properties

        /// <summary>
        /// Gets the date in the future when the schedule will occur.
        /// </summary>
        public override TimeSpan GetNextInterval()
        {
            // Dispatches on how the constructor defined the schedule.
            if (Type == MonthlySheduleType.OnMonthDay)
            {
                return GetFixedTimeInterval();
            }

            return GetRecurringTimeInterval();
        }

        /// <summary>
        /// Gets the next schedule defined by a fixed day of the month
        /// </summary>
        private TimeSpan GetFixedTimeInterval()
        {
            //start at the defined start date
            DateTime date = Duration.StartDate.Date;

            //if we're past the year, advance the year
            if (date.Year < DateTime.Now.Year)
            {
                //if we're past the month, advance the year
                if (date.Month < DateTime.Now.Month)
                {
                    //advance to the first occurance on year and month
                    date = date.AddMonths(EveryCountMonths);
                }
            }

            //advance to the correct day
            date = new DateTime(date.Year, date.Month, Math.Min(OnMonthDay, DateTime.DaysInMonth(date.Year, date.Month)));

            // A day already past this month moves one step of EveryCountMonths forward.
            if (date.Date < DateTime.Now.Date)
            {
                //advance to the next occurance on a month date
                date = date.AddMonths(EveryCountMonths);
                date = new DateTime(date.Year, date.Month, Math.Min(OnMonthDay, DateTime.DaysInMonth(date.Year, date.Month)));
            }

            TimeSpan time;
            // Keeps stepping by EveryCountMonths while the daily occurance discards the date.
            while (DailyOccurance.GetTimeIntervalForDate(date, out time))
            {
                date = date.AddMonths(EveryCountMonths);
                date = new DateTime(date.Year, date.Month, Math.Min(OnMonthDay, DateTime.DaysInMonth(date.Year, date.Month)));
            }

            //advance to the time of the next occurance
            date += time;

            // The end date is compared with the full date and time of the next run.
            if (Duration.EndDate != null && date > Duration.EndDate)
                throw new InvalidOperationException("Schedule duration has expired.");
            else
                return date - DateTime.Now;
        }

        /// <summary>
        /// Gets the date in the future of the schedule based on a particular day of the week within the month
        /// </summary>
        /// <param name="targetDateTime">Date as the starting point to calculate the next day of the/a week</param>
        private DateTime GetNextIntervalDayInMonth(DateTime targetDateTime)
        {
            //first and last day of the month from the target
            DateTime firstDayOfMonth = new DateTime(targetDateTime.Year, targetDateTime.Month, 1);
            // Only the year and month of the target are used. Its day and time are ignored.
            DateTime lastDayOfMonth = new DateTime(targetDateTime.Year, targetDateTime.Month, DateTime.DaysInMonth(targetDateTime.Year, targetDateTime.Month));

            //variable to advance to the next month/day
            DateTime dateTime = firstDayOfMonth;
            // Every date in the month that falls on OnMonthWeekDay, four or five of them. This
            // works only if OnMonthWeekDay is a single day; with several flags nothing matches and
            // picking a day throws.
            List<DateTime> possibleDays = new List<DateTime>();

            //advance to the next day until we've reached the last day of the month
            while (dateTime <= lastDayOfMonth)
            {
                //if the week day is the intented week day, advance to the next week day until we've reached the first day of the month
                if (WeeklySchedule.ToWeekDay(dateTime.DayOfWeek) == OnMonthWeekDay)
                    possibleDays.Add(dateTime);

                dateTime = dateTime.AddDays(1);
            }

            //calculate the refined recurrance
            if (OnMonthSegment.HasFlag(MonthlySegment.First))
            {
                // If several segment flags are set, the lowest one wins. With no flag of First to
                // Fourth set, the last matching day is used.
                targetDateTime = possibleDays.First();
            }
            else if (OnMonthSegment.HasFlag(MonthlySegment.Second))
            {
                targetDateTime = possibleDays[1];
            }
            else if (OnMonthSegment.HasFlag(MonthlySegment.Third))
            {
                targetDateTime = possibleDays[2];
            }
            else if (OnMonthSegment.HasFlag(MonthlySegment.Fourth))
            {
                // Example: a month starting on a Wednesday has Wednesdays 1, 8, 15, 22 and 29.
                // Fourth gives 22 and Last gives 29.
                targetDateTime = possibleDays[3];
            }
            else
            {
                targetDateTime = possibleDays.Last();
            }

            return targetDateTime;
        }

        /// <summary>
        /// Gets the next schedule defined by a particular day of the week within the month
        /// </summary>
        private TimeSpan GetRecurringTimeInterval()
        {
            //start at the defined start date
            DateTime date = Duration.StartDate.Date;

            //if we're past the year, advance the year
            if (date.Year < DateTime.Now.Year)
            {
                //if we're past the month, advance the year
                if (date.Month < DateTime.Now.Month)
                {
                    //advance to the first occurance on year and month
                    date = date.AddMonths(EveryCountMonths);
                }
            }

            //advance to the correct day
            date = GetNextIntervalDayInMonth(date);

            TimeSpan time;
            // Steps whole months and picks the segment day again until the daily occurance accepts
            // the date.
            while (DailyOccurance.GetTimeIntervalForDate(date, out time))
            {
                //advance to the next occurance on a month date
                date = date.AddMonths(EveryCountMonths);
                date = GetNextIntervalDayInMonth(date);
            }

            //advance to the time of the next occurance
            date += time;

            // The end date is compared with the full date and time of the next run.
            if (Duration.EndDate != null && date > Duration.EndDate)
                throw new InvalidOperationException("Schedule duration has expired.");
            else
                return date - DateTime.Now;
        }
    }
}
