/*
 * Alert severity levels None = 0 to High = 3, plus All = 4 after High, so a numeric test such as
 * >= Low also matches All.
 */
using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    [System.Serializable]
    public enum AlertSeverity
    {
        [Description("None")]None = 0,
        [Description("Low")]Low = 1,
        [Description("Medium")]Medium = 2,
        [Description("High")]High = 3,
        [Description("All")]All = 4
    }
}
