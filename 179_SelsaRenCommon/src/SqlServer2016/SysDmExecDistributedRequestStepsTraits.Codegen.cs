/*
 * Holds the schema, name, type code V and flag constants for
 * [sys].[dm_exec_distributed_request_steps], followed by 1-based IDs for its 12 columns in order,
 * EXECUTION_ID first and COMMAND last.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
    public static partial class SysDmExecDistributedRequestStepsTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_distributed_request_steps]";
        public const int ID = -206396075;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_distributed_request_steps";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// EXECUTION_ID and STEP_INDEX take IDs 1 and 2 here, as they also do in the distributed
        /// SQL requests and DMS workers classes, but each class defines its own constants, so use
        /// the one that matches the object being read.
        /// </summary>
        public const int EXECUTION_ID_COLUMN_ID = 1;
        public const int STEP_INDEX_COLUMN_ID = 2;
        public const int OPERATION_TYPE_COLUMN_ID = 3;
        public const int DISTRIBUTION_TYPE_COLUMN_ID = 4;
        public const int LOCATION_TYPE_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
        public const int ERROR_ID_COLUMN_ID = 7;
        public const int START_TIME_COLUMN_ID = 8;
        public const int END_TIME_COLUMN_ID = 9;
        public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 10;
        public const int ROW_COUNT_COLUMN_ID = 11;
        public const int COMMAND_COLUMN_ID = 12;
    }
}
#pragma warning restore 1591
