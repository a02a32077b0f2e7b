/*
 * Constants that identify the SQL Server 2017 view sys.dm_exec_dms_workers: its bracketed and
 * split name, its object ID, view type code V, four false flags, and IDs 1 to 22 for its columns
 * in order.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecDmsWorkersTraits
    {

        public const string FULL_NAME = "[sys].[dm_exec_dms_workers]";
        public const int ID = -180698920;
        public const string SCHEMA  =  "sys";
        public const string NAME  =  "dm_exec_dms_workers";
        public const string TYPE  =  "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// EXECUTION_ID, STEP_INDEX and DMS_STEP_INDEX take 1 to 3, the same three IDs as in the
        /// external work class.
        /// </summary>
        public const int EXECUTION_ID_COLUMN_ID = 1;
        public const int STEP_INDEX_COLUMN_ID = 2;
        public const int DMS_STEP_INDEX_COLUMN_ID = 3;
        public const int COMPUTE_NODE_ID_COLUMN_ID = 4;
        public const int DISTRIBUTION_ID_COLUMN_ID = 5;
        public const int TYPE_COLUMN_ID = 6;
        public const int STATUS_COLUMN_ID = 7;
        /// <summary>
        /// The throughput and processed counters fill 8 to 10 (bytes per second, bytes, rows).
        /// </summary>
        public const int BYTES_PER_SEC_COLUMN_ID = 8;
        public const int BYTES_PROCESSED_COLUMN_ID = 9;
        public const int ROWS_PROCESSED_COLUMN_ID = 10;
        /// <summary>
        /// The time columns run from START_TIME at 11 to QUERY_TIME at 15.
        /// </summary>
        public const int START_TIME_COLUMN_ID = 11;
        public const int END_TIME_COLUMN_ID = 12;
        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 13;
        public const int CPU_TIME_COLUMN_ID = 14;
        public const int QUERY_TIME_COLUMN_ID = 15;
        public const int BUFFERS_AVAILABLE_COLUMN_ID = 16;
        /// <summary>
        /// DMS_CPID and SQL_SPID are adjacent at 17 and 18.
        /// </summary>
        public const int DMS_CPID_COLUMN_ID = 17;
        public const int SQL_SPID_COLUMN_ID = 18;
        public const int ERROR_ID_COLUMN_ID = 19;
        /// <summary>
        /// SOURCE_INFO and DESTINATION_INFO take 20 and 21, and COMMAND is last at 22.
        /// </summary>
        public const int SOURCE_INFO_COLUMN_ID = 20;
        public const int DESTINATION_INFO_COLUMN_ID = 21;
        public const int COMMAND_COLUMN_ID = 22;
    }
}
