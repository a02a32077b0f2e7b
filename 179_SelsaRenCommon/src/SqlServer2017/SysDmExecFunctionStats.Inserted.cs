/*
 * Defines compile-time constants that name the sys.dm_exec_function_stats view and number its 29
 * columns from 1 to 29, so callers can refer to the view and its columns by symbol instead of by
 * literal. The class holds no state and needs no call order. Every member is a const, so each
 * value is copied into the calling code when that code is compiled, and a change here only reaches
 * callers once they are rebuilt.
 */
using System.Dynamic;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecFunctionStatsTraits
    {
        /// <summary>
        /// Holds SCHEMA and NAME, each wrapped in square brackets and joined by a dot, which is SQL
        /// Server's quoted two-part form. If either of those constants changes, this one must be
        /// changed with it.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_exec_function_stats]";
        public const int ID = -515628953;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_function_stats";
        /// <summary>
        /// V is the sys.objects type code for a view.
        /// </summary>
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DATABASE_ID_COLUMN_ID = 1;

        public const int OBJECT_ID_COLUMN_ID = 2;

        public const int TYPE_COLUMN_ID = 3;

        public const int TYPE_DESC_COLUMN_ID = 4;

        public const int SQL_HANDLE_COLUMN_ID = 5;

        public const int PLAN_HANDLE_COLUMN_ID = 6;

        public const int CACHED_TIME_COLUMN_ID = 7;

        public const int LAST_EXECUTION_TIME_COLUMN_ID = 8;

        public const int EXECUTION_COUNT_COLUMN_ID = 9;

        /// <summary>
        /// From here the counters come in runs of four: total, last, min and max. Worker time takes
        /// 10 to 13, and each later metric starts four higher: physical reads at 14, logical writes
        /// at 18, logical reads at 22 and elapsed time at 26, which ends at 29.
        /// </summary>
        public const int TOTAL_WORKER_TIME_COLUMN_ID = 10;

        public const int LAST_WORKER_TIME_COLUMN_ID = 11;

        public const int MIN_WORKER_TIME_COLUMN_ID = 12;

        public const int MAX_WORKER_TIME_COLUMN_ID = 13;

        public const int TOTAL_PHYSICAL_READS_COLUMN_ID = 14;

        public const int LAST_PHYSICAL_READS_COLUMN_ID = 15;

        public const int MIN_PHYSICAL_READS_COLUMN_ID = 16;

        public const int MAX_PHYSICAL_READS_COLUMN_ID = 17;

        public const int TOTAL_LOGICAL_WRITES_COLUMN_ID = 18;

        public const int LAST_LOGICAL_WRITES_COLUMN_ID = 19;

        public const int MIN_LOGICAL_WRITES_COLUMN_ID = 20;

        public const int MAX_LOGICAL_WRITES_COLUMN_ID = 21;

        public const int TOTAL_LOGICAL_READS_COLUMN_ID = 22;

        public const int LAST_LOGICAL_READS_COLUMN_ID = 23;

        public const int MIN_LOGICAL_READS_COLUMN_ID = 24;

        public const int MAX_LOGICAL_READS_COLUMN_ID = 25;

        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 26;

        public const int LAST_ELAPSED_TIME_COLUMN_ID = 27;

        public const int MIN_ELAPSED_TIME_COLUMN_ID = 28;

        public const int MAX_ELAPSED_TIME_COLUMN_ID = 29;

    }
}
