using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// synchronization_health of sys.dm_hadr_availability_replica_states.
    /// </summary>
    [System.Serializable]
    public enum ReplicaSynchronizationHealth
    {
        NOT_HEALTHY = 0,
        PARTIALLY_HEALTHY = 1,
        HEALTHY = 2,
        [Description("N/A")]Unknown = 1000
    }
}
