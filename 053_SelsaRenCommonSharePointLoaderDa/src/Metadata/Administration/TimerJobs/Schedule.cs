/*
 * Base for the timer job schedule classes, holding a description, an interval, a fixed flag and
 * the text form of the wrapped schedule.
 */
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs
{
    public class Schedule : BaseMetadata
    {
        internal Schedule(object spObject): base(spObject)
        {
            // ToString is called with no null check, so spObject must not be null.
            ScheduleString = spObject.ToString();
        }


        [ExcludeFromCodeCoverage]
        public string Description
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public int Interval
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string ScheduleString
        {
            get;
            internal set;
        }
        
        [ExcludeFromCodeCoverage]
        public bool WasFixed
        {
            get;
            internal set;
        }
        
    }
}
