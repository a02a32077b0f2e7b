namespace SelsaRen.Monitor.Core.Sources
{
    /// <summary>
    /// Describes the SQL Server source types
    /// </summary>
    public enum SourceType
    {
        /// <summary>
        /// The source represents a group of resources - machine, server and database
        /// </summary>
        Group,
        /// <summary>
        /// The source represents a machine (i.e. computer)
        /// </summary>
        Machine,
        /// <summary>
        /// The source represents an instance of SQL Server
        /// </summary>
        Server,
        /// <summary>
        /// The source represents a database
        /// </summary>
        Database,
        /// <summary>
        /// The source represents a physical partition on a file system.
        /// </summary>
        Device,
        /// <summary>
        /// The source represents indexes on database tables.
        /// </summary>
        Index,
        /// <summary>
        /// The source represents an availability replica from an availability replication.
        /// </summary>
        AvailabilityReplica,
        /// <summary>
        /// The source represents an availability database from an availability replication.
        /// </summary>
        AvailabilityDatabase,
        WindowsMachine = Machine,
        WMI = Device,
    }
}
