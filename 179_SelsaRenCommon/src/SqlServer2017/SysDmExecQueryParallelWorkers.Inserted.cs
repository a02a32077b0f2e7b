/*
 * Defines constants that name sys.dm_exec_query_parallel_workers and number its six columns from 1
 * to 6, for callers that refer to them by symbol.
 */
using System.Dynamic;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmExecQueryParallelWorkersTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_query_parallel_workers]";
        public const int ID = -968843074;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_query_parallel_workers";
        /// <summary>
        /// V is the sys.objects type code for a view.
        /// </summary>
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int NODE_ID_COLUMN_ID = 1;

        public const int SCHEDULER_COUNT_COLUMN_ID = 2;

        public const int MAX_WORKER_COUNT_COLUMN_ID = 3;

        /// <summary>
        /// RESERVED_WORKER_COUNT is 4 here but 25 in the memory-grants constants, so always take an
        /// id from the class for the object being read.
        /// </summary>
        public const int RESERVED_WORKER_COUNT_COLUMN_ID = 4;

        public const int FREE_WORKER_COUNT_COLUMN_ID = 5;

        public const int USED_WORKER_COUNT_COLUMN_ID = 6;

    }
}
