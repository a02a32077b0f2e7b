/*
 * Synchronization health from NOT_HEALTHY = 0 to HEALTHY = 2, plus NA = 1000 labelled "N/A".
 */
using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    [System.Serializable]
    public enum DatabaseSynchronizationHealth
    {
        NOT_HEALTHY = 0,
        PARTIALLY_HEALTHY = 1,
        HEALTHY = 2,
        [Description("N/A")]NA = 1000
    }
}
