using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Quorum model of a Windows Server failover cluster (SQL Server's quorum_type).
    /// </summary>
    public enum QuorumType
    {
        [Description("Node majority")] NodeMajority = 0,
        [Description("Node and disk majority")] NodeAndDiskMajority = 1,
        [Description("Node and file share majority")] NodeAndFileShareMajority = 2,
        [Description("No majority: disk only")] NoMajorityDiskOnly = 3,
        [Description("Unknown")] Unknown = 4,
        [Description("Cloud witness")] CloudWitness = 5
    }
}
