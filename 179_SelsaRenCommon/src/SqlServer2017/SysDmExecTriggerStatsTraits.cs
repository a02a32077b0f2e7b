/*
 * Compile-time description of the view [sys].[dm_exec_trigger_stats]: its bracketed and split
 * names, type code "V", four flags that are all false, and ordinals for its 29 columns. Being
 * const, the values can appear in switch labels and attribute arguments, and they are copied into
 * callers at compile time.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmExecTriggerStatsTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_trigger_stats]";

        public const int ID = -244284919;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_exec_trigger_stats";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals 1 to 9 cover identity, handles and timing. From 10 on, each measured quantity
        /// takes four consecutive slots in TOTAL, LAST, MIN, MAX order.
        /// </summary>
        public const Int32 DATABASE_ID_COLUMN_ID = 1;

        public const Int32 OBJECT_ID_COLUMN_ID = 2;

        public const Int32 TYPE_COLUMN_ID = 3;

        public const Int32 TYPE_DESC_COLUMN_ID = 4;

        public const Int32 SQL_HANDLE_COLUMN_ID = 5;

        public const Int32 PLAN_HANDLE_COLUMN_ID = 6;

        public const Int32 CACHED_TIME_COLUMN_ID = 7;

        public const Int32 LAST_EXECUTION_TIME_COLUMN_ID = 8;

        public const Int32 EXECUTION_COUNT_COLUMN_ID = 9;

        /// <summary>
        /// Within each group of four, the slot is the group's TOTAL ordinal plus 0 for TOTAL, 1 for
        /// LAST, 2 for MIN and 3 for MAX. For worker time, 10 + 2 = 12 gives MIN.
        /// </summary>
        public const Int32 TOTAL_WORKER_TIME_COLUMN_ID = 10;

        public const Int32 LAST_WORKER_TIME_COLUMN_ID = 11;

        public const Int32 MIN_WORKER_TIME_COLUMN_ID = 12;

        public const Int32 MAX_WORKER_TIME_COLUMN_ID = 13;

        public const Int32 TOTAL_PHYSICAL_READS_COLUMN_ID = 14;

        public const Int32 LAST_PHYSICAL_READS_COLUMN_ID = 15;

        public const Int32 MIN_PHYSICAL_READS_COLUMN_ID = 16;

        public const Int32 MAX_PHYSICAL_READS_COLUMN_ID = 17;

        public const Int32 TOTAL_LOGICAL_WRITES_COLUMN_ID = 18;

        public const Int32 LAST_LOGICAL_WRITES_COLUMN_ID = 19;

        public const Int32 MIN_LOGICAL_WRITES_COLUMN_ID = 20;

        public const Int32 MAX_LOGICAL_WRITES_COLUMN_ID = 21;

        public const Int32 TOTAL_LOGICAL_READS_COLUMN_ID = 22;

        public const Int32 LAST_LOGICAL_READS_COLUMN_ID = 23;

        public const Int32 MIN_LOGICAL_READS_COLUMN_ID = 24;

        public const Int32 MAX_LOGICAL_READS_COLUMN_ID = 25;

        public const Int32 TOTAL_ELAPSED_TIME_COLUMN_ID = 26;

        public const Int32 LAST_ELAPSED_TIME_COLUMN_ID = 27;

        public const Int32 MIN_ELAPSED_TIME_COLUMN_ID = 28;

        /// <summary>
        /// MAX_ELAPSED_TIME closes the last group of four: 26 + 3 = 29, the highest ordinal.
        /// </summary>
        public const Int32 MAX_ELAPSED_TIME_COLUMN_ID = 29;
    }
}
