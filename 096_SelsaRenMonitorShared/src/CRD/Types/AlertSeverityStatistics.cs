/*
 * Severity levels without None or All; Low, Medium and High share AlertSeverity's numbers, so a
 * cast keeps the level.
 */
using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    [System.Serializable]
    public enum AlertSeverityStatistics
    {
        [Description("Low")]Low = 1,
        [Description("Medium")]Medium = 2,
        [Description("High")]High = 3
    }
}
