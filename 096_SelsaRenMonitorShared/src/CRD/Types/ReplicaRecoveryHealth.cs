using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// recovery_health of sys.dm_hadr_availability_replica_states.
    /// </summary>
    [System.Serializable]
    public enum ReplicaRecoveryHealth
    {
        ONLINE_IN_PROGRESS = 0,
        ONLINE = 1,
        [Description("N/A")]Unknown = 1000
    }
}
