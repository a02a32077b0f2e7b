using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Quorum state of a Windows Server failover cluster (SQL Server's quorum_state).
    /// </summary>
    public enum QuorumState
    {
        [Description("Unknown")] Unknown = 0,
        [Description("Normal quorum")] Normal = 1,
        [Description("Forced quorum")] Forced = 2
    }
}
