/*
 * Adds a begin and end DayOfWeek to the time-of-day fields it inherits from DailySchedule.
 */
using System;
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs
{

    public class WeeklySchedule : DailySchedule
    {
        internal WeeklySchedule(object spObject) : base(spObject)
        {
        }

        public DayOfWeek BeginDayOfWeek
        {
            get;
            internal set;
        }

        public DayOfWeek EndDayOfWeek
        {
            get;
            internal set;
        }
    }
}
