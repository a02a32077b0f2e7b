/*
 * Adds to the base schedule a begin and end second within the minute, kept as plain integers with
 * no range check.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs
{
    public class MinuteSchedule : Schedule
    {
        internal MinuteSchedule(object spObject) : base(spObject)
        {
        }

        public int BeginSecond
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
