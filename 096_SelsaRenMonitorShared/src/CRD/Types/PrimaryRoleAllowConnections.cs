using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Connections an availability replica accepts in the primary role (SQL Server's primary_role_allow_connections).
    /// </summary>
    public enum PrimaryRoleAllowConnections
    {
        [Description("Unknown")] Unknown = 0,
        [Description("All")] All = 2,
        [Description("Read write")] ReadWrite = 3
    }
}
