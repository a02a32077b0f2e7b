/*
 * Adds a begin and end month to the day and time-of-day fields inherited from MonthlySchedule and
 * DailySchedule.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs
{

    public class YearlySchedule : MonthlySchedule
    {
        internal YearlySchedule(object spObject) : base(spObject)
        {
        }

        public int BeginMonth
        {
            get;
            internal set;
        }

        public int EndMonth
        {
            get;
            internal set;
        }
    }
}
