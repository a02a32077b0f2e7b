/*
 * Gives compile-time constants for the [sys].[dm_os_schedulers] view: its quoted name, object id,
 * schema, name, type code and flags, and the numbers of its twenty-four columns, the longest list
 * in this set.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class SysDmOsSchedulersTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_schedulers]";
        public const int ID = -1009023505;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_schedulers";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// SCHEDULER_ADDRESS at 1 and SCHEDULER_ID at 3 are different columns, with PARENT_NODE_ID
        /// between them.
        /// </summary>
        public const int SCHEDULER_ADDRESS_COLUMN_ID = 1;
        public const int PARENT_NODE_ID_COLUMN_ID = 2;
        public const int SCHEDULER_ID_COLUMN_ID = 3;
        public const int CPU_ID_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int IS_ONLINE_COLUMN_ID = 6;
        public const int IS_IDLE_COLUMN_ID = 7;
        public const int PREEMPTIVE_SWITCHES_COUNT_COLUMN_ID = 8;
        public const int CONTEXT_SWITCHES_COUNT_COLUMN_ID = 9;
        public const int IDLE_SWITCHES_COUNT_COLUMN_ID = 10;
        public const int CURRENT_TASKS_COUNT_COLUMN_ID = 11;
        public const int RUNNABLE_TASKS_COUNT_COLUMN_ID = 12;
        public const int CURRENT_WORKERS_COUNT_COLUMN_ID = 13;
        /// <summary>
        /// ACTIVE_WORKERS_COUNT is column 14 here. The nodes class has ACTIVE_WORKER_COUNT,
        /// singular, at 10, and this class also has ACTIVE_WORKER_ADDRESS at 21, so check the exact
        /// name before using one.
        /// </summary>
        public const int ACTIVE_WORKERS_COUNT_COLUMN_ID = 14;
        public const int WORK_QUEUE_COUNT_COLUMN_ID = 15;
        public const int PENDING_DISK_IO_COUNT_COLUMN_ID = 16;
        public const int LOAD_FACTOR_COLUMN_ID = 17;
        public const int YIELD_COUNT_COLUMN_ID = 18;
        public const int LAST_TIMER_ACTIVITY_COLUMN_ID = 19;
        public const int FAILED_TO_CREATE_WORKER_COLUMN_ID = 20;
        public const int ACTIVE_WORKER_ADDRESS_COLUMN_ID = 21;
        public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 22;
        public const int TASK_MEMORY_OBJECT_ADDRESS_COLUMN_ID = 23;
        /// <summary>
        /// QUANTUM_LENGTH_US is the last column, at 24, so an added column would take 25.
        /// </summary>
        public const int QUANTUM_LENGTH_US_COLUMN_ID = 24;
    }
}
