/*
 * Describes [sys].[dm_exec_distributed_requests] with its name, schema, TYPE V, four false flags
 * and 1-based IDs for its seven columns, SQL_HANDLE through TOTAL_ELAPSED_TIME.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
    public static partial class SysDmExecDistributedRequestsTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_distributed_requests]";
        public const int ID = -541412146;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_distributed_requests";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// EXECUTION_ID is column 2 here, not 1 as in the step-level classes, because SQL_HANDLE
        /// comes first; look the ID up per class instead of assuming a shared position.
        /// </summary>
        public const int SQL_HANDLE_COLUMN_ID = 1;
        public const int EXECUTION_ID_COLUMN_ID = 2;
        public const int STATUS_COLUMN_ID = 3;
        public const int ERROR_ID_COLUMN_ID = 4;
        public const int START_TIME_COLUMN_ID = 5;
        public const int END_TIME_COLUMN_ID = 6;
        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 7;
    }
}
#pragma warning restore 1591
