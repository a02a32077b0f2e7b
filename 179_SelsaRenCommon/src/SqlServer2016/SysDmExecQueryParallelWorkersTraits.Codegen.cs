/*
 * Holds the name, schema, TYPE V and flags of [sys].[dm_exec_query_parallel_workers], plus 1-based
 * IDs for its six columns.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
    public static partial class SysDmExecQueryParallelWorkersTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_query_parallel_workers]";
        public const int ID = -968843074;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_query_parallel_workers";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int NODE_ID_COLUMN_ID = 1;
        /// <summary>
        /// After NODE_ID at 1, the counts follow as scheduler, max, reserved, free and used
        /// workers, IDs 2 to 6. RESERVED_WORKER_COUNT and USED_WORKER_COUNT have IDs 4 and 6 here
        /// but 25 and 26 in the memory grants class.
        /// </summary>
        public const int SCHEDULER_COUNT_COLUMN_ID = 2;
        public const int MAX_WORKER_COUNT_COLUMN_ID = 3;
        public const int RESERVED_WORKER_COUNT_COLUMN_ID = 4;
        public const int FREE_WORKER_COUNT_COLUMN_ID = 5;
        public const int USED_WORKER_COUNT_COLUMN_ID = 6;
    }
}
#pragma warning restore 1591
