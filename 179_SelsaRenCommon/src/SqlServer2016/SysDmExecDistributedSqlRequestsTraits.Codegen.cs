/*
 * Constants naming [sys].[dm_exec_distributed_sql_requests] and numbering its 12 columns from 1,
 * the first two being the execution and step columns that the distributed request steps class also
 * puts at 1 and 2.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
    public static partial class SysDmExecDistributedSqlRequestsTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_distributed_sql_requests]";
        public const int ID = -272238489;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_distributed_sql_requests";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int EXECUTION_ID_COLUMN_ID = 1;
        public const int STEP_INDEX_COLUMN_ID = 2;
        /// <summary>
        /// COMPUTE_NODE_ID and DISTRIBUTION_ID sit at 3 and 4, between the step index and STATUS,
        /// so STATUS here is 5 rather than the 6 used in the request steps class.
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
        /// SPID comes just before COMMAND, which closes the list at 12.
        /// </summary>
        public const int SPID_COLUMN_ID = 11;
        public const int COMMAND_COLUMN_ID = 12;
    }
}
#pragma warning restore 1591
