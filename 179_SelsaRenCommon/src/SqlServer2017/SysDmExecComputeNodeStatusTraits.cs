/*
 * Constants that identify the SQL Server 2017 view sys.dm_exec_compute_node_status: its bracketed
 * and split name, its object ID, view type code V, four false flags, and consecutive IDs 1 to 14
 * for its columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecComputeNodeStatusTraits
    {

        public const string FULL_NAME = "[sys].[dm_exec_compute_node_status]";
        public const int ID = -733506488;
        public const string SCHEMA  =  "sys";
        public const string NAME  =  "dm_exec_compute_node_status";
        public const string TYPE  =  "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// COMPUTE_NODE_ID leads at 1, as in the node list class, and is followed by the three
        /// PROCESS_ identity and memory columns.
        /// </summary>
        public const int COMPUTE_NODE_ID_COLUMN_ID = 1;
        public const int PROCESS_ID_COLUMN_ID = 2;
        public const int PROCESS_NAME_COLUMN_ID = 3;
        public const int ALLOCATED_MEMORY_COLUMN_ID = 4;
        public const int AVAILABLE_MEMORY_COLUMN_ID = 5;
        /// <summary>
        /// The CPU usage pair sits at 6 and 7, ahead of the thread and handle counts at 8 and 9.
        /// </summary>
        public const int PROCESS_CPU_USAGE_COLUMN_ID = 6;
        public const int TOTAL_CPU_USAGE_COLUMN_ID = 7;
        public const int THREAD_COUNT_COLUMN_ID = 8;
        public const int HANDLE_COUNT_COLUMN_ID = 9;
        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 10;
        public const int IS_AVAILABLE_COLUMN_ID = 11;
        public const int SENT_TIME_COLUMN_ID = 12;
        public const int RECEIVED_TIME_COLUMN_ID = 13;
        /// <summary>
        /// Closes the list at 14, so 14 is this view's column count.
        /// </summary>
        public const int ERROR_ID_COLUMN_ID = 14;
    }
}
