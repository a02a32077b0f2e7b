using System;
using System.Runtime.Serialization;

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// Inform me
    /// </summary>
    [Flags]
    [DataContract]
    public enum InformMe
    {
        /// <summary>
        /// Not
        /// </summary>
        [EnumMember]
        Not = 0,
        /// <summary>
        /// Alert through GUI
        /// </summary>
        [EnumMember]
        ThroughGui = 1,
        /// <summary>
        /// Alert by email
        /// </summary>
        [EnumMember]
        ByEmail = 2,
        /// <summary>
        /// Balloon tip
        /// </summary>
        [EnumMember]
        WithBalloon = 4,
        /// <summary>
        /// Alert through event log
        /// </summary>
        [EnumMember]
        ThroughEventLog = 8
    }
}
