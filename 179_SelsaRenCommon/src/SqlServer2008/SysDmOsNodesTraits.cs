/*
 * Constants describing the view [sys].[dm_os_nodes]: bracketed full name, schema and name, type
 * code "V", and fourteen column positions numbered 1 to 14 in declaration order.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysDmOsNodesTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_nodes]";
        /// <summary>
        /// A fixed negative number stored as written; no code in this class derives or checks it.
        /// </summary>
        public const int ID = -469313267;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_os_nodes";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int NODE_ID_COLUMN_ID = 1;
        public const int NODE_STATE_DESC_COLUMN_ID = 2;
        public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 3;
        public const int MEMORY_CLERK_ADDRESS_COLUMN_ID = 4;
        public const int IO_COMPLETION_WORKER_ADDRESS_COLUMN_ID = 5;
        public const int MEMORY_NODE_ID_COLUMN_ID = 6;
        public const int CPU_AFFINITY_MASK_COLUMN_ID = 7;
        public const int ONLINE_SCHEDULER_COUNT_COLUMN_ID = 8;
        public const int IDLE_SCHEDULER_COUNT_COLUMN_ID = 9;
        public const int ACTIVE_WORKER_COUNT_COLUMN_ID = 10;
        public const int AVG_LOAD_BALANCE_COLUMN_ID = 11;
        public const int TIMER_TASK_AFFINITY_MASK_COLUMN_ID = 12;
        public const int PERMANENT_TASK_AFFINITY_MASK_COLUMN_ID = 13;
        /// <summary>
        /// The last position, 14, equals the column count since numbering starts at 1 and skips
        /// none. Being const, it is copied into callers at compile time.
        /// </summary>
        public const int RESOURCE_MONITOR_STATE_COLUMN_ID = 14;
    }
}
