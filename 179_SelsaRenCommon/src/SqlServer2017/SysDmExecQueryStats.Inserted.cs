/*
 * Defines compile-time constants that name the sys.dm_exec_query_stats view and number its 72
 * columns from 1 to 72, so callers can select or read columns by symbol instead of by position
 * literal. The class has no state and no methods. All members are const, so their values are baked
 * into each caller at compile time. The ids often differ from those in the function-stats and
 * procedure-stats classes for the same column names, so they must not be mixed.
 */
using System.Dynamic;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecQueryStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_query_stats]";
        public const int ID = -411581074;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_query_stats";
        /// <summary>
        /// V is the sys.objects type code for a view.
        /// </summary>
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// SQL_HANDLE is 1 here, not 5 as in the function-stats and procedure-stats constants. The
        /// statement offsets follow at 2 and 3, and PLAN_HANDLE comes at 5.
        /// </summary>
        public const int SQL_HANDLE_COLUMN_ID = 1;

        public const int STATEMENT_START_OFFSET_COLUMN_ID = 2;

        public const int STATEMENT_END_OFFSET_COLUMN_ID = 3;

        public const int PLAN_GENERATION_NUM_COLUMN_ID = 4;

        public const int PLAN_HANDLE_COLUMN_ID = 5;

        public const int CREATION_TIME_COLUMN_ID = 6;

        public const int LAST_EXECUTION_TIME_COLUMN_ID = 7;

        /// <summary>
        /// EXECUTION_COUNT is 8 here against 9 in the function-stats constants, so a value read by
        /// the wrong class's id lands one column off.
        /// </summary>
        public const int EXECUTION_COUNT_COLUMN_ID = 8;

        /// <summary>
        /// From 9 on, the counters come in runs of four: total, last, min and max. Worker time
        /// takes 9 to 12, physical reads 13 to 16, logical writes 17 to 20, logical reads 21 to 24,
        /// CLR time 25 to 28 and elapsed time 29 to 32.
        /// </summary>
        public const int TOTAL_WORKER_TIME_COLUMN_ID = 9;

        public const int LAST_WORKER_TIME_COLUMN_ID = 10;

        public const int MIN_WORKER_TIME_COLUMN_ID = 11;

        public const int MAX_WORKER_TIME_COLUMN_ID = 12;

        public const int TOTAL_PHYSICAL_READS_COLUMN_ID = 13;

        public const int LAST_PHYSICAL_READS_COLUMN_ID = 14;

        public const int MIN_PHYSICAL_READS_COLUMN_ID = 15;

        public const int MAX_PHYSICAL_READS_COLUMN_ID = 16;

        public const int TOTAL_LOGICAL_WRITES_COLUMN_ID = 17;

        public const int LAST_LOGICAL_WRITES_COLUMN_ID = 18;

        public const int MIN_LOGICAL_WRITES_COLUMN_ID = 19;

        public const int MAX_LOGICAL_WRITES_COLUMN_ID = 20;

        public const int TOTAL_LOGICAL_READS_COLUMN_ID = 21;

        public const int LAST_LOGICAL_READS_COLUMN_ID = 22;

        public const int MIN_LOGICAL_READS_COLUMN_ID = 23;

        public const int MAX_LOGICAL_READS_COLUMN_ID = 24;

        public const int TOTAL_CLR_TIME_COLUMN_ID = 25;

        public const int LAST_CLR_TIME_COLUMN_ID = 26;

        public const int MIN_CLR_TIME_COLUMN_ID = 27;

        public const int MAX_CLR_TIME_COLUMN_ID = 28;

        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 29;

        public const int LAST_ELAPSED_TIME_COLUMN_ID = 30;

        public const int MIN_ELAPSED_TIME_COLUMN_ID = 31;

        public const int MAX_ELAPSED_TIME_COLUMN_ID = 32;

        /// <summary>
        /// The two hash columns at 33 and 34 break the runs of four, so the row counters start at
        /// 35 and end at 38.
        /// </summary>
        public const int QUERY_HASH_COLUMN_ID = 33;

        public const int QUERY_PLAN_HASH_COLUMN_ID = 34;

        public const int TOTAL_ROWS_COLUMN_ID = 35;

        public const int LAST_ROWS_COLUMN_ID = 36;

        public const int MIN_ROWS_COLUMN_ID = 37;

        public const int MAX_ROWS_COLUMN_ID = 38;

        /// <summary>
        /// Two more single columns at 39 and 40 break the pattern again, and the runs of four
        /// resume at 41 with TOTAL_DOP.
        /// </summary>
        public const int STATEMENT_SQL_HANDLE_COLUMN_ID = 39;

        public const int STATEMENT_CONTEXT_ID_COLUMN_ID = 40;

        public const int TOTAL_DOP_COLUMN_ID = 41;

        public const int LAST_DOP_COLUMN_ID = 42;

        public const int MIN_DOP_COLUMN_ID = 43;

        public const int MAX_DOP_COLUMN_ID = 44;

        /// <summary>
        /// Each run here starts four above the one before it: grant at 45, used grant at 49, ideal
        /// grant at 53, reserved threads at 57, used threads at 61, columnstore segment reads at 65
        /// and skips at 69. The last run ends at 72, which is the column count.
        /// </summary>
        public const int TOTAL_GRANT_KB_COLUMN_ID = 45;

        public const int LAST_GRANT_KB_COLUMN_ID = 46;

        public const int MIN_GRANT_KB_COLUMN_ID = 47;

        public const int MAX_GRANT_KB_COLUMN_ID = 48;

        public const int TOTAL_USED_GRANT_KB_COLUMN_ID = 49;

        public const int LAST_USED_GRANT_KB_COLUMN_ID = 50;

        public const int MIN_USED_GRANT_KB_COLUMN_ID = 51;

        public const int MAX_USED_GRANT_KB_COLUMN_ID = 52;

        public const int TOTAL_IDEAL_GRANT_KB_COLUMN_ID = 53;

        public const int LAST_IDEAL_GRANT_KB_COLUMN_ID = 54;

        public const int MIN_IDEAL_GRANT_KB_COLUMN_ID = 55;

        public const int MAX_IDEAL_GRANT_KB_COLUMN_ID = 56;

        public const int TOTAL_RESERVED_THREADS_COLUMN_ID = 57;

        public const int LAST_RESERVED_THREADS_COLUMN_ID = 58;

        public const int MIN_RESERVED_THREADS_COLUMN_ID = 59;

        public const int MAX_RESERVED_THREADS_COLUMN_ID = 60;

        public const int TOTAL_USED_THREADS_COLUMN_ID = 61;

        public const int LAST_USED_THREADS_COLUMN_ID = 62;

        public const int MIN_USED_THREADS_COLUMN_ID = 63;

        public const int MAX_USED_THREADS_COLUMN_ID = 64;

        public const int TOTAL_COLUMNSTORE_SEGMENT_READS_COLUMN_ID = 65;

        public const int LAST_COLUMNSTORE_SEGMENT_READS_COLUMN_ID = 66;

        public const int MIN_COLUMNSTORE_SEGMENT_READS_COLUMN_ID = 67;

        public const int MAX_COLUMNSTORE_SEGMENT_READS_COLUMN_ID = 68;

        public const int TOTAL_COLUMNSTORE_SEGMENT_SKIPS_COLUMN_ID = 69;

        public const int LAST_COLUMNSTORE_SEGMENT_SKIPS_COLUMN_ID = 70;

        public const int MIN_COLUMNSTORE_SEGMENT_SKIPS_COLUMN_ID = 71;

        public const int MAX_COLUMNSTORE_SEGMENT_SKIPS_COLUMN_ID = 72;

    }
}
