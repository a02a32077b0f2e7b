using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// State of the SQL Server Agent service; the value of the agent status metric.
    /// </summary>
    [System.Serializable]
    public enum ServerAgentStatus
    {
        [Description("Stopped")]Stopped = 0,
        [Description("Running")]Running = 1,
        [Description("N/A")]NA = 1000
    }
}
