using System.ComponentModel;

namespace SelsaRen.Manage.Shared.Enums
{
    /// <summary>
    /// All possible server types for a server comparison
    /// </summary>
    public enum ComparisonServerTypeEnum
    {
        /// <summary>
        /// Description gives the display text for the comparison source.
        /// </summary>
        [Description("SQL Server")]
        SQLServer,
        /// <summary>
        /// Member name and Description text differ.
        /// </summary>
        [Description("SQL Server snapshot")]
        Snapshot
    }
}
