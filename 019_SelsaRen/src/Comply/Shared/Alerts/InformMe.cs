/*
 * Flags that choose how the user is informed. Each channel is a separate bit, so channels combine,
 * for example ByEmail | WithBalloon = 0x6. Not = 0 means no channel.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Alerting options
    /// </summary>
    [DataContract]
    [Flags]
    public enum InformMe
    {
        [EnumMember]
        Not = 0x0,
        [EnumMember]
        ThroughGui = 0x1,
        [EnumMember]
        ByEmail = 0x2,
        [EnumMember]
        WithBalloon = 0x4,
        [EnumMember]
        ThroughEventLog = 0x8
    }
}
