/*
 * Constants that identify the SQL Server 2017 view sys.dm_exec_distributed_sql_requests and number
 * its twelve columns 1 to 12 with no gaps.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecDistributedSqlRequestsTraits
    {

        public const string FULL_NAME = "[sys].[dm_exec_distributed_sql_requests]";
        public const int ID = -272238489;
        public const string SCHEMA  =  "sys";
        public const string NAME  =  "dm_exec_distributed_sql_requests";
        public const string TYPE  =  "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The step keys EXECUTION_ID and STEP_INDEX take 1 and 2, matching the request steps
        /// class.
        /// </summary>
        public const int EXECUTION_ID_COLUMN_ID = 1;
        public const int STEP_INDEX_COLUMN_ID = 2;
        /// <summary>
        /// COMPUTE_NODE_ID and DISTRIBUTION_ID at 3 and 4 sit between the step keys and STATUS, so
        /// STATUS is 5 here against 6 in the request steps class.
        /// </summary>
        public const int COMPUTE_NODE_ID_COLUMN_ID = 3;
        public const int DISTRIBUTION_ID_COLUMN_ID = 4;
        public const int STATUS_COLUMN_ID = 5;
        public const int ERROR_ID_COLUMN_ID = 6;
        public const int START_TIME_COLUMN_ID = 7;
        public const int END_TIME_COLUMN_ID = 8;
        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 9;
        public const int ROW_COUNT_COLUMN_ID = 10;
        /// <summary>
        /// SPID at 11 and COMMAND at 12 close the list.
        /// </summary>
        public const int SPID_COLUMN_ID = 11;
        public const int COMMAND_COLUMN_ID = 12;
    }
}
