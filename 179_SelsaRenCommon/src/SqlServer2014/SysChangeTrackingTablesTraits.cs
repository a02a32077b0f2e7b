/*
 * Gives the sys.change_tracking_tables view a fixed name and numbers its five columns from 1.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysChangeTrackingTablesTraits
    {
        public const string FULL_NAME = "[sys].[change_tracking_tables]";
        public const int ID = -499;
        public const string SCHEMA = "sys";
        public const string NAME = "change_tracking_tables";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// OBJECT_ID is first, as in SysAllSqlModulesTraits and SysAssemblyModulesTraits, and the
        /// three version columns follow at 3, 4 and 5.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int IS_TRACK_COLUMNS_UPDATED_ON_COLUMN_ID = 2;
        public const int MIN_VALID_VERSION_COLUMN_ID = 3;
        public const int BEGIN_VERSION_COLUMN_ID = 4;
        public const int CLEANUP_VERSION_COLUMN_ID = 5;
    }
}
