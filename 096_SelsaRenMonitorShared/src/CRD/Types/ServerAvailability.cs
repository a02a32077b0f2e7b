using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Whether a SQL Server instance answers; the value of the server availability metric.
    /// </summary>
    [System.Serializable]
    public enum ServerAvailability
    {
        [Description("Offline")]Offline = 0,
        [Description("Online")]Online = 1
    }
}
