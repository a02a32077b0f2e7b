/*
 * Adds to the base schedule a begin and end minute within the hour, stored as plain integers.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs
{

    public class HourlySchedule : Schedule
    {
        internal HourlySchedule(object spObject) : base(spObject)
        {
        }

        public int BeginMinute
        {
            get;
            internal set;
        }

        public int EndMinute
        {
            get;
            internal set;
        }
    }
}
