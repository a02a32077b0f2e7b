/*
 * Describes [sys].[dm_os_nodes] with const values: its full name and its parts, an ID, the type
 * code "V", four flags, and sixteen column ordinals. Several of its column names also appear in
 * other classes in this namespace with different numbers.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmOsNodesTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_nodes]";
        public const int ID = -469313267;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_nodes";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Ordinals go from 1 to 16 without gaps. The last, PROCESSOR_GROUP, is 16 here, 10 in
        /// memory nodes and 26 in threads.
        /// </summary>
        public const int NODE_ID_COLUMN_ID = 1;
        public const int NODE_STATE_DESC_COLUMN_ID = 2;
        /// <summary>
        /// MEMORY_OBJECT_ADDRESS is 3 here and 22 in the schedulers class. MEMORY_CLERK_ADDRESS is
        /// 4 here and 1 in the memory clerks class.
        /// </summary>
        public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 3;
        public const int MEMORY_CLERK_ADDRESS_COLUMN_ID = 4;
        public const int IO_COMPLETION_WORKER_ADDRESS_COLUMN_ID = 5;
        /// <summary>
        /// MEMORY_NODE_ID is 6 here, which is a different ordinal from the one in any other class
        /// that uses the name.
        /// </summary>
        public const int MEMORY_NODE_ID_COLUMN_ID = 6;
        public const int CPU_AFFINITY_MASK_COLUMN_ID = 7;
        public const int ONLINE_SCHEDULER_COUNT_COLUMN_ID = 8;
        public const int IDLE_SCHEDULER_COUNT_COLUMN_ID = 9;
        public const int ACTIVE_WORKER_COUNT_COLUMN_ID = 10;
        public const int AVG_LOAD_BALANCE_COLUMN_ID = 11;
        public const int TIMER_TASK_AFFINITY_MASK_COLUMN_ID = 12;
        public const int PERMANENT_TASK_AFFINITY_MASK_COLUMN_ID = 13;
        public const int RESOURCE_MONITOR_STATE_COLUMN_ID = 14;
        public const int ONLINE_SCHEDULER_MASK_COLUMN_ID = 15;
        public const int PROCESSOR_GROUP_COLUMN_ID = 16;
    }
}
