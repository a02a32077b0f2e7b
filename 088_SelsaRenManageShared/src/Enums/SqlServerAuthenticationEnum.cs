using System.ComponentModel;

namespace SelsaRen.Manage.Shared.Enums
{
    /// <summary>
    /// All possible SQL Server aunthentication options
    /// </summary>
    public enum SqlServerAuthenticationEnum
    {
        /// <summary>
        /// Zero value, so it is the default authentication.
        /// </summary>
        Windows,
        /// <summary>
        /// Description gives the display text; the other members have none.
        /// </summary>
        [Description("SQL Server")]
        SqlServer,
        ActiveDirectoryPassword,
        ActiveDirectoryIntegrated,
        SqlLogin
    }
}
