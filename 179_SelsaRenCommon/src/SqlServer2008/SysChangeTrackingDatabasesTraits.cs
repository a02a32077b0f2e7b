/*
 * Names the sys.change_tracking_databases view and its five column positions.
 */
namespace SelsaRen.Common.SqlServer2008
{
    // sys.system_views

    public static class SysChangeTrackingDatabasesTraits
    {
        public const string FULL_NAME = "[sys].[change_tracking_databases]";
        public const int ID = -257;
        public const string SCHEMA = "sys";
        public const string NAME = "change_tracking_databases";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The leading column here is DATABASE_ID, not the OBJECT_ID that
        /// SysChangeTrackingTablesTraits starts with.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int IS_AUTO_CLEANUP_ON_COLUMN_ID = 2;
        /// <summary>
        /// RETENTION_PERIOD, its units and the units description occupy 3 to 5, in that order.
        /// </summary>
        public const int RETENTION_PERIOD_COLUMN_ID = 3;
        public const int RETENTION_PERIOD_UNITS_COLUMN_ID = 4;
        public const int RETENTION_PERIOD_UNITS_DESC_COLUMN_ID = 5;
    }
}
