using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// failover_mode of sys.availability_replicas.
    /// </summary>
    [System.Serializable]
    public enum FailoverMode
    {
        [Description("Automatic")]Automatic = 0,
        [Description("Manual")]Manually = 1,
        [Description("N/A")]Unknown = 1000
    }
}
