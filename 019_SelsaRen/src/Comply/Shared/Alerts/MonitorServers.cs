using System;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Type fo monitoring to use on server
    /// </summary>
    [DataContract]
    public enum MonitorServers
    {
        /// <summary>
        /// CrdAndAuditing covers both the CrdOnly and AuditingOnly cases, but it is its own value,
        /// not a combination of flags.
        /// </summary>
        [EnumMember]
        None,
        [EnumMember]
        CrdOnly,
        [EnumMember]
        AuditingOnly,
        [EnumMember]
        CrdAndAuditing
    }
}
