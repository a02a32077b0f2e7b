/*
 * Constants that identify the SQL Server 2017 view sys.dm_exec_distributed_requests and give its
 * seven columns IDs 1 to 7.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecDistributedRequestsTraits
    {

        public const string FULL_NAME = "[sys].[dm_exec_distributed_requests]";
        public const int ID = -541412146;
        public const string SCHEMA  =  "sys";
        public const string NAME  =  "dm_exec_distributed_requests";
        public const string TYPE  =  "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// SQL_HANDLE comes first, which pushes EXECUTION_ID to 2 rather than the 1 it has in the
        /// step and SQL request classes.
        /// </summary>
        public const int SQL_HANDLE_COLUMN_ID = 1;
        public const int EXECUTION_ID_COLUMN_ID = 2;
        public const int STATUS_COLUMN_ID = 3;
        public const int ERROR_ID_COLUMN_ID = 4;
        /// <summary>
        /// The start time, end time and total elapsed time are consecutive at 5 to 7.
        /// </summary>
        public const int START_TIME_COLUMN_ID = 5;
        public const int END_TIME_COLUMN_ID = 6;
        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 7;
    }
}
