using System.Runtime.Serialization;

namespace SelsaRen.Manage.Shared.Filters
{
    /// <summary>
    /// Criteria of the alerts read from the central repository; an unset value matches every alert.
    /// </summary>
    [DataContract]
    public class AlertFilter
    {
        /// <summary>
        /// Alerts raised from the last N days (today - LastNDays)
        /// </summary>
        [DataMember]
        public int? LastNDays { get; set; }

        /// <summary>
        /// The ID of the job whose alerts are shown
        /// </summary>
        [DataMember]
        public int? JobInfoId { get; set; }
    }
}
