/*
 * Adds a begin and end day of the month to the time-of-day fields inherited from DailySchedule.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs
{

    public class MonthlySchedule : DailySchedule
    {
        internal MonthlySchedule(object spObject) : base(spObject)
        {
        }

        public int BeginDay
        {
            get;
            internal set;
        }

        public int EndDay
        {
            get;
            internal set;
        }
    }
}
