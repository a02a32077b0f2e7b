namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// Names sys.change_tracking_databases and numbers its six columns 1 to 6.
    /// </summary>
    public static class SysChangeTrackingDatabasesTraits
    {
        public const string FULL_NAME = "[sys].[change_tracking_databases]";
        public const int ID = -258;
        public const string SCHEMA = "sys";
        public const string NAME = "change_tracking_databases";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// DATABASE_ID is the first column.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int IS_AUTO_CLEANUP_ON_COLUMN_ID = 2;
        public const int RETENTION_PERIOD_COLUMN_ID = 3;
        /// <summary>
        /// RETENTION_PERIOD_UNITS at 4 and its description at 5 form a code and text pair after
        /// RETENTION_PERIOD at 3.
        /// </summary>
        public const int RETENTION_PERIOD_UNITS_COLUMN_ID = 4;
        public const int RETENTION_PERIOD_UNITS_DESC_COLUMN_ID = 5;
        public const int MAX_CLEANUP_VERSION_COLUMN_ID = 6;
    }
}
