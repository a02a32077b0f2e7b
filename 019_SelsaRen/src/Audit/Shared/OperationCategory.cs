using System;

namespace SelsaRen.Audit.Shared
{
    /// <summary>
    /// Operation categories
    /// </summary>
    [Serializable]
    public enum OperationCategory : short
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// Data manipulation
        /// </summary>
        Dml = 1,
        /// <summary>
        /// Query
        /// </summary>
        Query,
        /// <summary>
        /// Execute
        /// </summary>
        Execute,
        /// <summary>
        /// Data definition language
        /// </summary>
        Ddl,
        /// <summary>
        /// Security
        /// </summary>
        Security,
        /// <summary>
        /// Error
        /// </summary>
        Error,
        /// <summary>
        /// Warning
        /// </summary>
        Warning,
        /// <summary>
        /// Backup or Restore
        /// </summary>
        BackupRestore
    }
}
