using Microsoft.SharePoint;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;

namespace SelsaRen.Common.SharePointLoader.Code.Helper
{
    /// <summary>
    /// Provides schedule helper methods
    /// </summary>
    public static class ScheduleHelper
    {
        /// <summary>
        /// Initializes a new instance of the Schedule class containing information about a particular schedule
        /// </summary>
        /// <param name="schedule"> SPSchedule </param>
        /// <returns> null if schedule is null, Schedule object otherwise</returns>
        public static Schedule InitializeSchedule(SPSchedule schedule)
        {
            // Null input gives null. Each subtype is tested in turn and the first match wins. Any
            // other SPSchedule subclass falls back to the base Schedule record.
            if (schedule == null) return null;

            /*Yearly Schedule*/
            if (schedule is SPYearlySchedule)
                return new YearlySchedule(schedule);
            /*Monthly Schedule*/
            else if (schedule is SPMonthlySchedule)
                return new MonthlySchedule(schedule);
            /*Weekly Schedule*/
            else if (schedule is SPWeeklySchedule)
                return new WeeklySchedule(schedule);
            /*Daily Schedule*/
            else if (schedule is SPDailySchedule)
                return new DailySchedule(schedule);
            /*Hourly Schedule*/
            else if (schedule is SPHourlySchedule)
                return new HourlySchedule(schedule);
            /*Minute Schedule*/
            else if (schedule is SPMinuteSchedule)
                return new MinuteSchedule(schedule);
            /*One time schedule*/
            else if (schedule is SPOneTimeSchedule)
                return new OneTimeSchedule(schedule);
            /*Generic Schedule*/
            else
                return new Schedule(schedule);
        }
    }
}
