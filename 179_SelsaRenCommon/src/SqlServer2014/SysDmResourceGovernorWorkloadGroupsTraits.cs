/*
 * Constant holder for the workload groups view, giving its name parts, the view type code, four
 * false flags and 26 column ids from 1 to 26. Values are read straight from the class; there is no
 * behaviour to call.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_resource_governor_workload_groupsTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmResourceGovernorWorkloadGroupsTraits
    {
        /// <summary>
        /// Must stay equal to SCHEMA and NAME wrapped in brackets and joined by a dot.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_resource_governor_workload_groups]";
        public const int ID = -237633642;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_resource_governor_workload_groups";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Group id comes first here; pool id follows as column 3 rather than column 1 as in the
        /// resource pools traits class.
        /// </summary>
        public const int GROUP_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int POOL_ID_COLUMN_ID = 3;
        public const int STATISTICS_START_TIME_COLUMN_ID = 4;
        public const int TOTAL_REQUEST_COUNT_COLUMN_ID = 5;
        public const int TOTAL_QUEUED_REQUEST_COUNT_COLUMN_ID = 6;
        public const int ACTIVE_REQUEST_COUNT_COLUMN_ID = 7;
        public const int QUEUED_REQUEST_COUNT_COLUMN_ID = 8;
        public const int TOTAL_CPU_LIMIT_VIOLATION_COUNT_COLUMN_ID = 9;
        /// <summary>
        /// TOTAL_CPU_USAGE_MS is 10 here but 4 in the resource pools traits class; pick the
        /// constant by the class of the object being read.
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
        /// <summary>
        /// MAX_DOP and EFFECTIVE_MAX_DOP sit side by side at 25 and 26, and 26 is the last column
        /// id.
        /// </summary>
        public const int MAX_DOP_COLUMN_ID = 25;
        public const int EFFECTIVE_MAX_DOP_COLUMN_ID = 26;
    }
}
