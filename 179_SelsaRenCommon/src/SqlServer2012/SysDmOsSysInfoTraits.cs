/*
 * Compile-time description of [sys].[dm_os_sys_info]: its bracketed full name and parts, an ID,
 * the type code "V", four false flags, and twenty-seven column ordinals, which is the most of any
 * class in this namespace. Callers copy every value in when they compile, so renumbering a column
 * has no effect until they are rebuilt. The class has no methods or state, only the constants.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmOsSysInfoTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_sys_info]";
        public const int ID = -215103612;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_sys_info";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals run from 1 (CPU_TICKS) through 27 (VIRTUAL_MACHINE_TYPE_DESC) without gaps.
        /// </summary>
        public const int CPU_TICKS_COLUMN_ID = 1;
        public const int MS_TICKS_COLUMN_ID = 2;
        public const int CPU_COUNT_COLUMN_ID = 3;
        public const int HYPERTHREAD_RATIO_COLUMN_ID = 4;
        public const int PHYSICAL_MEMORY_KB_COLUMN_ID = 5;
        public const int VIRTUAL_MEMORY_KB_COLUMN_ID = 6;
        public const int COMMITTED_KB_COLUMN_ID = 7;
        public const int COMMITTED_TARGET_KB_COLUMN_ID = 8;
        public const int VISIBLE_TARGET_KB_COLUMN_ID = 9;
        public const int STACK_SIZE_IN_BYTES_COLUMN_ID = 10;
        public const int OS_QUANTUM_COLUMN_ID = 11;
        public const int OS_ERROR_MODE_COLUMN_ID = 12;
        public const int OS_PRIORITY_CLASS_COLUMN_ID = 13;
        public const int MAX_WORKERS_COUNT_COLUMN_ID = 14;
        public const int SCHEDULER_COUNT_COLUMN_ID = 15;
        public const int SCHEDULER_TOTAL_COUNT_COLUMN_ID = 16;
        public const int DEADLOCK_MONITOR_SERIAL_NUMBER_COLUMN_ID = 17;
        /// <summary>
        /// SQLSERVER_START_TIME_MS_TICKS (18) and SQLSERVER_START_TIME (19) are separate columns
        /// with adjacent ordinals.
        /// </summary>
        public const int SQLSERVER_START_TIME_MS_TICKS_COLUMN_ID = 18;
        public const int SQLSERVER_START_TIME_COLUMN_ID = 19;
        /// <summary>
        /// Each _DESC column directly follows its code column: AFFINITY_TYPE 20 and 21, TIME_SOURCE
        /// 24 and 25, VIRTUAL_MACHINE_TYPE 26 and 27.
        /// </summary>
        public const int AFFINITY_TYPE_COLUMN_ID = 20;
        public const int AFFINITY_TYPE_DESC_COLUMN_ID = 21;
        public const int PROCESS_KERNEL_TIME_MS_COLUMN_ID = 22;
        public const int PROCESS_USER_TIME_MS_COLUMN_ID = 23;
        public const int TIME_SOURCE_COLUMN_ID = 24;
        public const int TIME_SOURCE_DESC_COLUMN_ID = 25;
        public const int VIRTUAL_MACHINE_TYPE_COLUMN_ID = 26;
        public const int VIRTUAL_MACHINE_TYPE_DESC_COLUMN_ID = 27;
    }
}
