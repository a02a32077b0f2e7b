using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// role of sys.dm_hadr_availability_replica_states.
    /// </summary>
    [System.Serializable]
    public enum ReplicaRole
    {
        [Description("Resolving")]Resolving = 0,
        [Description("Primary")]Primary = 1,
        [Description("Secondary")]Secondary = 2,
        [Description("N/A")]Unknown = 1000
    }
}
