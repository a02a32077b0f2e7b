/*
 * Adds a start and end time of day, each split into hour, minute and second, to the base schedule;
 * WeeklySchedule and MonthlySchedule build on these fields.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs
{

    public class DailySchedule : Schedule
    {
        internal DailySchedule(object spObject) : base(spObject)
        {
        }

        public int BeginHour
        {
            get;
            internal set;
        }

        public int BeginMinute
        {
            get;
            internal set;
        }

        public int BeginSecond
        {
            get;
            internal set;
        }

        /// <summary>
        /// Not checked against the begin fields; values are kept as given.
        /// </summary>
        public int EndHour
        {
            get;
            internal set;
        }

        public int EndMinute
        {
            get;
            internal set;
        }

        public int EndSecond
        {
            get;
            internal set;
        }
    }
}
