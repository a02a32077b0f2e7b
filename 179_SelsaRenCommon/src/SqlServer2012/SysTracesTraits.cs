/*
 * Holds compile-time constants for the view [sys].[traces]: its quoted full name, schema and name,
 * type code, object id, four kind flags that are all false, and the 1-based ordinals of its
 * eighteen columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysTracesTraits
    {
        /// <summary>
        /// FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined by a dot, so
        /// all three must be changed together.
        /// </summary>
        public const string FULL_NAME = "[sys].[traces]";
        public const int ID = -855650752;
        public const string SCHEMA = "sys";
        public const string NAME = "traces";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        // Columns:
        public const int ID_COLUMN_ID = 1;
        public const int STATUS_COLUMN_ID = 2;
        public const int PATH_COLUMN_ID = 3;
        public const int MAX_SIZE_COLUMN_ID = 4;
        public const int STOP_TIME_COLUMN_ID = 5;
        public const int MAX_FILES_COLUMN_ID = 6;
        public const int IS_ROWSET_COLUMN_ID = 7;
        public const int IS_ROLLOVER_COLUMN_ID = 8;
        public const int IS_SHUTDOWN_COLUMN_ID = 9;
        public const int IS_DEFAULT_COLUMN_ID = 10;
        public const int BUFFER_COUNT_COLUMN_ID = 11;
        public const int BUFFER_SIZE_COLUMN_ID = 12;
        public const int FILE_POSITION_COLUMN_ID = 13;
        public const int READER_SPID_COLUMN_ID = 14;
        public const int START_TIME_COLUMN_ID = 15;
        public const int LAST_EVENT_TIME_COLUMN_ID = 16;
        public const int EVENT_COUNT_COLUMN_ID = 17;
        public const int DROPPED_EVENT_COUNT_COLUMN_ID = 18;
    }
}
