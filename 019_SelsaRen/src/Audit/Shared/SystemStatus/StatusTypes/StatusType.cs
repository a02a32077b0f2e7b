/*
 * Status categories serialized by member name; unlike ProblemId, these members carry no
 * Description text.
 */
using System.Runtime.Serialization;

namespace SelsaRen.Audit.Shared.SystemStatus.StatusTypes
{
    [DataContract]
    public enum StatusType
    {
        [EnumMember] CrdSize,
        [EnumMember] DiskSpace,
        [EnumMember] SqlServerConnectivity,
        [EnumMember] AuditingApplication,
        [EnumMember] CentralApplication,
    }
}
