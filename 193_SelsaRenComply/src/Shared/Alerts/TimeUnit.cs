/*
 * Lists time units from Second to Year with explicit values 0 to 6, ordered from shortest to
 * longest, and serializes each one by its data contract name.
 */
using SelsaRen.Comply.Shared.Alerts.SystemStatus;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
    [DataContract]
    public enum TimeUnit
    {
        [EnumMember]
        Second = 0,
        [EnumMember]
        Minute = 1,
        [EnumMember]
        Hour = 2,
        [EnumMember]
        Day = 3,
        [EnumMember]
        Week = 4,
        [EnumMember]
        Month = 5,
        [EnumMember]
        Year = 6
    }
}
