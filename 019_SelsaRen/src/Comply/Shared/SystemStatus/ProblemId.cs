/*
 * Identifies system status problems with explicit values 0 to 5. Each has a Description with the
 * text shown for the problem and an EnumMember that serializes it by name.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace SelsaRen.Comply.Shared.SystemStatus
{
    [DataContract]
    public enum ProblemId
    {
        /// <summary>
        /// This member holds 0, so a default-initialized ProblemId reads as a stopped configuration
        /// rather than as no problem.
        /// </summary>
        [Description("Configuration stopped")]
        [EnumMember]
        ConfigurationIsStopped = 0,

        [Description("Disk space is low")]
        [EnumMember]
        TmpFolderDiskSpaceIsLow = 1,

        [Description("Central can't contact this auditing instance")]
        [EnumMember]
        AuditingInstanceNotConnectable = 2,

        [Description("SQL Server is not connectable")]
        [EnumMember]
        SqlServerNotConnectable = 3,

        [Description("Central repository is too large")]
        [EnumMember]
        CrdSizeOverTheLimit = 4,

        [Description("Detected tampering on central repository")]
        [EnumMember]
        CrdTamperingDetected = 5
    }
}
