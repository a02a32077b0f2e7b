namespace SelsaRen.Engine
{
    /// <summary>
    /// The backup type.
    /// </summary>
    public enum BackupType
    {
        /// <summary>
        /// Unknown backup type
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Database backup
        /// </summary>
        Database = 1,
        /// <summary>
        /// Transaction log backup
        /// </summary>
        TransactionLog = 2,
        /// <summary>
        /// File backup
        /// </summary>
        File = 4,
        /// <summary>
        /// Differential database backup
        /// </summary>
        DifferentialDatabase = 5,
        /// <summary>
        /// Differential file backup
        /// </summary>
        DifferentialFile = 6,
        /// <summary>
        /// Partial backup
        /// </summary>
        Partial = 7,
        /// <summary>
        /// Differential partial backup
        /// </summary>
        DifferentialPartial = 8,
    }
}
