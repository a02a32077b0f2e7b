using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// connected_state of sys.dm_hadr_availability_replica_states.
    /// </summary>
    [System.Serializable]
    public enum ReplicaConnectedState
    {
        DISCONNECTED = 0,
        CONNECTED = 1,
        [Description("N/A")]Unknown = 1000
    }
}
