/*
 * Supplies constants for the SQL Server catalog view sys.traces: its bracket-quoted full name,
 * schema and view name, identifier -855650752, type code V, four flags all false, and 1-based
 * ordinals for its 18 columns in declaration order. Each is a const, so consumers get the value
 * copied in at their own compile time.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-traces-transact-sql?view=sql-server-ver16
    /// 
    /// Returns one row for each currently running trace.
    /// </summary>
    public static class SysTracesTraits
    {
        public const string FULL_NAME = "[sys].[traces]";
        public const int ID = -855650752;
        public const string SCHEMA = "sys";
        public const string NAME = "traces";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// ID_COLUMN_ID is ordinal 1 of the first column. It is separate from ID, which holds
        /// -855650752 for the view itself, and confusing the two would pass a large negative value
        /// where a column position is expected.
        /// </summary>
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
        /// <summary>
        /// The time columns are not adjacent: STOP_TIME is 5, while START_TIME and LAST_EVENT_TIME
        /// are 15 and 16.
        /// </summary>
        public const int START_TIME_COLUMN_ID = 15;
        public const int LAST_EVENT_TIME_COLUMN_ID = 16;
        public const int EVENT_COUNT_COLUMN_ID = 17;
        public const int DROPPED_EVENT_COUNT_COLUMN_ID = 18;
    }
}
