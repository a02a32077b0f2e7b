using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// State of an availability group listener address (SQL Server's listener IP state).
    /// </summary>
    public enum ListenerState
    {
        [Description("Offline")] Offline = 0,
        [Description("Online")] Online = 1,
        [Description("Online pending")] OnlinePending = 2,
        [Description("Failed")] Failed = 3,
        [Description("Unknown")] Unknown = 4
    }
}
