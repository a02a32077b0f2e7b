using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// synchronization_state of sys.dm_hadr_database_replica_states.
    /// </summary>
    [System.Serializable]
    public enum DatabaseSynchronizationState
    {
        NOT_SYNCHRONIZING = 0,
        SYNCHRONIZING = 1,
        SYNCHRONIZED = 2,
        REVERTING = 3,
        INITIALIZING = 4,
        [Description("N/A")]NA = 1000
    }
}
