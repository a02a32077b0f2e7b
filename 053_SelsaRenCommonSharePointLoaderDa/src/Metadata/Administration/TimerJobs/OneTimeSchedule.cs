/*
 * Holds the single date and time of a one-time schedule on top of the base fields.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs
{

    public class OneTimeSchedule : Schedule
    {
        internal OneTimeSchedule(object spObject) : base(spObject)
        {
        }

        public DateTime Time
        {
            get;
            internal set;
        }
    }
}
