/*
 * Holds the address for aggregated alert mail and a scheduler timer, which starts at
 * DateTimeOffset.MinValue with a zero-second period until it is replaced.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Audit.Shared.Alerts
{
    [Serializable]
    [DataContract]
    public class MailAggregationOptions
    {
        public MailAggregationOptions()
        {
            Scheduler = new AlertTimer(DateTimeOffset.MinValue, 0, TimeUnit.Second);
        }

        [DataMember]
        public string AggregateEmailTo { get; set; }

        [DataMember]
        public AlertTimer Scheduler { get; set; } 
    } 
}
