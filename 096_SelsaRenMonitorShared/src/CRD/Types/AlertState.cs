/*
 * Alert states from NotFixed = 0 through KnownIssue = 3, plus All = 4; each member carries its
 * display text in Description.
 */
using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    [System.Serializable]
    public enum AlertState
    {
        [Description("Not fixed")]NotFixed = 0,
        [Description("Ignored")]Ignored = 1,
        [Description("Fixed")]Fixed = 2,
        [Description("Known issue")]KnownIssue = 3,
        [Description("All")]All = 4
    }
}
