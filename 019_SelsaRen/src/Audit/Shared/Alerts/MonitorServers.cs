using System.Runtime.Serialization;

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// Type of monitoring servers
    /// </summary>
    [DataContract]
    public enum MonitorServers
    {
        /// <summary>
        /// None
        /// </summary>
        [EnumMember]
        None,
        /// <summary>
        /// CRD only
        /// </summary>
        [EnumMember]
        CrdOnly,
        /// <summary>
        /// Auditing only
        /// </summary>
        [EnumMember]
        AuditingOnly,
        /// <summary>
        /// CRD and auditing
        /// </summary>
        [EnumMember]
        CrdAndAuditing
    }
}
