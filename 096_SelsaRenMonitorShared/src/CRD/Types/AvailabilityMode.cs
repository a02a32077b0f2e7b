/*
 * Replica commit modes; CONFIGURATION_ONLY is pinned to 4, leaving 2 and 3 unnamed, and NA and
 * Unknown sit apart at 1000 and 1001.
 */
using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    [System.Serializable]
    public enum AvailabilityMode
    {
        ASYNCHRONOUS_COMMIT,
        SYNCHRONOUS_COMMIT,
        CONFIGURATION_ONLY = 4,
        [Description("N/A")]NA = 1000,
        Unknown = 1001
    }
}
