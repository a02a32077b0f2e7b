namespace SelsaRen.Audit.Shared
{
    /// <summary>
    /// Contains some default values for most important configuration values.
    /// </summary>
    public static class DefaultConfigurationValues
    {
        /// <summary>
        /// Default name of master database.
        /// </summary>
        public const string MASTER_DB_NAME = "master";
        /// <summary>
        /// Default name of model database.
        /// </summary>
        public const string MODEL_DB_NAME = "model";
        /// <summary>
        /// Default name of msdb database.
        /// </summary>
        public const string MSDB_DB_NAME = "msdb";
        /// <summary>
        /// Default name of tempdb database.
        /// </summary>
        public const string TEMP_DB_NAME = "tempdb";

        /// <summary>
        /// Central repository connection defaults.
        /// </summary>
        public const string CENTRAL_REPOSITORY_SCHEMA_NAME = "SelsaRen";

        /// <summary>
        /// Tracing/Auditing database name value.
        /// </summary>
        public const string TRACE_AUDITING_DB_NAME = TEMP_DB_NAME;

        /// <summary>
        /// Default value for central repository database name.
        /// </summary>
        public const string CENTRAL_REPOSITORY_DATABASE_DB_NAME = "SelsaRenCrd";
    }
}
