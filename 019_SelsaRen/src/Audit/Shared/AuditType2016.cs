using System;

namespace SelsaRen.Audit.Shared
{
    /// <summary>
    /// Audit instance type
    /// </summary>
    [Serializable]
    public enum AuditType2016
    {
        /// <summary>
        /// Not Set
        /// </summary>
        NotSet = 0,
        /// <summary>
        /// Root
        /// </summary>
        Root = 1,
        /// <summary>
        /// Advanced (auditing from trace files)
        /// </summary>
        Advanced = 2,
        /// <summary>
        /// Simple (uses server side auditing).
        /// </summary>
        Simple = 3       
    }
}
