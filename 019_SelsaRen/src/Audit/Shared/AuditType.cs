using System;

namespace SelsaRen.Audit.Shared
{
    /// <summary>
    /// Audit instance type
    /// </summary>
    [Serializable]
    public enum AuditType
    {
        /// <summary>
        /// Advanced (auditing from trace files)
        /// </summary>
		Advanced = 0,
        /// <summary>
        /// Simple (uses server side auditing).
        /// </summary>
		Simple,
    }
}
