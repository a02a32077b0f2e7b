/*
 * Holds, as constants, the metadata for the view [sys].[dm_exec_query_memory_grants]: names,
 * object id, type code V, kind flags and the 1-based positions of twenty-four columns, numbered 1
 * through 24 without gaps.
 */
using Model = SelsaRen.Common.SqlServer2012;
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmExecQueryMemoryGrantsTraits
    {
        public const string FULL_NAME = "[sys].[dm_exec_query_memory_grants]";
        public const int ID = -814173984;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_exec_query_memory_grants";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int SESSION_ID_COLUMN_ID = 1;
        public const int REQUEST_ID_COLUMN_ID = 2;
        public const int SCHEDULER_ID_COLUMN_ID = 3;
        public const int DOP_COLUMN_ID = 4;
        public const int REQUEST_TIME_COLUMN_ID = 5;
        public const int GRANT_TIME_COLUMN_ID = 6;
        /// <summary>
        /// The five kilobyte memory columns run 7 to 11; IDEAL_MEMORY_KB is not with them but last,
        /// at 24.
        /// </summary>
        public const int REQUESTED_MEMORY_KB_COLUMN_ID = 7;
        public const int GRANTED_MEMORY_KB_COLUMN_ID = 8;
        public const int REQUIRED_MEMORY_KB_COLUMN_ID = 9;
        public const int USED_MEMORY_KB_COLUMN_ID = 10;
        public const int MAX_USED_MEMORY_KB_COLUMN_ID = 11;
        public const int QUERY_COST_COLUMN_ID = 12;
        public const int TIMEOUT_SEC_COLUMN_ID = 13;
        /// <summary>
        /// Semaphore, queue, wait order and next-candidate columns run 14 to 17, with WAIT_TIME_MS
        /// right after at 18.
        /// </summary>
        public const int RESOURCE_SEMAPHORE_ID_COLUMN_ID = 14;
        public const int QUEUE_ID_COLUMN_ID = 15;
        public const int WAIT_ORDER_COLUMN_ID = 16;
        public const int IS_NEXT_CANDIDATE_COLUMN_ID = 17;
        public const int WAIT_TIME_MS_COLUMN_ID = 18;
        /// <summary>
        /// PLAN_HANDLE at 19 comes before SQL_HANDLE at 20, the reverse of
        /// SysDmExecProcedureStatsTraits, where SQL_HANDLE is 5 and PLAN_HANDLE 6.
        /// </summary>
        public const int PLAN_HANDLE_COLUMN_ID = 19;
        public const int SQL_HANDLE_COLUMN_ID = 20;
        public const int GROUP_ID_COLUMN_ID = 21;
        public const int POOL_ID_COLUMN_ID = 22;
        public const int IS_SMALL_COLUMN_ID = 23;
        /// <summary>
        /// Highest position here; zero-based it would be index 23.
        /// </summary>
        public const int IDEAL_MEMORY_KB_COLUMN_ID = 24;
    } // end of public class SysDmExecQueryMemoryGrantsTraits 
} //end of SelsaRen.Common.SqlServer2012
