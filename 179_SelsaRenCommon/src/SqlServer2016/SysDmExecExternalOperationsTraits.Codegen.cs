/*
 * Names [sys].[dm_exec_external_operations] and numbers its six columns from 1: the execution and
 * step columns first, then operation type and name, then the two progress columns.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
    public static partial class SysDmExecExternalOperationsTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_external_operations]";
        public const int ID = -419725127;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_external_operations";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int EXECUTION_ID_COLUMN_ID = 1;
        public const int STEP_INDEX_COLUMN_ID = 2;
        public const int OPERATION_TYPE_COLUMN_ID = 3;
        public const int OPERATION_NAME_COLUMN_ID = 4;
        /// <summary>
        /// MAP_PROGRESS and REDUCE_PROGRESS take the last two IDs, 5 and 6.
        /// </summary>
        public const int MAP_PROGRESS_COLUMN_ID = 5;
        public const int REDUCE_PROGRESS_COLUMN_ID = 6;
    }
}
#pragma warning restore 1591
