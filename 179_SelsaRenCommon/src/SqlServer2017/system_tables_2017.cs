using System;

namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// Store all Fields Id for the [sys].[dm_resource_governor_external_resource_pools] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmResourceGovernorExternalResourcePoolsTraits
    {
        /// <summary>
        /// Every member here is a const, so callers compile the value into their own code; changing
        /// one has no effect on them until they are rebuilt.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_resource_governor_external_resource_pools]"; // Table FullName
        /// <summary>
        /// Negative object ids belong to SQL Server system objects, so this id never collides with
        /// a user object id, which is always positive.
        /// </summary>
        public const Int32 ID = -499566554; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_resource_governor_external_resource_pools"; // Table name
        /// <summary>
        /// "V" is SQL Server's type code for a view, so this object is neither a system table, a
        /// regular table, a fake table nor a table function, and all four flags below are false.
        /// </summary>
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// Column ids start at 1 and follow the view's column order. A zero-based reader needs one
        /// less, so [name] at id 2 is at ordinal 1.
        /// </summary>
        public const Int32 EXTERNAL_POOL_ID_COLUMN_ID = 1; // Id of the Column [external_pool_id]
        public const Int32 NAME_COLUMN_ID = 2; // Id of the Column [name]
        public const Int32 POOL_VERSION_COLUMN_ID = 3; // Id of the Column [pool_version]
        public const Int32 MAX_CPU_PERCENT_COLUMN_ID = 4; // Id of the Column [max_cpu_percent]
        public const Int32 MAX_PROCESSES_COLUMN_ID = 5; // Id of the Column [max_processes]
        public const Int32 MAX_MEMORY_PERCENT_COLUMN_ID = 6; // Id of the Column [max_memory_percent]
        public const Int32 STATISTICS_START_TIME_COLUMN_ID = 7; // Id of the Column [statistics_start_time]
        public const Int32 PEAK_MEMORY_KB_COLUMN_ID = 8; // Id of the Column [peak_memory_kb]
        public const Int32 WRITE_IO_COUNT_COLUMN_ID = 9; // Id of the Column [write_io_count]
        public const Int32 READ_IO_COUNT_COLUMN_ID = 10; // Id of the Column [read_io_count]
        public const Int32 TOTAL_CPU_KERNEL_MS_COLUMN_ID = 11; // Id of the Column [total_cpu_kernel_ms]
        public const Int32 TOTAL_CPU_USER_MS_COLUMN_ID = 12; // Id of the Column [total_cpu_user_ms]
        /// <summary>
        /// The last id equals the column count, 13 here, so a result row with fewer columns has no
        /// value for the higher ids.
        /// </summary>
        public const Int32 ACTIVE_PROCESSES_COUNT_COLUMN_ID = 13; // Id of the Column [active_processes_count]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_resource_governor_resource_pool_affinity] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmResourceGovernorResourcePoolAffinityTraits
    {
        public const string FULL_NAME = "[sys].[dm_resource_governor_resource_pool_affinity]"; // Table FullName
        /// <summary>
        /// This is a negative system object id, so it differs from every user object id in the
        /// database.
        /// </summary>
        public const Int32 ID = -224699861; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_resource_governor_resource_pool_affinity"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the view's column order, so [scheduler_mask] at 3 is the third
        /// column of a full select.
        /// </summary>
        public const Int32 POOL_ID_COLUMN_ID = 1; // Id of the Column [pool_id]
        public const Int32 PROCESSOR_GROUP_COLUMN_ID = 2; // Id of the Column [processor_group]
        public const Int32 SCHEDULER_MASK_COLUMN_ID = 3; // Id of the Column [scheduler_mask]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_resource_governor_resource_pool_volumes] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmResourceGovernorResourcePoolVolumesTraits
    {
        public const string FULL_NAME = "[sys].[dm_resource_governor_resource_pool_volumes]"; // Table FullName
        /// <summary>
        /// This is a negative system object id, like every other object in this namespace.
        /// </summary>
        public const Int32 ID = -1067705889; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_resource_governor_resource_pool_volumes"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the view's column order. Inserting a column in the middle shifts
        /// every id after it, so these must be regenerated together rather than edited one by one.
        /// </summary>
        public const Int32 POOL_ID_COLUMN_ID = 1; // Id of the Column [pool_id]
        public const Int32 VOLUME_NAME_COLUMN_ID = 2; // Id of the Column [volume_name]
        public const Int32 READ_IO_QUEUED_TOTAL_COLUMN_ID = 3; // Id of the Column [read_io_queued_total]
        public const Int32 READ_IO_ISSUED_TOTAL_COLUMN_ID = 4; // Id of the Column [read_io_issued_total]
        public const Int32 READ_IO_COMPLETED_TOTAL_COLUMN_ID = 5; // Id of the Column [read_io_completed_total]
        public const Int32 READ_IO_THROTTLED_TOTAL_COLUMN_ID = 6; // Id of the Column [read_io_throttled_total]
        public const Int32 READ_BYTES_TOTAL_COLUMN_ID = 7; // Id of the Column [read_bytes_total]
        public const Int32 READ_IO_STALL_TOTAL_MS_COLUMN_ID = 8; // Id of the Column [read_io_stall_total_ms]
        public const Int32 READ_IO_STALL_QUEUED_MS_COLUMN_ID = 9; // Id of the Column [read_io_stall_queued_ms]
        public const Int32 WRITE_IO_QUEUED_TOTAL_COLUMN_ID = 10; // Id of the Column [write_io_queued_total]
        public const Int32 WRITE_IO_ISSUED_TOTAL_COLUMN_ID = 11; // Id of the Column [write_io_issued_total]
        public const Int32 WRITE_IO_COMPLETED_TOTAL_COLUMN_ID = 12; // Id of the Column [write_io_completed_total]
        public const Int32 WRITE_IO_THROTTLED_TOTAL_COLUMN_ID = 13; // Id of the Column [write_io_throttled_total]
        public const Int32 WRITE_BYTES_TOTAL_COLUMN_ID = 14; // Id of the Column [write_bytes_total]
        public const Int32 WRITE_IO_STALL_TOTAL_MS_COLUMN_ID = 15; // Id of the Column [write_io_stall_total_ms]
        public const Int32 WRITE_IO_STALL_QUEUED_MS_COLUMN_ID = 16; // Id of the Column [write_io_stall_queued_ms]
        public const Int32 IO_ISSUE_VIOLATIONS_TOTAL_COLUMN_ID = 17; // Id of the Column [io_issue_violations_total]
        public const Int32 IO_ISSUE_DELAY_TOTAL_MS_COLUMN_ID = 18; // Id of the Column [io_issue_delay_total_ms]
        public const Int32 IO_ISSUE_AHEAD_TOTAL_MS_COLUMN_ID = 19; // Id of the Column [io_issue_ahead_total_ms]
        public const Int32 RESERVED_IO_LIMITED_BY_VOLUME_TOTAL_COLUMN_ID = 20; // Id of the Column [reserved_io_limited_by_volume_total]
        /// <summary>
        /// The highest id, 21, equals the column count of the view.
        /// </summary>
        public const Int32 IO_ISSUE_DELAY_NON_THROTTLED_TOTAL_MS_COLUMN_ID = 21; // Id of the Column [io_issue_delay_non_throttled_total_ms]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_resource_governor_resource_pools] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmResourceGovernorResourcePoolsTraits
    {
        public const string FULL_NAME = "[sys].[dm_resource_governor_resource_pools]"; // Table FullName
        /// <summary>
        /// This is a negative system object id. It must match the object_id the server reports for
        /// this view, or lookups by id will miss it.
        /// </summary>
        public const Int32 ID = -641734695; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_resource_governor_resource_pools"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the view's column order. The read and write I/O block starting
        /// at 24 repeats, at higher ids, the names that run from 3 in the resource pool volumes
        /// class, so ids from one class cannot be used with the other view.
        /// </summary>
        public const Int32 POOL_ID_COLUMN_ID = 1; // Id of the Column [pool_id]
        public const Int32 NAME_COLUMN_ID = 2; // Id of the Column [name]
        public const Int32 STATISTICS_START_TIME_COLUMN_ID = 3; // Id of the Column [statistics_start_time]
        public const Int32 TOTAL_CPU_USAGE_MS_COLUMN_ID = 4; // Id of the Column [total_cpu_usage_ms]
        public const Int32 CACHE_MEMORY_KB_COLUMN_ID = 5; // Id of the Column [cache_memory_kb]
        public const Int32 COMPILE_MEMORY_KB_COLUMN_ID = 6; // Id of the Column [compile_memory_kb]
        public const Int32 USED_MEMGRANT_KB_COLUMN_ID = 7; // Id of the Column [used_memgrant_kb]
        public const Int32 TOTAL_MEMGRANT_COUNT_COLUMN_ID = 8; // Id of the Column [total_memgrant_count]
        public const Int32 TOTAL_MEMGRANT_TIMEOUT_COUNT_COLUMN_ID = 9; // Id of the Column [total_memgrant_timeout_count]
        public const Int32 ACTIVE_MEMGRANT_COUNT_COLUMN_ID = 10; // Id of the Column [active_memgrant_count]
        public const Int32 ACTIVE_MEMGRANT_KB_COLUMN_ID = 11; // Id of the Column [active_memgrant_kb]
        public const Int32 MEMGRANT_WAITER_COUNT_COLUMN_ID = 12; // Id of the Column [memgrant_waiter_count]
        public const Int32 MAX_MEMORY_KB_COLUMN_ID = 13; // Id of the Column [max_memory_kb]
        public const Int32 USED_MEMORY_KB_COLUMN_ID = 14; // Id of the Column [used_memory_kb]
        public const Int32 TARGET_MEMORY_KB_COLUMN_ID = 15; // Id of the Column [target_memory_kb]
        public const Int32 OUT_OF_MEMORY_COUNT_COLUMN_ID = 16; // Id of the Column [out_of_memory_count]
        public const Int32 MIN_CPU_PERCENT_COLUMN_ID = 17; // Id of the Column [min_cpu_percent]
        public const Int32 MAX_CPU_PERCENT_COLUMN_ID = 18; // Id of the Column [max_cpu_percent]
        public const Int32 MIN_MEMORY_PERCENT_COLUMN_ID = 19; // Id of the Column [min_memory_percent]
        public const Int32 MAX_MEMORY_PERCENT_COLUMN_ID = 20; // Id of the Column [max_memory_percent]
        public const Int32 CAP_CPU_PERCENT_COLUMN_ID = 21; // Id of the Column [cap_cpu_percent]
        public const Int32 MIN_IOPS_PER_VOLUME_COLUMN_ID = 22; // Id of the Column [min_iops_per_volume]
        public const Int32 MAX_IOPS_PER_VOLUME_COLUMN_ID = 23; // Id of the Column [max_iops_per_volume]
        public const Int32 READ_IO_QUEUED_TOTAL_COLUMN_ID = 24; // Id of the Column [read_io_queued_total]
        public const Int32 READ_IO_ISSUED_TOTAL_COLUMN_ID = 25; // Id of the Column [read_io_issued_total]
        public const Int32 READ_IO_COMPLETED_TOTAL_COLUMN_ID = 26; // Id of the Column [read_io_completed_total]
        public const Int32 READ_IO_THROTTLED_TOTAL_COLUMN_ID = 27; // Id of the Column [read_io_throttled_total]
        public const Int32 READ_BYTES_TOTAL_COLUMN_ID = 28; // Id of the Column [read_bytes_total]
        public const Int32 READ_IO_STALL_TOTAL_MS_COLUMN_ID = 29; // Id of the Column [read_io_stall_total_ms]
        public const Int32 READ_IO_STALL_QUEUED_MS_COLUMN_ID = 30; // Id of the Column [read_io_stall_queued_ms]
        public const Int32 WRITE_IO_QUEUED_TOTAL_COLUMN_ID = 31; // Id of the Column [write_io_queued_total]
        public const Int32 WRITE_IO_ISSUED_TOTAL_COLUMN_ID = 32; // Id of the Column [write_io_issued_total]
        public const Int32 WRITE_IO_COMPLETED_TOTAL_COLUMN_ID = 33; // Id of the Column [write_io_completed_total]
        public const Int32 WRITE_IO_THROTTLED_TOTAL_COLUMN_ID = 34; // Id of the Column [write_io_throttled_total]
        public const Int32 WRITE_BYTES_TOTAL_COLUMN_ID = 35; // Id of the Column [write_bytes_total]
        public const Int32 WRITE_IO_STALL_TOTAL_MS_COLUMN_ID = 36; // Id of the Column [write_io_stall_total_ms]
        public const Int32 WRITE_IO_STALL_QUEUED_MS_COLUMN_ID = 37; // Id of the Column [write_io_stall_queued_ms]
        public const Int32 IO_ISSUE_VIOLATIONS_TOTAL_COLUMN_ID = 38; // Id of the Column [io_issue_violations_total]
        public const Int32 IO_ISSUE_DELAY_TOTAL_MS_COLUMN_ID = 39; // Id of the Column [io_issue_delay_total_ms]
        public const Int32 IO_ISSUE_AHEAD_TOTAL_MS_COLUMN_ID = 40; // Id of the Column [io_issue_ahead_total_ms]
        public const Int32 RESERVED_IO_LIMITED_BY_VOLUME_TOTAL_COLUMN_ID = 41; // Id of the Column [reserved_io_limited_by_volume_total]
        public const Int32 IO_ISSUE_DELAY_NON_THROTTLED_TOTAL_MS_COLUMN_ID = 42; // Id of the Column [io_issue_delay_non_throttled_total_ms]
        public const Int32 TOTAL_CPU_DELAYED_MS_COLUMN_ID = 43; // Id of the Column [total_cpu_delayed_ms]
        public const Int32 TOTAL_CPU_ACTIVE_MS_COLUMN_ID = 44; // Id of the Column [total_cpu_active_ms]
        public const Int32 TOTAL_CPU_VIOLATION_DELAY_MS_COLUMN_ID = 45; // Id of the Column [total_cpu_violation_delay_ms]
        public const Int32 TOTAL_CPU_VIOLATION_SEC_COLUMN_ID = 46; // Id of the Column [total_cpu_violation_sec]
        /// <summary>
        /// The highest id, 47, equals the column count of the view.
        /// </summary>
        public const Int32 TOTAL_CPU_USAGE_PREEMPTIVE_MS_COLUMN_ID = 47; // Id of the Column [total_cpu_usage_preemptive_ms]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_resource_governor_workload_groups] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmResourceGovernorWorkloadGroupsTraits
    {
        public const string FULL_NAME = "[sys].[dm_resource_governor_workload_groups]"; // Table FullName
        /// <summary>
        /// This is a negative system object id.
        /// </summary>
        public const Int32 ID = -237633642; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_resource_governor_workload_groups"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the view's column order. [pool_id] is at 3 here but at 1 in the
        /// resource pool classes, so a shared name does not mean a shared position.
        /// </summary>
        public const Int32 GROUP_ID_COLUMN_ID = 1; // Id of the Column [group_id]
        public const Int32 NAME_COLUMN_ID = 2; // Id of the Column [name]
        public const Int32 POOL_ID_COLUMN_ID = 3; // Id of the Column [pool_id]
        public const Int32 EXTERNAL_POOL_ID_COLUMN_ID = 4; // Id of the Column [external_pool_id]
        public const Int32 STATISTICS_START_TIME_COLUMN_ID = 5; // Id of the Column [statistics_start_time]
        public const Int32 TOTAL_REQUEST_COUNT_COLUMN_ID = 6; // Id of the Column [total_request_count]
        public const Int32 TOTAL_QUEUED_REQUEST_COUNT_COLUMN_ID = 7; // Id of the Column [total_queued_request_count]
        public const Int32 ACTIVE_REQUEST_COUNT_COLUMN_ID = 8; // Id of the Column [active_request_count]
        public const Int32 QUEUED_REQUEST_COUNT_COLUMN_ID = 9; // Id of the Column [queued_request_count]
        public const Int32 TOTAL_CPU_LIMIT_VIOLATION_COUNT_COLUMN_ID = 10; // Id of the Column [total_cpu_limit_violation_count]
        public const Int32 TOTAL_CPU_USAGE_MS_COLUMN_ID = 11; // Id of the Column [total_cpu_usage_ms]
        public const Int32 MAX_REQUEST_CPU_TIME_MS_COLUMN_ID = 12; // Id of the Column [max_request_cpu_time_ms]
        public const Int32 BLOCKED_TASK_COUNT_COLUMN_ID = 13; // Id of the Column [blocked_task_count]
        public const Int32 TOTAL_LOCK_WAIT_COUNT_COLUMN_ID = 14; // Id of the Column [total_lock_wait_count]
        public const Int32 TOTAL_LOCK_WAIT_TIME_MS_COLUMN_ID = 15; // Id of the Column [total_lock_wait_time_ms]
        public const Int32 TOTAL_QUERY_OPTIMIZATION_COUNT_COLUMN_ID = 16; // Id of the Column [total_query_optimization_count]
        public const Int32 TOTAL_SUBOPTIMAL_PLAN_GENERATION_COUNT_COLUMN_ID = 17; // Id of the Column [total_suboptimal_plan_generation_count]
        public const Int32 TOTAL_REDUCED_MEMGRANT_COUNT_COLUMN_ID = 18; // Id of the Column [total_reduced_memgrant_count]
        public const Int32 MAX_REQUEST_GRANT_MEMORY_KB_COLUMN_ID = 19; // Id of the Column [max_request_grant_memory_kb]
        public const Int32 ACTIVE_PARALLEL_THREAD_COUNT_COLUMN_ID = 20; // Id of the Column [active_parallel_thread_count]
        public const Int32 IMPORTANCE_COLUMN_ID = 21; // Id of the Column [importance]
        public const Int32 REQUEST_MAX_MEMORY_GRANT_PERCENT_COLUMN_ID = 22; // Id of the Column [request_max_memory_grant_percent]
        public const Int32 REQUEST_MAX_CPU_TIME_SEC_COLUMN_ID = 23; // Id of the Column [request_max_cpu_time_sec]
        public const Int32 REQUEST_MEMORY_GRANT_TIMEOUT_SEC_COLUMN_ID = 24; // Id of the Column [request_memory_grant_timeout_sec]
        public const Int32 GROUP_MAX_REQUESTS_COLUMN_ID = 25; // Id of the Column [group_max_requests]
        public const Int32 MAX_DOP_COLUMN_ID = 26; // Id of the Column [max_dop]
        public const Int32 EFFECTIVE_MAX_DOP_COLUMN_ID = 27; // Id of the Column [effective_max_dop]
        /// <summary>
        /// The highest id, 28, equals the column count of the view.
        /// </summary>
        public const Int32 TOTAL_CPU_USAGE_PREEMPTIVE_MS_COLUMN_ID = 28; // Id of the Column [total_cpu_usage_preemptive_ms]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_server_audit_status] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmServerAuditStatusTraits
    {
        public const string FULL_NAME = "[sys].[dm_server_audit_status]"; // Table FullName
        /// <summary>
        /// This is a negative system object id.
        /// </summary>
        public const Int32 ID = -119413159; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_server_audit_status"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the view's column order.
        /// </summary>
        public const Int32 AUDIT_ID_COLUMN_ID = 1; // Id of the Column [audit_id]
        public const Int32 NAME_COLUMN_ID = 2; // Id of the Column [name]
        public const Int32 STATUS_COLUMN_ID = 3; // Id of the Column [status]
        public const Int32 STATUS_DESC_COLUMN_ID = 4; // Id of the Column [status_desc]
        public const Int32 STATUS_TIME_COLUMN_ID = 5; // Id of the Column [status_time]
        public const Int32 EVENT_SESSION_ADDRESS_COLUMN_ID = 6; // Id of the Column [event_session_address]
        public const Int32 AUDIT_FILE_PATH_COLUMN_ID = 7; // Id of the Column [audit_file_path]
        public const Int32 AUDIT_FILE_SIZE_COLUMN_ID = 8; // Id of the Column [audit_file_size]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_server_memory_dumps] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmServerMemoryDumpsTraits
    {
        public const string FULL_NAME = "[sys].[dm_server_memory_dumps]"; // Table FullName
        /// <summary>
        /// This is a negative system object id.
        /// </summary>
        public const Int32 ID = -588755688; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_server_memory_dumps"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1, so the three columns take ids 1 to 3.
        /// </summary>
        public const Int32 FILENAME_COLUMN_ID = 1; // Id of the Column [filename]
        public const Int32 CREATION_TIME_COLUMN_ID = 2; // Id of the Column [creation_time]
        public const Int32 SIZE_IN_BYTES_COLUMN_ID = 3; // Id of the Column [size_in_bytes]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_server_registry] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmServerRegistryTraits
    {
        public const string FULL_NAME = "[sys].[dm_server_registry]"; // Table FullName
        /// <summary>
        /// This is a negative system object id.
        /// </summary>
        public const Int32 ID = -732648222; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_server_registry"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the view's column order.
        /// </summary>
        public const Int32 REGISTRY_KEY_COLUMN_ID = 1; // Id of the Column [registry_key]
        public const Int32 VALUE_NAME_COLUMN_ID = 2; // Id of the Column [value_name]
        public const Int32 VALUE_DATA_COLUMN_ID = 3; // Id of the Column [value_data]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_server_services] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmServerServicesTraits
    {
        public const string FULL_NAME = "[sys].[dm_server_services]"; // Table FullName
        /// <summary>
        /// This is a negative system object id.
        /// </summary>
        public const Int32 ID = -305100784; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_server_services"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the view's column order. [filename] is 9 here but 1 in the
        /// memory dumps class.
        /// </summary>
        public const Int32 SERVICENAME_COLUMN_ID = 1; // Id of the Column [servicename]
        public const Int32 STARTUP_TYPE_COLUMN_ID = 2; // Id of the Column [startup_type]
        public const Int32 STARTUP_TYPE_DESC_COLUMN_ID = 3; // Id of the Column [startup_type_desc]
        public const Int32 STATUS_COLUMN_ID = 4; // Id of the Column [status]
        public const Int32 STATUS_DESC_COLUMN_ID = 5; // Id of the Column [status_desc]
        public const Int32 PROCESS_ID_COLUMN_ID = 6; // Id of the Column [process_id]
        public const Int32 LAST_STARTUP_TIME_COLUMN_ID = 7; // Id of the Column [last_startup_time]
        public const Int32 SERVICE_ACCOUNT_COLUMN_ID = 8; // Id of the Column [service_account]
        public const Int32 FILENAME_COLUMN_ID = 9; // Id of the Column [filename]
        public const Int32 IS_CLUSTERED_COLUMN_ID = 10; // Id of the Column [is_clustered]
        public const Int32 CLUSTER_NODENAME_COLUMN_ID = 11; // Id of the Column [cluster_nodename]
        public const Int32 INSTANT_FILE_INITIALIZATION_ENABLED_COLUMN_ID = 12; // Id of the Column [instant_file_initialization_enabled]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_sql_referenced_entities] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmSqlReferencedEntitiesTraits
    {
        public const string FULL_NAME = "[sys].[dm_sql_referenced_entities]"; // Table FullName
        /// <summary>
        /// This is a negative system object id.
        /// </summary>
        public const Int32 ID = -481970182; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_sql_referenced_entities"; // Table name
        /// <summary>
        /// "IF" is SQL Server's type code for an inline table-valued function, a code outside the
        /// four listed in the trailing comment. Code that branches only on those four codes will
        /// not match this object.
        /// </summary>
        public const string TYPE = "IF"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        /// <summary>
        /// This flag is set on its own and is not derived from TYPE, so a test on the flag and a
        /// test on TYPE can give different answers for this object.
        /// </summary>
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the function's result column order, and the first column is
        /// [referencing_minor_id].
        /// </summary>
        public const Int32 REFERENCING_MINOR_ID_COLUMN_ID = 1; // Id of the Column [referencing_minor_id]
        public const Int32 REFERENCED_SERVER_NAME_COLUMN_ID = 2; // Id of the Column [referenced_server_name]
        public const Int32 REFERENCED_DATABASE_NAME_COLUMN_ID = 3; // Id of the Column [referenced_database_name]
        public const Int32 REFERENCED_SCHEMA_NAME_COLUMN_ID = 4; // Id of the Column [referenced_schema_name]
        public const Int32 REFERENCED_ENTITY_NAME_COLUMN_ID = 5; // Id of the Column [referenced_entity_name]
        public const Int32 REFERENCED_MINOR_NAME_COLUMN_ID = 6; // Id of the Column [referenced_minor_name]
        public const Int32 REFERENCED_ID_COLUMN_ID = 7; // Id of the Column [referenced_id]
        public const Int32 REFERENCED_MINOR_ID_COLUMN_ID = 8; // Id of the Column [referenced_minor_id]
        public const Int32 REFERENCED_CLASS_COLUMN_ID = 9; // Id of the Column [referenced_class]
        public const Int32 REFERENCED_CLASS_DESC_COLUMN_ID = 10; // Id of the Column [referenced_class_desc]
        public const Int32 IS_CALLER_DEPENDENT_COLUMN_ID = 11; // Id of the Column [is_caller_dependent]
        public const Int32 IS_AMBIGUOUS_COLUMN_ID = 12; // Id of the Column [is_ambiguous]
        public const Int32 IS_SELECTED_COLUMN_ID = 13; // Id of the Column [is_selected]
        public const Int32 IS_UPDATED_COLUMN_ID = 14; // Id of the Column [is_updated]
        public const Int32 IS_SELECT_ALL_COLUMN_ID = 15; // Id of the Column [is_select_all]
        public const Int32 IS_ALL_COLUMNS_FOUND_COLUMN_ID = 16; // Id of the Column [is_all_columns_found]
        public const Int32 IS_INSERT_ALL_COLUMN_ID = 17; // Id of the Column [is_insert_all]
        public const Int32 IS_INCOMPLETE_COLUMN_ID = 18; // Id of the Column [is_incomplete]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_sql_referencing_entities] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmSqlReferencingEntitiesTraits
    {
        public const string FULL_NAME = "[sys].[dm_sql_referencing_entities]"; // Table FullName
        /// <summary>
        /// This is a negative system object id.
        /// </summary>
        public const Int32 ID = -686951493; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_sql_referencing_entities"; // Table name
        /// <summary>
        /// "IF" is SQL Server's type code for an inline table-valued function, a code outside the
        /// four listed in the trailing comment.
        /// </summary>
        public const string TYPE = "IF"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the function's result column order. [is_caller_dependent] is 6
        /// here but 11 in the referenced entities class.
        /// </summary>
        public const Int32 REFERENCING_SCHEMA_NAME_COLUMN_ID = 1; // Id of the Column [referencing_schema_name]
        public const Int32 REFERENCING_ENTITY_NAME_COLUMN_ID = 2; // Id of the Column [referencing_entity_name]
        public const Int32 REFERENCING_ID_COLUMN_ID = 3; // Id of the Column [referencing_id]
        public const Int32 REFERENCING_CLASS_COLUMN_ID = 4; // Id of the Column [referencing_class]
        public const Int32 REFERENCING_CLASS_DESC_COLUMN_ID = 5; // Id of the Column [referencing_class_desc]
        public const Int32 IS_CALLER_DEPENDENT_COLUMN_ID = 6; // Id of the Column [is_caller_dependent]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_tcp_listener_states] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmTcpListenerStatesTraits
    {
        public const string FULL_NAME = "[sys].[dm_tcp_listener_states]"; // Table FullName
        /// <summary>
        /// This is a negative system object id.
        /// </summary>
        public const Int32 ID = -465074339; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_tcp_listener_states"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the view's column order.
        /// </summary>
        public const Int32 LISTENER_ID_COLUMN_ID = 1; // Id of the Column [listener_id]
        public const Int32 IP_ADDRESS_COLUMN_ID = 2; // Id of the Column [ip_address]
        public const Int32 IS_IPV4_COLUMN_ID = 3; // Id of the Column [is_ipv4]
        public const Int32 PORT_COLUMN_ID = 4; // Id of the Column [port]
        public const Int32 TYPE_COLUMN_ID = 5; // Id of the Column [type]
        public const Int32 TYPE_DESC_COLUMN_ID = 6; // Id of the Column [type_desc]
        public const Int32 STATE_COLUMN_ID = 7; // Id of the Column [state]
        public const Int32 STATE_DESC_COLUMN_ID = 8; // Id of the Column [state_desc]
        public const Int32 START_TIME_COLUMN_ID = 9; // Id of the Column [start_time]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_tran_active_snapshot_database_transactions] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmTranActiveSnapshotDatabaseTransactionsTraits
    {
        public const string FULL_NAME = "[sys].[dm_tran_active_snapshot_database_transactions]"; // Table FullName
        /// <summary>
        /// This is a negative system object id.
        /// </summary>
        public const Int32 ID = -329906142; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_tran_active_snapshot_database_transactions"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the view's column order.
        /// </summary>
        public const Int32 TRANSACTION_ID_COLUMN_ID = 1; // Id of the Column [transaction_id]
        public const Int32 TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 2; // Id of the Column [transaction_sequence_num]
        public const Int32 COMMIT_SEQUENCE_NUM_COLUMN_ID = 3; // Id of the Column [commit_sequence_num]
        public const Int32 SESSION_ID_COLUMN_ID = 4; // Id of the Column [session_id]
        public const Int32 IS_SNAPSHOT_COLUMN_ID = 5; // Id of the Column [is_snapshot]
        public const Int32 FIRST_SNAPSHOT_SEQUENCE_NUM_COLUMN_ID = 6; // Id of the Column [first_snapshot_sequence_num]
        public const Int32 MAX_VERSION_CHAIN_TRAVERSED_COLUMN_ID = 7; // Id of the Column [max_version_chain_traversed]
        public const Int32 AVERAGE_VERSION_CHAIN_TRAVERSED_COLUMN_ID = 8; // Id of the Column [average_version_chain_traversed]
        public const Int32 ELAPSED_TIME_SECONDS_COLUMN_ID = 9; // Id of the Column [elapsed_time_seconds]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_tran_active_transactions] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmTranActiveTransactionsTraits
    {
        public const string FULL_NAME = "[sys].[dm_tran_active_transactions]"; // Table FullName
        /// <summary>
        /// This is a negative system object id.
        /// </summary>
        public const Int32 ID = -304925132; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_tran_active_transactions"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the view's column order.
        /// </summary>
        public const Int32 TRANSACTION_ID_COLUMN_ID = 1; // Id of the Column [transaction_id]
        public const Int32 NAME_COLUMN_ID = 2; // Id of the Column [name]
        public const Int32 TRANSACTION_BEGIN_TIME_COLUMN_ID = 3; // Id of the Column [transaction_begin_time]
        public const Int32 TRANSACTION_TYPE_COLUMN_ID = 4; // Id of the Column [transaction_type]
        public const Int32 TRANSACTION_UOW_COLUMN_ID = 5; // Id of the Column [transaction_uow]
        public const Int32 TRANSACTION_STATE_COLUMN_ID = 6; // Id of the Column [transaction_state]
        public const Int32 TRANSACTION_STATUS_COLUMN_ID = 7; // Id of the Column [transaction_status]
        public const Int32 TRANSACTION_STATUS2_COLUMN_ID = 8; // Id of the Column [transaction_status2]
        public const Int32 DTC_STATE_COLUMN_ID = 9; // Id of the Column [dtc_state]
        public const Int32 DTC_STATUS_COLUMN_ID = 10; // Id of the Column [dtc_status]
        public const Int32 DTC_ISOLATION_LEVEL_COLUMN_ID = 11; // Id of the Column [dtc_isolation_level]
        public const Int32 FILESTREAM_TRANSACTION_ID_COLUMN_ID = 12; // Id of the Column [filestream_transaction_id]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_tran_commit_table] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmTranCommitTableTraits
    {
        public const string FULL_NAME = "[sys].[dm_tran_commit_table]"; // Table FullName
        /// <summary>
        /// This is a negative system object id.
        /// </summary>
        public const Int32 ID = -969682500; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_tran_commit_table"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the view's column order.
        /// </summary>
        public const Int32 COMMIT_TS_COLUMN_ID = 1; // Id of the Column [commit_ts]
        public const Int32 XDES_ID_COLUMN_ID = 2; // Id of the Column [xdes_id]
        public const Int32 COMMIT_LBN_COLUMN_ID = 3; // Id of the Column [commit_lbn]
        public const Int32 COMMIT_CSN_COLUMN_ID = 4; // Id of the Column [commit_csn]
        public const Int32 COMMIT_TIME_COLUMN_ID = 5; // Id of the Column [commit_time]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_tran_current_snapshot] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmTranCurrentSnapshotTraits
    {
        public const string FULL_NAME = "[sys].[dm_tran_current_snapshot]"; // Table FullName
        /// <summary>
        /// This is a negative system object id.
        /// </summary>
        public const Int32 ID = -808834573; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_tran_current_snapshot"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// This view has a single column, so 1 is the only valid id.
        /// </summary>
        public const Int32 TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 1; // Id of the Column [transaction_sequence_num]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_tran_current_transaction] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmTranCurrentTransactionTraits
    {
        public const string FULL_NAME = "[sys].[dm_tran_current_transaction]"; // Table FullName
        /// <summary>
        /// This is a negative system object id.
        /// </summary>
        public const Int32 ID = -594107644; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_tran_current_transaction"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the view's column order.
        /// </summary>
        public const Int32 TRANSACTION_ID_COLUMN_ID = 1; // Id of the Column [transaction_id]
        public const Int32 TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 2; // Id of the Column [transaction_sequence_num]
        public const Int32 TRANSACTION_IS_SNAPSHOT_COLUMN_ID = 3; // Id of the Column [transaction_is_snapshot]
        public const Int32 FIRST_SNAPSHOT_SEQUENCE_NUM_COLUMN_ID = 4; // Id of the Column [first_snapshot_sequence_num]
        public const Int32 LAST_TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 5; // Id of the Column [last_transaction_sequence_num]
        public const Int32 FIRST_USEFUL_SEQUENCE_NUM_COLUMN_ID = 6; // Id of the Column [first_useful_sequence_num]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_tran_database_transactions] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmTranDatabaseTransactionsTraits
    {
        public const string FULL_NAME = "[sys].[dm_tran_database_transactions]"; // Table FullName
        /// <summary>
        /// This is a negative system object id.
        /// </summary>
        public const Int32 ID = -528723827; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_tran_database_transactions"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the view's column order. The highest id, 19, equals the column
        /// count.
        /// </summary>
        public const Int32 TRANSACTION_ID_COLUMN_ID = 1; // Id of the Column [transaction_id]
        public const Int32 DATABASE_ID_COLUMN_ID = 2; // Id of the Column [database_id]
        public const Int32 DATABASE_TRANSACTION_BEGIN_TIME_COLUMN_ID = 3; // Id of the Column [database_transaction_begin_time]
        public const Int32 DATABASE_TRANSACTION_TYPE_COLUMN_ID = 4; // Id of the Column [database_transaction_type]
        public const Int32 DATABASE_TRANSACTION_STATE_COLUMN_ID = 5; // Id of the Column [database_transaction_state]
        public const Int32 DATABASE_TRANSACTION_STATUS_COLUMN_ID = 6; // Id of the Column [database_transaction_status]
        public const Int32 DATABASE_TRANSACTION_STATUS2_COLUMN_ID = 7; // Id of the Column [database_transaction_status2]
        public const Int32 DATABASE_TRANSACTION_LOG_RECORD_COUNT_COLUMN_ID = 8; // Id of the Column [database_transaction_log_record_count]
        public const Int32 DATABASE_TRANSACTION_REPLICATE_RECORD_COUNT_COLUMN_ID = 9; // Id of the Column [database_transaction_replicate_record_count]
        public const Int32 DATABASE_TRANSACTION_LOG_BYTES_USED_COLUMN_ID = 10; // Id of the Column [database_transaction_log_bytes_used]
        public const Int32 DATABASE_TRANSACTION_LOG_BYTES_RESERVED_COLUMN_ID = 11; // Id of the Column [database_transaction_log_bytes_reserved]
        public const Int32 DATABASE_TRANSACTION_LOG_BYTES_USED_SYSTEM_COLUMN_ID = 12; // Id of the Column [database_transaction_log_bytes_used_system]
        public const Int32 DATABASE_TRANSACTION_LOG_BYTES_RESERVED_SYSTEM_COLUMN_ID = 13; // Id of the Column [database_transaction_log_bytes_reserved_system]
        public const Int32 DATABASE_TRANSACTION_BEGIN_LSN_COLUMN_ID = 14; // Id of the Column [database_transaction_begin_lsn]
        public const Int32 DATABASE_TRANSACTION_LAST_LSN_COLUMN_ID = 15; // Id of the Column [database_transaction_last_lsn]
        public const Int32 DATABASE_TRANSACTION_MOST_RECENT_SAVEPOINT_LSN_COLUMN_ID = 16; // Id of the Column [database_transaction_most_recent_savepoint_lsn]
        public const Int32 DATABASE_TRANSACTION_COMMIT_LSN_COLUMN_ID = 17; // Id of the Column [database_transaction_commit_lsn]
        public const Int32 DATABASE_TRANSACTION_LAST_ROLLBACK_LSN_COLUMN_ID = 18; // Id of the Column [database_transaction_last_rollback_lsn]
        public const Int32 DATABASE_TRANSACTION_NEXT_UNDO_LSN_COLUMN_ID = 19; // Id of the Column [database_transaction_next_undo_lsn]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_tran_global_recovery_transactions] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmTranGlobalRecoveryTransactionsTraits
    {
        public const string FULL_NAME = "[sys].[dm_tran_global_recovery_transactions]"; // Table FullName
        /// <summary>
        /// This is a negative system object id.
        /// </summary>
        public const Int32 ID = -721159007; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_tran_global_recovery_transactions"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the view's column order. [database_id] comes first here but
        /// second in the database transactions class.
        /// </summary>
        public const Int32 DATABASE_ID_COLUMN_ID = 1; // Id of the Column [database_id]
        public const Int32 TRANSACTION_UOW_COLUMN_ID = 2; // Id of the Column [transaction_uow]
        public const Int32 TRANSACTION_MANAGER_DBID_COLUMN_ID = 3; // Id of the Column [transaction_manager_dbid]
        public const Int32 TRANSACTION_MANAGER_RMID_COLUMN_ID = 4; // Id of the Column [transaction_manager_rmid]
        public const Int32 TRANSACTION_MANAGER_SERVER_NAME_COLUMN_ID = 5; // Id of the Column [transaction_manager_server_name]
        public const Int32 TRANSACTION_MANAGER_DATABASE_NAME_COLUMN_ID = 6; // Id of the Column [transaction_manager_database_name]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_tran_global_transactions_enlistments] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmTranGlobalTransactionsEnlistmentsTraits
    {
        public const string FULL_NAME = "[sys].[dm_tran_global_transactions_enlistments]"; // Table FullName
        /// <summary>
        /// This is a negative system object id.
        /// </summary>
        public const Int32 ID = -290809846; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_tran_global_transactions_enlistments"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the view's column order. The highest id, 19, equals the column
        /// count.
        /// </summary>
        public const Int32 TRANSACTION_ID_COLUMN_ID = 1; // Id of the Column [transaction_id]
        public const Int32 DATABASE_ID_COLUMN_ID = 2; // Id of the Column [database_id]
        public const Int32 ISO_LEVEL_COLUMN_ID = 3; // Id of the Column [iso_level]
        public const Int32 CAN_COMMIT_COLUMN_ID = 4; // Id of the Column [can_commit]
        public const Int32 ENLISTMENT_STATE_COLUMN_ID = 5; // Id of the Column [enlistment_state]
        public const Int32 RESOURCE_MANAGER_ID_COLUMN_ID = 6; // Id of the Column [resource_manager_id]
        public const Int32 SERVER_NAME_COLUMN_ID = 7; // Id of the Column [server_name]
        public const Int32 DATABASE_NAME_COLUMN_ID = 8; // Id of the Column [database_name]
        public const Int32 TRANSACTION_MANAGER_SERVER_NAME_COLUMN_ID = 9; // Id of the Column [transaction_manager_server_name]
        public const Int32 TRANSACTION_MANAGER_DATABASE_NAME_COLUMN_ID = 10; // Id of the Column [transaction_manager_database_name]
        public const Int32 TRANSACTION_MANAGER_DATABASE_ID_COLUMN_ID = 11; // Id of the Column [transaction_manager_database_id]
        public const Int32 TRANSACTION_MANAGER_RMID_COLUMN_ID = 12; // Id of the Column [transaction_manager_rmid]
        public const Int32 PREPARE_LSN_COLUMN_ID = 13; // Id of the Column [prepare_lsn]
        public const Int32 SNAPSHOT_TIMESTAMP_COLUMN_ID = 14; // Id of the Column [snapshot_timestamp]
        public const Int32 OLDEST_ACTIVE_LSN_COLUMN_ID = 15; // Id of the Column [oldest_active_lsn]
        public const Int32 PREPARE_ELAPSED_TIME_COLUMN_ID = 16; // Id of the Column [prepare_elapsed_time]
        public const Int32 OBJECT_REF_COUNT_COLUMN_ID = 17; // Id of the Column [object_ref_count]
        public const Int32 TRANSACTION_TIMEOUT_COLUMN_ID = 18; // Id of the Column [transaction_timeout]
        public const Int32 DIAG_STATUS_COLUMN_ID = 19; // Id of the Column [diag_status]
    }

    /// <summary>
    /// Store all Fields Id for the [sys].[dm_tran_global_transactions_log] table in Microsoft SQL Server 2017
    /// </summary>
    public static class SysDmTranGlobalTransactionsLogTraits
    {
        public const string FULL_NAME = "[sys].[dm_tran_global_transactions_log]"; // Table FullName
        /// <summary>
        /// This is a negative system object id.
        /// </summary>
        public const Int32 ID = -766196453; // ObjectId
        public const string SCHEMA = "sys"; // Schema name
        public const string NAME = "dm_tran_global_transactions_log"; // Table name
        public const string TYPE = "V"; // Type (S = System table; U = Regular table; F = Fake table; TF = Table function)
        public const Boolean IS_SYSTEM_TABLE = false;   // System table
        public const Boolean IS_TABLE = false; // Regular table
        public const Boolean IS_FAKE_TABLE = false; // "Fake" table - joins with another table and can not be recognized by the object id
        public const Boolean IS_TABLE_FUNCTION = false; // Table function
        /// <summary>
        /// The ids count from 1 in the view's column order.
        /// </summary>
        public const Int32 TRANSACTION_ID_COLUMN_ID = 1; // Id of the Column [transaction_id]
        /// <summary>
        /// The constant name is all upper case, but the bracketed column name keeps its mixed case.
        /// A case-sensitive name lookup must use [time_UTC] exactly.
        /// </summary>
        public const Int32 TIME_UTC_COLUMN_ID = 2; // Id of the Column [time_UTC]
        public const Int32 DROPPED_COLUMN_ID = 3; // Id of the Column [dropped]
        public const Int32 RESOURCE_MANAGER_ID_COLUMN_ID = 4; // Id of the Column [resource_manager_id]
        /// <summary>
        /// The bracketed column name keeps its mixed-case spelling, [resource_manager_prepare_LSN].
        /// </summary>
        public const Int32 RESOURCE_MANAGER_PREPARE_LSN_COLUMN_ID = 5; // Id of the Column [resource_manager_prepare_LSN]
        public const Int32 RESOURCE_MANAGER_ACK_RECEIVED_COLUMN_ID = 6; // Id of the Column [resource_manager_ack_received]
        public const Int32 COMMIT_TIMESTAMP_COLUMN_ID = 7; // Id of the Column [commit_timestamp]
    }
}
