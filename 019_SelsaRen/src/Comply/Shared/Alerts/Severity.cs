/*
 * Three severity levels with implicit values Low = 0, Medium = 1 and High = 2, so comparing the
 * numbers follows the declared order.
 */
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Alert severity
    /// </summary>
    [DataContract]
    public enum Severity
    {
        [EnumMember]
        Low,
        [EnumMember]
        Medium,
        [EnumMember]
        High
    }
}
