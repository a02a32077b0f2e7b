/*
 * Gathers compile-time constants that describe the catalog object
 * [sys].[dm_resource_governor_workload_groups]: its bracketed full name, a negative integer ID,
 * its schema and name, the type code "V", four false classification flags, and a numbered id for
 * each of its 25 columns. The class holds no state and has no methods, so callers read the values
 * directly. Because the values are const, the compiler copies them into every calling assembly,
 * and a change only reaches a caller once that caller is rebuilt.
 */
namespace SelsaRen.Common.SqlServer2008
{
  public static class SysDmResourceGovernorWorkloadGroupsTraits
  {
    /// <summary>
    /// Equals "[" + SCHEMA + "].[" + NAME + "]", which gives
    /// [sys].[dm_resource_governor_workload_groups]; edit all three together so they stay in step.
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
    public const int GROUP_ID_COLUMN_ID = 1;
    public const int NAME_COLUMN_ID = 2;
    public const int POOL_ID_COLUMN_ID = 3;
    public const int STATISTICS_START_TIME_COLUMN_ID = 4;
    public const int TOTAL_REQUEST_COUNT_COLUMN_ID = 5;
    public const int TOTAL_QUEUED_REQUEST_COUNT_COLUMN_ID = 6;
    public const int ACTIVE_REQUEST_COUNT_COLUMN_ID = 7;
    public const int QUEUED_REQUEST_COUNT_COLUMN_ID = 8;
    public const int TOTAL_CPU_LIMIT_VIOLATION_COUNT_COLUMN_ID = 9;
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
  }
}
