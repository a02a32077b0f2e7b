/*
 * Identifies the problems the system status can report, each pairing a readable Description text
 * with a serializable member name.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SelsaRen.Audit.Shared.SystemStatus
{
    /// <summary>
    /// DataContract on the enum and EnumMember on every member let the data contract serializer
    /// exchange these values by member name.
    /// </summary>
    [DataContract]
    public enum ProblemId
    {
        [Description("Configuration stopped")]
        [EnumMember] ConfigurationIsStopped,

        [Description("Disk space is low")]
        [EnumMember] TmpFolderDiskSpaceIsLow,

        [Description("Central can't contact this auditing instance")]
        [EnumMember] AuditingInstanceNotConnectable,

        [Description("SQL Server is not connectable")]
        [EnumMember] SqlServerNotConnectable,

        [Description("Central repository is too large")]
        [EnumMember] CrdSizeOverTheLimit,

        [Description("Detected tampering on central repository")]
        [EnumMember] CrdTamperingDetected
    }
}
