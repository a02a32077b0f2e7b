/*
 * Database states with explicit codes 0 to 6, Online first and Offline last; Description holds the
 * text to show, for example "Recovery pending" for RecoveryPending = 3.
 */
using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    [System.Serializable]
    public enum DatabaseStatus
    {
        [Description("Online")]Online = 0,
        [Description("Restoring")]Restoring = 1,
        [Description("Recovering")]Recovering = 2,
        [Description("Recovery pending")]RecoveryPending = 3,
        [Description("Suspect")]Suspect = 4,
        [Description("Emergency")]Emergency = 5,
        [Description("Offline")]Offline = 6
    }
}
