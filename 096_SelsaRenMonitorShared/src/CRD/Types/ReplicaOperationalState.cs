using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// operational_state of sys.dm_hadr_availability_replica_states.
    /// </summary>
    [System.Serializable]
    public enum ReplicaOperationalState
    {
        PENDING_FAILOVER = 0,
        PENDING = 1,
        ONLINE = 2,
        OFFLINE = 3,
        FAILED = 4,
        FAILED_NO_QUORUM = 5,
        [Description("N/A")]Unknown = 1000
    }
}
