/*
 * Provides the identity constants of [sys].[dm_exec_query_profiles] and 1-based IDs for its 35
 * columns. The columns fall into groups: request keys and handles, operator and thread, row
 * counters, timings, object keys, then I/O counters.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
    public static partial class SysDmExecQueryProfilesTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_query_profiles]";
        public const int ID = -994514904;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_query_profiles";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int SESSION_ID_COLUMN_ID = 1;
        public const int REQUEST_ID_COLUMN_ID = 2;
        public const int SQL_HANDLE_COLUMN_ID = 3;
        public const int PLAN_HANDLE_COLUMN_ID = 4;
        /// <summary>
        /// PHYSICAL_OPERATOR_NAME at 5 and NODE_ID at 6 come before THREAD_ID and TASK_ADDRESS.
        /// </summary>
        public const int PHYSICAL_OPERATOR_NAME_COLUMN_ID = 5;
        public const int NODE_ID_COLUMN_ID = 6;
        public const int THREAD_ID_COLUMN_ID = 7;
        public const int TASK_ADDRESS_COLUMN_ID = 8;
        /// <summary>
        /// The row counters from ROW_COUNT through ESTIMATE_ROW_COUNT take IDs 9 to 13.
        /// </summary>
        public const int ROW_COUNT_COLUMN_ID = 9;
        public const int REWIND_COUNT_COLUMN_ID = 10;
        public const int REBIND_COUNT_COLUMN_ID = 11;
        public const int END_OF_SCAN_COUNT_COLUMN_ID = 12;
        public const int ESTIMATE_ROW_COUNT_COLUMN_ID = 13;
        /// <summary>
        /// The six time columns from FIRST_ACTIVE_TIME to CLOSE_TIME are 14 to 19, followed by
        /// ELAPSED_TIME_MS at 20 and CPU_TIME_MS at 21.
        /// </summary>
        public const int FIRST_ACTIVE_TIME_COLUMN_ID = 14;
        public const int LAST_ACTIVE_TIME_COLUMN_ID = 15;
        public const int OPEN_TIME_COLUMN_ID = 16;
        public const int FIRST_ROW_TIME_COLUMN_ID = 17;
        public const int LAST_ROW_TIME_COLUMN_ID = 18;
        public const int CLOSE_TIME_COLUMN_ID = 19;
        public const int ELAPSED_TIME_MS_COLUMN_ID = 20;
        public const int CPU_TIME_MS_COLUMN_ID = 21;
        /// <summary>
        /// DATABASE_ID, OBJECT_ID and INDEX_ID at 22 to 24 separate the timings from the I/O
        /// counters.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 22;
        public const int OBJECT_ID_COLUMN_ID = 23;
        public const int INDEX_ID_COLUMN_ID = 24;
        /// <summary>
        /// The I/O counters run from SCAN_COUNT at 25 to ACTUAL_READ_ROW_COUNT at 35. The three LOB
        /// counters at 30 to 32 mirror the logical, physical and read-ahead counters at 26 to 28,
        /// each exactly 4 higher.
        /// </summary>
        public const int SCAN_COUNT_COLUMN_ID = 25;
        public const int LOGICAL_READ_COUNT_COLUMN_ID = 26;
        public const int PHYSICAL_READ_COUNT_COLUMN_ID = 27;
        public const int READ_AHEAD_COUNT_COLUMN_ID = 28;
        public const int WRITE_PAGE_COUNT_COLUMN_ID = 29;
        public const int LOB_LOGICAL_READ_COUNT_COLUMN_ID = 30;
        public const int LOB_PHYSICAL_READ_COUNT_COLUMN_ID = 31;
        public const int LOB_READ_AHEAD_COUNT_COLUMN_ID = 32;
        public const int SEGMENT_READ_COUNT_COLUMN_ID = 33;
        public const int SEGMENT_SKIP_COUNT_COLUMN_ID = 34;
        public const int ACTUAL_READ_ROW_COUNT_COLUMN_ID = 35;
    }
}
#pragma warning restore 1591
