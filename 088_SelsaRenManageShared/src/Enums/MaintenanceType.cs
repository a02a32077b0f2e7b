using System;

namespace SelsaRen.Manage.Shared.Enums
{
    /// <summary>
    /// The list of all possible maintenance jobs
    /// </summary>
    [Flags]
    public enum MaintenanceType
    {
        /// <summary>
        /// Bit flags that may be combined; Healthcheck | Snapshot gives 5.
        /// </summary>
        None = 0,
        Healthcheck = 1,
        Comparison = 2,
        Snapshot = 4,
        Documentation = 8
    }
}
