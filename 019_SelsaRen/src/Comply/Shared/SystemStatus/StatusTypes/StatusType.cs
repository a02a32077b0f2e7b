/*
 * Named status categories for data contract serialization; each EnumMember value serializes under
 * its member name, so renaming a member changes its serialized form.
 */
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.SystemStatus.StatusTypes
{
    [DataContract]
    public enum StatusType
    {
        [EnumMember]
        CrdSize,
        [EnumMember]
        DiskSpace,
        [EnumMember]
        SqlServerConnectivity,
        [EnumMember]
        AuditingApplication,
        [EnumMember]
        CentralApplication
    }
}
