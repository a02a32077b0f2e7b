/*
 * Holds serializable settings for aggregated alert mail: a recipient string and an AlertTimer
 * schedule, which the constructor starts at the minimum time with a zero interval.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
    [Serializable]
    [DataContract()]
    public class MailAggregationOptions
    {
        [DataMember()]
        public string AggregateEmailTo { get; set; }

        [DataMember()]
        public AlertTimer Scheduler {get; set;}

        public MailAggregationOptions()
        {
            this.Scheduler = new AlertTimer(DateTimeOffset.MinValue, TimeSpan.Zero);
        }
    }
}
