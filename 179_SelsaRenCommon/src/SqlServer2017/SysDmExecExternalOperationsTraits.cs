/*
 * Constants that identify the SQL Server 2017 view sys.dm_exec_external_operations and number its
 * six columns 1 to 6.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecExternalOperationsTraits
    {

        public const string FULL_NAME = "[sys].[dm_exec_external_operations]";
        public const int ID = -419725127;
        public const string SCHEMA  =  "sys";
        public const string NAME  =  "dm_exec_external_operations";
        public const string TYPE  =  "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The step keys EXECUTION_ID and STEP_INDEX take 1 and 2, as in the other
        /// distributed-execution classes.
        /// </summary>
        public const int EXECUTION_ID_COLUMN_ID = 1;
        public const int STEP_INDEX_COLUMN_ID = 2;
        public const int OPERATION_TYPE_COLUMN_ID = 3;
        public const int OPERATION_NAME_COLUMN_ID = 4;
        /// <summary>
        /// MAP_PROGRESS and REDUCE_PROGRESS close the list at 5 and 6.
        /// </summary>
        public const int MAP_PROGRESS_COLUMN_ID = 5;
        public const int REDUCE_PROGRESS_COLUMN_ID = 6;
    }
}
