using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Options for mail aggregation
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class MailAggregationOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MailAggregationOptions"/> class.
        /// </summary>
        public MailAggregationOptions()
        {
            // The MinValue target with a zero interval is a one-shot timer that never fires until
            // a real schedule is set.
            Scheduler = new AlertTimer(System.DateTimeOffset.MinValue, 0, TimeUnit.Second);
        }

        /// <summary>
        /// Gets or sets the aggregate email to.
        /// </summary>
        /// <value>The aggregate email to.</value>
        [DataMember]
        public string AggregateEmailTo { get; set; }

        /// <summary>
        /// Gets or sets the scheduler.
        /// </summary>
        /// <value>The scheduler.</value>
        [DataMember]
        public AlertTimer Scheduler { get; set; }
    }
}
