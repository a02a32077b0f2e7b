/*
 * Constants that identify the SQL Server 2017 view sys.dm_exec_distributed_request_steps and
 * number its twelve columns 1 to 12.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecDistributedRequestStepsTraits
    {

        public const string FULL_NAME = "[sys].[dm_exec_distributed_request_steps]";
        public const int ID = -206396075;
        public const string SCHEMA  =  "sys";
        public const string NAME  =  "dm_exec_distributed_request_steps";
        public const string TYPE  =  "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// EXECUTION_ID and STEP_INDEX take 1 and 2, the same IDs as in the distributed SQL
        /// request, DMS worker, external operation and external work classes.
        /// </summary>
        public const int EXECUTION_ID_COLUMN_ID = 1;
        public const int STEP_INDEX_COLUMN_ID = 2;
        public const int OPERATION_TYPE_COLUMN_ID = 3;
        public const int DISTRIBUTION_TYPE_COLUMN_ID = 4;
        public const int LOCATION_TYPE_COLUMN_ID = 5;
        /// <summary>
        /// STATUS is 6 here, one more than in the distributed SQL requests class, because that
        /// class places STATUS at 5.
        /// </summary>
        public const int STATUS_COLUMN_ID = 6;
        public const int ERROR_ID_COLUMN_ID = 7;
        public const int START_TIME_COLUMN_ID = 8;
        public const int END_TIME_COLUMN_ID = 9;
        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 10;
        public const int ROW_COUNT_COLUMN_ID = 11;
        /// <summary>
        /// COMMAND ends the list at 12, after ROW_COUNT at 11.
        /// </summary>
        public const int COMMAND_COLUMN_ID = 12;
    }
}
