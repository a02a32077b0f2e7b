/*
 * Holds default folder names, log file names, database names and the server name used for
 * configuration. Each value is a compile-time constant, so it is copied into any assembly that
 * uses it.
 */
namespace SelsaRen.Comply.Shared
{
    public static class DefaultConfigurationValues
    {
        public const string INSTANCE_LOG_SUBFOLDER = "LOG";
        public const string INSTANCE_LOG_FILENAME = "SelsaRen.Audit.Service.log";
        public const string ACTIVE_TRACES_DEFAULT_DIR = "ActiveTraces";
        public const string PACKAGES_DEFAULT_DIR = "Packages";
        public const string RECEIVED_PACKAGES_DEFAULT_DIR = "ReceivedPackages";
        public const string RECEIVING_PACKAGES_DEFAULT_DIR = "ReceivingPackages";
        public const string QUARANTINED_FILES_DEFAULT_DIR = "Quarantine";
        /// <summary>
        /// TRACE_AUDITING_DB_NAME and TEMP_DB_NAME have the same value, so both names refer to the
        /// same database.
        /// </summary>
        public const string TRACE_AUDITING_DB_NAME = "tempdb";
        public const string CENTRAL_REPOSITORY_DATABASE_DB_NAME = "SelsaRenCrd";
        public const string CENTRAL_REPOSITORY_SCHEMA_NAME = "SelsaRen";
        public const string MASTER_DB_NAME = "master";
        public const string MODEL_DB_NAME = "model";
        public const string MSDB_DB_NAME = "msdb";
        public const string TEMP_DB_NAME = "tempdb";
        /// <summary>
        /// "(local)" is the SQL Server alias for the default instance on the local machine.
        /// </summary>
        public const string SERVER_NAME_DEFAULT = "(local)";
    }
}
