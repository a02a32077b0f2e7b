/*
 * Static const description of [sys].[dm_os_threads]: full name, schema and name, an ID, the type
 * code "V", four false flags, and twenty-six column ordinals. Callers copy the values in when they
 * compile, so edits need a rebuild of the callers. Several column names match those in the
 * schedulers, tasks, nodes and worker local storage classes, but each class numbers them
 * separately.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmOsThreadsTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_threads]";
        public const int ID = -990054276;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_threads";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals run from 1 through 26 with no gaps.
        /// </summary>
        public const int THREAD_ADDRESS_COLUMN_ID = 1;
        /// <summary>
        /// The identifier STARTED_BY_SQLSERVR is spelled this way, and callers must use the same
        /// spelling.
        /// </summary>
        public const int STARTED_BY_SQLSERVR_COLUMN_ID = 2;
        public const int OS_THREAD_ID_COLUMN_ID = 3;
        public const int STATUS_COLUMN_ID = 4;
        public const int INSTRUCTION_ADDRESS_COLUMN_ID = 5;
        public const int CREATION_TIME_COLUMN_ID = 6;
        public const int KERNEL_TIME_COLUMN_ID = 7;
        public const int USERMODE_TIME_COLUMN_ID = 8;
        public const int STACK_BASE_ADDRESS_COLUMN_ID = 9;
        public const int STACK_END_ADDRESS_COLUMN_ID = 10;
        public const int STACK_BYTES_COMMITTED_COLUMN_ID = 11;
        public const int STACK_BYTES_USED_COLUMN_ID = 12;
        public const int AFFINITY_COLUMN_ID = 13;
        public const int PRIORITY_COLUMN_ID = 14;
        public const int LOCALE_COLUMN_ID = 15;
        public const int TOKEN_COLUMN_ID = 16;
        public const int IS_IMPERSONATING_COLUMN_ID = 17;
        public const int IS_WAITING_ON_LOADER_LOCK_COLUMN_ID = 18;
        public const int FIBER_DATA_COLUMN_ID = 19;
        public const int THREAD_HANDLE_COLUMN_ID = 20;
        public const int EVENT_HANDLE_COLUMN_ID = 21;
        /// <summary>
        /// SCHEDULER_ADDRESS is 22 here and 1 in the schedulers class. WORKER_ADDRESS, next, is 23
        /// here and 11 in tasks.
        /// </summary>
        public const int SCHEDULER_ADDRESS_COLUMN_ID = 22;
        public const int WORKER_ADDRESS_COLUMN_ID = 23;
        public const int FIBER_CONTEXT_ADDRESS_COLUMN_ID = 24;
        public const int SELF_ADDRESS_COLUMN_ID = 25;
        /// <summary>
        /// PROCESSOR_GROUP is 26 here, 16 in nodes and 10 in memory nodes.
        /// </summary>
        public const int PROCESSOR_GROUP_COLUMN_ID = 26;
    }
}
