/*
 * Constants that identify the SQL Server 2017 view sys.dm_exec_compute_node_errors and give its
 * nine columns IDs 1 to 9.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecComputeNodeErrorsTraits
    {

        public const string FULL_NAME = "[sys].[dm_exec_compute_node_errors]";
        public const int ID = -187256606;
        public const string SCHEMA  =  "sys";
        public const string NAME  =  "dm_exec_compute_node_errors";
        public const string TYPE  =  "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// ERROR_ID leads at 1 here, but the node status class puts its ERROR_ID last at 14.
        /// </summary>
        public const int ERROR_ID_COLUMN_ID = 1;
        public const int SOURCE_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int CREATE_TIME_COLUMN_ID = 4;
        /// <summary>
        /// COMPUTE_NODE_ID is 5 here but 1 in the node status and node list classes, so look each
        /// ID up in its own class.
        /// </summary>
        public const int COMPUTE_NODE_ID_COLUMN_ID = 5;
        public const int EXECUTION_ID_COLUMN_ID = 6;
        public const int SPID_COLUMN_ID = 7;
        public const int THREAD_ID_COLUMN_ID = 8;
        public const int DETAILS_COLUMN_ID = 9;
    }
}
