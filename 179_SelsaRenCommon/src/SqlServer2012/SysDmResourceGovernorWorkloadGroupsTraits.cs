/*
 * Compile-time description of the sys.dm_resource_governor_workload_groups view: bracketed full
 * name, schema, name, view type code, a fixed ID, and column numbers 1 to 26 with no gaps.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmResourceGovernorWorkloadGroupsTraits
    {
        // Fields

        public const string FULL_NAME = "[sys].[dm_resource_governor_workload_groups]";
        public const int ID = -237633642;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_resource_governor_workload_groups";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int GROUP_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        /// <summary>
        /// POOL_ID is column 3 here but column 1 in the resource pools traits, so a pool id sits at
        /// different numbers in the two views.
        /// </summary>
        public const int POOL_ID_COLUMN_ID = 3;
        /// <summary>
        /// STATISTICS_START_TIME is 4 here and 3 in the resource pools traits. The shared names are
        /// offset because GROUP_ID and NAME come first here.
        /// </summary>
        public const int STATISTICS_START_TIME_COLUMN_ID = 4;
        public const int TOTAL_REQUEST_COUNT_COLUMN_ID = 5;
        public const int TOTAL_QUEUED_REQUEST_COUNT_COLUMN_ID = 6;
        public const int ACTIVE_REQUEST_COUNT_COLUMN_ID = 7;
        public const int QUEUED_REQUEST_COUNT_COLUMN_ID = 8;
        public const int TOTAL_CPU_LIMIT_VIOLATION_COUNT_COLUMN_ID = 9;
        /// <summary>
        /// TOTAL_CPU_USAGE_MS is number 10 here and 4 in the resource pools traits.
        /// </summary>
        public const int TOTAL_CPU_USAGE_MS_COLUMN_ID = 10;
        public const int MAX_REQUEST_CPU_TIME_MS_COLUMN_ID = 11;
        public const int BLOCKED_TASK_COUNT_COLUMN_ID = 12;
        public const int TOTAL_LOCK_WAIT_COUNT_COLUMN_ID = 13;
        public const int TOTAL_LOCK_WAIT_TIME_MS_COLUMN_ID = 14;
        public const int TOTAL_QUERY_OPTIMIZATION_COUNT_COLUMN_ID = 15;
        public const int TOTAL_SUBOPTIMAL_PLAN_GENERATION_COUNT_COLUMN_ID = 16;
        public const int TOTAL_REDUCED_MEMGRANT_COUNT_COLUMN_ID = 17;
        public const int MAX_REQUEST_GRANT_MEMORY_KB_COLUMN_ID = 18;
        public const int ACTIVE_PARALLEL_THREAD_COUNT_COLUMN_ID = 19;
        public const int IMPORTANCE_COLUMN_ID = 20;
        public const int REQUEST_MAX_MEMORY_GRANT_PERCENT_COLUMN_ID = 21;
        public const int REQUEST_MAX_CPU_TIME_SEC_COLUMN_ID = 22;
        public const int REQUEST_MEMORY_GRANT_TIMEOUT_SEC_COLUMN_ID = 23;
        public const int GROUP_MAX_REQUESTS_COLUMN_ID = 24;
        public const int MAX_DOP_COLUMN_ID = 25;
        /// <summary>
        /// 26 is the highest number and equals the column count.
        /// </summary>
        public const int EFFECTIVE_MAX_DOP_COLUMN_ID = 26;
    }
}
