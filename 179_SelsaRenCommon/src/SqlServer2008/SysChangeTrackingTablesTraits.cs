/*
 * Names the sys.change_tracking_tables view and its five column positions, 1 to 5.
 */
namespace SelsaRen.Common.SqlServer2008
{
    // sys.system_views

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

        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int IS_TRACK_COLUMNS_UPDATED_ON_COLUMN_ID = 2;
        /// <summary>
        /// The three version columns, MIN_VALID, BEGIN and CLEANUP, take 3 to 5, after the
        /// IS_TRACK_COLUMNS_UPDATED_ON flag at 2.
        /// </summary>
        public const int MIN_VALID_VERSION_COLUMN_ID = 3;
        public const int BEGIN_VERSION_COLUMN_ID = 4;
        public const int CLEANUP_VERSION_COLUMN_ID = 5;
    }
}
