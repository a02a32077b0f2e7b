/*
 * Lists the comparison operators of a filter. Each Description gives the readable phrase, so
 * NotContains shows as "does not contain". Serializable and DataContract both apply, so the values
 * can travel through either serializer.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Type of matching operation on a filter
    /// </summary>
    [Serializable()]
    [DataContract]
    public enum MatchingOperation
    {
        [EnumMember]
        [Description("is")]
        Equals,
        [EnumMember]
        [Description("is not")]
        NotEquals,
        [EnumMember]
        [Description("contains")]
        Contains,
        [EnumMember]
        [Description("does not contain")]
        NotContains,
        [EnumMember]
        [Description("greater than")]
        GreaterThan,
        [EnumMember]
        [Description("less than")]
        LessThan
    }
}
