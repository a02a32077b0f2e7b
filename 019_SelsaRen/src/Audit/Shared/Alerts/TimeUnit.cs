using System.ComponentModel;
using System.Runtime.Serialization;

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// Time unit type
    /// </summary>
    [DataContract]
    public enum TimeUnit
    {
        /// <summary>
        /// Second
        /// </summary>
        [Description("second(s)")]
        [EnumMember]
        Second,
        /// <summary>
        /// Minute
        /// </summary>
        [Description("minute(s)")]
        [EnumMember]
        Minute,
        /// <summary>
        /// Hour
        /// </summary>
        [Description("hour(s)")]
        [EnumMember]
        Hour,
        /// <summary>
        /// Day
        /// </summary>
        [Description("day(s)")]
        [EnumMember]
        Day,
        /// <summary>
        /// Week
        /// </summary>
        [Description("week(s)")]
        [EnumMember]
        Week,
        /// <summary>
        /// Month
        /// </summary>
        [Description("month(s)")]
        [EnumMember]
        Month,
        /// <summary>
        /// Year
        /// </summary>
        [Description("year(s)")]
        [EnumMember]
        Year,
        [Description("decade(s)")]
        [EnumMember]
        Decade,
        [EnumMember]
        None
    }
}
