/*
 * Time units from Second = 0 to Year = 6, in order of increasing length. Each carries a
 * Description with a display label such as "hour(s)", and EnumMember serializes it by name.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Time unit type
    /// </summary>
    [DataContract]
    public enum TimeUnit
    {
        [EnumMember]
        [Description("second(s)")]
        Second,
        [EnumMember]
        [Description("minute(s)")]
        Minute,
        [EnumMember]
        [Description("hour(s)")]
        Hour,
        [EnumMember]
        [Description("day(s)")]
        Day,
        [EnumMember]
        [Description("week(s)")]
        Week,
        [EnumMember]
        [Description("month(s)")]
        Month,
        [EnumMember]
        [Description("year(s)")]
        Year
    }
}
