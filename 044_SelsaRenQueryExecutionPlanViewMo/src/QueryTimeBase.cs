/*
 * Base for time-keyed chart rows, keeping the timestamp as a DateTimeOffset.
 */
using System;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
   public class QueryTimeBase
    {
        public DateTimeOffset ExecutionTime { get; set; }
        /// <summary>
        /// DateTimeOffset.DateTime drops the offset without converting: 10:00 at +02:00 yields
        /// 10:00 with Kind Unspecified, not UTC or local time.
        /// </summary>
        public DateTime FormattedTime => ExecutionTime.DateTime;
    }
}
