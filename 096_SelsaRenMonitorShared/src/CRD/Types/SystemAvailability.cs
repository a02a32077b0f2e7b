using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Whether a machine answers; the value of the system availability metric.
    /// </summary>
    [System.Serializable]
    public enum SystemAvailability
    {
        [Description("Offline")]Offline = 0,
        [Description("Online")]Online = 1
    }
}
