using System.ComponentModel;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Connections an availability replica accepts in the secondary role (SQL Server's secondary_role_allow_connections).
    /// </summary>
    public enum SecondaryRoleAllowConnections
    {
        [Description("No")] No = 0,
        [Description("Read only")] ReadOnly = 1,
        [Description("All")] All = 2,
        [Description("Unknown")] Unknown = 3
    }
}
