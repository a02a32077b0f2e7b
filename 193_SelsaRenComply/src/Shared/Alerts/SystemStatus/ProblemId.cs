/*
 * Declares the problems that a system status alert can report, and serializes each one by its
 * member name through data contracts.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts.SystemStatus
{
    /// <summary>
    /// List of possible problems
    /// </summary>
    [DataContract]
    public enum ProblemId
    {
        /// <summary>
        /// No member has an explicit value, so the values follow declaration order: IsNotRunning is
        /// 0 and CrdTamperingDetected is 5.
        /// </summary>
        [EnumMember]
        IsNotRunning,
        [EnumMember]
        DiskSpaceIsLow,
        [EnumMember]
        AuditNotConnectable,
        [EnumMember]
        SqlServerNotConnectable,
        [EnumMember]
        CrdSizeOverTheLimit,
        [EnumMember]
        CrdTamperingDetected
    }
}
