/*
 * Holds catalog metadata for a set of SQL Server 2017 sys.dm_os_* dynamic management views and one
 * function, as compile-time constants. There is one static class per object, each in its own
 * region. Each class gives the object's bracketed full name, an integer ID, its schema and bare
 * name, a sys.objects-style type code, four object-kind flags, and a 1-based ordinal for every
 * column of that object. The classes hold no state and have no methods, so nothing needs
 * initialising and no call order applies. Every member is a C# const, so consumers compile the
 * values into their own assemblies, and a change here only reaches them after they are rebuilt.
 */
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace SelsaRen.Common.SqlServer2017 {
	#region sys.dm_os_enumerate_fixed_drives instance set

	/// <summary>
	/// Describes sys.dm_os_enumerate_fixed_drives, a view (TYPE "V") with four columns. As in every
	/// class in this set, FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined
	/// by a dot: "sys" and "dm_os_enumerate_fixed_drives" give
	/// "[sys].[dm_os_enumerate_fixed_drives]". Nothing builds FULL_NAME at run time, so editing one
	/// of the three strings without the others leaves them disagreeing.
	/// </summary>
	public static class SysDmOsEnumerateFixedDrivesTraits {
		public const string FULL_NAME = @"[sys].[dm_os_enumerate_fixed_drives]";
		/// <summary>
		/// ID is a hard-coded literal, not computed from the name. Every ID in this set is
		/// negative, so any range or sign check on these values has to allow numbers below zero.
		/// </summary>
		public const int ID = -129939010;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_enumerate_fixed_drives";
		public const string TYPE = @"V";
		/// <summary>
		/// The four IS_* flags are separate constants and are not derived from TYPE. In this class,
		/// as in every class here, each flag is false.
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Column IDs number the view's columns consecutively from 1. Used as a zero-based ADO.NET
		/// ordinal they are one less: FREE_SPACE_IN_BYTES_COLUMN_ID is 4, which corresponds to
		/// reader ordinal 3.
		/// </summary>
		public const int FIXED_DRIVE_PATH_COLUMN_ID = 1;
		public const int DRIVE_TYPE_COLUMN_ID = 2;
		public const int DRIVE_TYPE_DESC_COLUMN_ID = 3;
		public const int FREE_SPACE_IN_BYTES_COLUMN_ID = 4;
	}

	#endregion

	#region sys.dm_os_file_exists instance set

	/// <summary>
	/// Describes sys.dm_os_file_exists, which returns three columns numbered 1 to 3 by the
	/// constants below. Like the views, it carries a bracketed FULL_NAME built from SCHEMA and
	/// NAME.
	/// </summary>
	public static class SysDmOsFileExistsTraits {
		public const string FULL_NAME = @"[sys].[dm_os_file_exists]";
		public const int ID = -898697527;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_file_exists";
		/// <summary>
		/// "IF" is the sys.objects type code for an inline table-valued function. It is the only
		/// TYPE in this set that is not "V". The IS_TABLE_FUNCTION flag below is its own constant
		/// and is set independently of this code.
		/// </summary>
		public const string TYPE = @"IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int FILE_EXISTS_COLUMN_ID = 1;
		public const int FILE_IS_A_DIRECTORY_COLUMN_ID = 2;
		public const int PARENT_DIRECTORY_EXISTS_COLUMN_ID = 3;
	}

	#endregion

	#region sys.dm_os_host_info instance set

	/// <summary>
	/// Describes the sys.dm_os_host_info view with six columns. Its ordinals run from
	/// HOST_PLATFORM_COLUMN_ID at 1 through OS_LANGUAGE_VERSION_COLUMN_ID at 6, so any column index
	/// for this view outside 1..6 matches nothing here.
	/// </summary>
	public static class SysDmOsHostInfoTraits {
		public const string FULL_NAME = @"[sys].[dm_os_host_info]";
		public const int ID = -558058590;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_host_info";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int HOST_PLATFORM_COLUMN_ID = 1;
		public const int HOST_DISTRIBUTION_COLUMN_ID = 2;
		public const int HOST_RELEASE_COLUMN_ID = 3;
		public const int HOST_SERVICE_PACK_LEVEL_COLUMN_ID = 4;
		public const int HOST_SKU_COLUMN_ID = 5;
		public const int OS_LANGUAGE_VERSION_COLUMN_ID = 6;
	}

	#endregion

	#region sys.dm_os_hosts instance set

	/// <summary>
	/// Describes the sys.dm_os_hosts view with nine columns, numbered 1 to 9. This is the first
	/// class in the set where column constants share stems with the object constants TYPE and NAME.
	/// </summary>
	public static class SysDmOsHostsTraits {
		public const string FULL_NAME = @"[sys].[dm_os_hosts]";
		public const int ID = -1061705188;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_hosts";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int HOST_ADDRESS_COLUMN_ID = 1;
		/// <summary>
		/// TYPE_COLUMN_ID is the ordinal (2) of a column called type and has nothing to do with the
		/// class's TYPE constant "V". Likewise NAME_COLUMN_ID (3) is a column position, while NAME
		/// is the view's own name string.
		/// </summary>
		public const int TYPE_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int ENQUEUED_TASKS_COUNT_COLUMN_ID = 4;
		public const int ACTIVE_TASKS_COUNT_COLUMN_ID = 5;
		public const int COMPLETED_IOS_COUNT_COLUMN_ID = 6;
		public const int COMPLETED_IOS_IN_BYTES_COLUMN_ID = 7;
		public const int ACTIVE_IOS_COUNT_COLUMN_ID = 8;
		public const int DEFAULT_MEMORY_CLERK_ADDRESS_COLUMN_ID = 9;
	}

	#endregion

	#region sys.dm_os_latch_stats instance set

	/// <summary>
	/// Describes the sys.dm_os_latch_stats view with four columns. The ordinals run 1 to 4 in the
	/// order latch class, waiting request count, wait time and maximum wait time, as named by the
	/// constants.
	/// </summary>
	public static class SysDmOsLatchStatsTraits {
		public const string FULL_NAME = @"[sys].[dm_os_latch_stats]";
		public const int ID = -240827362;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_latch_stats";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int LATCH_CLASS_COLUMN_ID = 1;
		public const int WAITING_REQUESTS_COUNT_COLUMN_ID = 2;
		public const int WAIT_TIME_MS_COLUMN_ID = 3;
		public const int MAX_WAIT_TIME_MS_COLUMN_ID = 4;
	}

	#endregion

	#region sys.dm_os_loaded_modules instance set

	/// <summary>
	/// Describes the sys.dm_os_loaded_modules view with twelve columns. Here NAME_COLUMN_ID is the
	/// last ordinal, 12, whereas in the cache and clerk classes a name column sits near the front.
	/// A name-column position therefore cannot be assumed from another class.
	/// </summary>
	public static class SysDmOsLoadedModulesTraits {
		public const string FULL_NAME = @"[sys].[dm_os_loaded_modules]";
		public const int ID = -1035533931;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_loaded_modules";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int BASE_ADDRESS_COLUMN_ID = 1;
		public const int FILE_VERSION_COLUMN_ID = 2;
		public const int PRODUCT_VERSION_COLUMN_ID = 3;
		public const int DEBUG_COLUMN_ID = 4;
		public const int PATCHED_COLUMN_ID = 5;
		public const int PRERELEASE_COLUMN_ID = 6;
		public const int PRIVATE_BUILD_COLUMN_ID = 7;
		public const int SPECIAL_BUILD_COLUMN_ID = 8;
		public const int LANGUAGE_COLUMN_ID = 9;
		public const int COMPANY_COLUMN_ID = 10;
		public const int DESCRIPTION_COLUMN_ID = 11;
		public const int NAME_COLUMN_ID = 12;
	}

	#endregion

	#region sys.dm_os_memory_allocations instance set

	/// <summary>
	/// Describes the sys.dm_os_memory_allocations view with ten columns numbered 1 to 10.
	/// MEMORY_OBJECT_ADDRESS_COLUMN_ID is 4 here but 1 in the memory objects class and 12 in the
	/// cache entries class. Each class's ordinals must be read from that class only.
	/// </summary>
	public static class SysDmOsMemoryAllocationsTraits {
		public const string FULL_NAME = @"[sys].[dm_os_memory_allocations]";
		public const int ID = -1045383193;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_memory_allocations";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int MEMORY_ALLOCATION_ADDRESS_COLUMN_ID = 1;
		public const int SIZE_IN_BYTES_COLUMN_ID = 2;
		public const int CREATION_TIME_COLUMN_ID = 3;
		public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 4;
		public const int MEMORY_NODE_ID_COLUMN_ID = 5;
		public const int ALLOCATOR_STACK_ADDRESS_COLUMN_ID = 6;
		public const int SOURCE_FILE_COLUMN_ID = 7;
		public const int LINE_NUM_COLUMN_ID = 8;
		public const int SEQUENCE_NUM_COLUMN_ID = 9;
		public const int TAG_COLUMN_ID = 10;
	}

	#endregion

	#region sys.dm_os_memory_broker_clerks instance set

	/// <summary>
	/// Describes the sys.dm_os_memory_broker_clerks view with nine columns. CLERK_NAME_COLUMN_ID is
	/// 1 and INTERNAL_FREED_KB_COLUMN_ID closes the set at 9.
	/// </summary>
	public static class SysDmOsMemoryBrokerClerksTraits {
		public const string FULL_NAME = @"[sys].[dm_os_memory_broker_clerks]";
		public const int ID = -551361778;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_memory_broker_clerks";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CLERK_NAME_COLUMN_ID = 1;
		public const int TOTAL_KB_COLUMN_ID = 2;
		public const int SIMULATED_KB_COLUMN_ID = 3;
		public const int SIMULATION_BENEFIT_COLUMN_ID = 4;
		public const int INTERNAL_BENEFIT_COLUMN_ID = 5;
		public const int EXTERNAL_BENEFIT_COLUMN_ID = 6;
		public const int VALUE_OF_MEMORY_COLUMN_ID = 7;
		public const int PERIODIC_FREED_KB_COLUMN_ID = 8;
		public const int INTERNAL_FREED_KB_COLUMN_ID = 9;
	}

	#endregion

	#region sys.dm_os_memory_brokers instance set

	/// <summary>
	/// Describes the sys.dm_os_memory_brokers view with nine columns. POOL_ID_COLUMN_ID is 1 here,
	/// while the cache entries class places its pool id column at 15 and the memory pools class at
	/// 2.
	/// </summary>
	public static class SysDmOsMemoryBrokersTraits {
		public const string FULL_NAME = @"[sys].[dm_os_memory_brokers]";
		public const int ID = -1055124494;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_memory_brokers";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int POOL_ID_COLUMN_ID = 1;
		public const int MEMORY_BROKER_TYPE_COLUMN_ID = 2;
		public const int ALLOCATIONS_KB_COLUMN_ID = 3;
		public const int ALLOCATIONS_KB_PER_SEC_COLUMN_ID = 4;
		public const int PREDICTED_ALLOCATIONS_KB_COLUMN_ID = 5;
		public const int TARGET_ALLOCATIONS_KB_COLUMN_ID = 6;
		public const int FUTURE_ALLOCATIONS_KB_COLUMN_ID = 7;
		public const int OVERALL_LIMIT_KB_COLUMN_ID = 8;
		public const int LAST_NOTIFICATION_COLUMN_ID = 9;
	}

	#endregion

	#region sys.dm_os_memory_cache_clock_hands instance set

	/// <summary>
	/// Describes the sys.dm_os_memory_cache_clock_hands view with twelve columns. Its first three
	/// ordinals (cache address 1, name 2, type 3) match those of the cache counters, cache entries
	/// and cache hash tables classes. Code that reads only those three columns can use the same
	/// positions for all four views.
	/// </summary>
	public static class SysDmOsMemoryCacheClockHandsTraits {
		public const string FULL_NAME = @"[sys].[dm_os_memory_cache_clock_hands]";
		public const int ID = -511266813;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_memory_cache_clock_hands";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CACHE_ADDRESS_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID = 3;
		public const int CLOCK_HAND_COLUMN_ID = 4;
		public const int CLOCK_STATUS_COLUMN_ID = 5;
		public const int ROUNDS_COUNT_COLUMN_ID = 6;
		public const int REMOVED_ALL_ROUNDS_COUNT_COLUMN_ID = 7;
		public const int UPDATED_LAST_ROUND_COUNT_COLUMN_ID = 8;
		public const int REMOVED_LAST_ROUND_COUNT_COLUMN_ID = 9;
		public const int LAST_TICK_TIME_COLUMN_ID = 10;
		public const int ROUND_START_TIME_COLUMN_ID = 11;
		public const int LAST_ROUND_START_TIME_COLUMN_ID = 12;
	}

	#endregion

	#region sys.dm_os_memory_cache_counters instance set

	/// <summary>
	/// Describes the sys.dm_os_memory_cache_counters view with seven columns. Columns 1 to 3 follow
	/// the shared cache layout, and the page and entry counts occupy 4 to 7.
	/// </summary>
	public static class SysDmOsMemoryCacheCountersTraits {
		public const string FULL_NAME = @"[sys].[dm_os_memory_cache_counters]";
		public const int ID = -267822312;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_memory_cache_counters";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CACHE_ADDRESS_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID = 3;
		public const int PAGES_KB_COLUMN_ID = 4;
		public const int PAGES_IN_USE_KB_COLUMN_ID = 5;
		public const int ENTRIES_COUNT_COLUMN_ID = 6;
		public const int ENTRIES_IN_USE_COUNT_COLUMN_ID = 7;
	}

	#endregion

	#region sys.dm_os_memory_cache_entries instance set

	/// <summary>
	/// Describes the sys.dm_os_memory_cache_entries view with twenty-one columns, numbered 1 to 21
	/// with no gaps. After the shared cache prefix of 1 to 3, the entry address starts at 4 and
	/// VALUE_COLUMN_ID ends the list at 21.
	/// </summary>
	public static class SysDmOsMemoryCacheEntriesTraits {
		public const string FULL_NAME = @"[sys].[dm_os_memory_cache_entries]";
		public const int ID = -461194620;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_memory_cache_entries";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CACHE_ADDRESS_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID = 3;
		public const int ENTRY_ADDRESS_COLUMN_ID = 4;
		public const int ENTRY_DATA_ADDRESS_COLUMN_ID = 5;
		public const int IN_USE_COUNT_COLUMN_ID = 6;
		public const int IS_DIRTY_COLUMN_ID = 7;
		public const int DISK_IOS_COUNT_COLUMN_ID = 8;
		public const int CONTEXT_SWITCHES_COUNT_COLUMN_ID = 9;
		public const int ORIGINAL_COST_COLUMN_ID = 10;
		public const int CURRENT_COST_COLUMN_ID = 11;
		public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 12;
		public const int PAGES_KB_COLUMN_ID = 13;
		/// <summary>
		/// ENTRY_DATA_COLUMN_ID (14) and ENTRY_DATA_ADDRESS_COLUMN_ID (5) are distinct columns with
		/// similar names. Swapping them reads a different column without any compile-time error,
		/// because both are plain ints.
		/// </summary>
		public const int ENTRY_DATA_COLUMN_ID = 14;
		public const int POOL_ID_COLUMN_ID = 15;
		public const int TIME_TO_GENERATE_COLUMN_ID = 16;
		public const int USE_COUNT_COLUMN_ID = 17;
		public const int AVERAGE_TIME_BETWEEN_USES_COLUMN_ID = 18;
		public const int TIME_SINCE_LAST_USE_COLUMN_ID = 19;
		public const int PROBABILITY_OF_REUSE_COLUMN_ID = 20;
		public const int VALUE_COLUMN_ID = 21;
	}

	#endregion

	#region sys.dm_os_memory_cache_hash_tables instance set

	/// <summary>
	/// Describes the sys.dm_os_memory_cache_hash_tables view with fourteen columns. It shares the
	/// cache prefix of 1 to 3, then lists bucket and hit/miss statistics through 14.
	/// </summary>
	public static class SysDmOsMemoryCacheHashTablesTraits {
		public const string FULL_NAME = @"[sys].[dm_os_memory_cache_hash_tables]";
		public const int ID = -428028999;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_memory_cache_hash_tables";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int CACHE_ADDRESS_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID = 3;
		public const int TABLE_LEVEL_COLUMN_ID = 4;
		public const int BUCKETS_COUNT_COLUMN_ID = 5;
		public const int BUCKETS_IN_USE_COUNT_COLUMN_ID = 6;
		public const int BUCKETS_MIN_LENGTH_COLUMN_ID = 7;
		public const int BUCKETS_MAX_LENGTH_COLUMN_ID = 8;
		public const int BUCKETS_AVG_LENGTH_COLUMN_ID = 9;
		public const int BUCKETS_MAX_LENGTH_EVER_COLUMN_ID = 10;
		public const int HITS_COUNT_COLUMN_ID = 11;
		public const int MISSES_COUNT_COLUMN_ID = 12;
		public const int BUCKETS_AVG_SCAN_HIT_LENGTH_COLUMN_ID = 13;
		public const int BUCKETS_AVG_SCAN_MISS_LENGTH_COLUMN_ID = 14;
	}

	#endregion

	#region sys.dm_os_memory_clerks instance set

	/// <summary>
	/// Describes the sys.dm_os_memory_clerks view with thirteen columns. TYPE_COLUMN_ID is 2 and
	/// NAME_COLUMN_ID is 3, the reverse of the cache classes, where name is 2 and type is 3.
	/// </summary>
	public static class SysDmOsMemoryClerksTraits {
		public const string FULL_NAME = @"[sys].[dm_os_memory_clerks]";
		public const int ID = -637153227;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_memory_clerks";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int MEMORY_CLERK_ADDRESS_COLUMN_ID = 1;
		public const int TYPE_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int MEMORY_NODE_ID_COLUMN_ID = 4;
		public const int PAGES_KB_COLUMN_ID = 5;
		public const int VIRTUAL_MEMORY_RESERVED_KB_COLUMN_ID = 6;
		public const int VIRTUAL_MEMORY_COMMITTED_KB_COLUMN_ID = 7;
		public const int AWE_ALLOCATED_KB_COLUMN_ID = 8;
		public const int SHARED_MEMORY_RESERVED_KB_COLUMN_ID = 9;
		public const int SHARED_MEMORY_COMMITTED_KB_COLUMN_ID = 10;
		public const int PAGE_SIZE_IN_BYTES_COLUMN_ID = 11;
		public const int PAGE_ALLOCATOR_ADDRESS_COLUMN_ID = 12;
		public const int HOST_ADDRESS_COLUMN_ID = 13;
	}

	#endregion

	#region sys.dm_os_memory_node_access_stats instance set

	/// <summary>
	/// Describes the sys.dm_os_memory_node_access_stats view with five columns, numbered 1 to 5.
	/// The two node columns come first, then the page class and the read and write counts.
	/// </summary>
	public static class SysDmOsMemoryNodeAccessStatsTraits {
		public const string FULL_NAME = @"[sys].[dm_os_memory_node_access_stats]";
		public const int ID = -779543734;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_memory_node_access_stats";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int LOCAL_NODE_COLUMN_ID = 1;
		public const int REMOTE_NODE_COLUMN_ID = 2;
		public const int PAGE_CLASS_COLUMN_ID = 3;
		public const int READ_COUNT_COLUMN_ID = 4;
		public const int WRITE_COUNT_COLUMN_ID = 5;
	}

	#endregion

	#region sys.dm_os_memory_nodes instance set

	/// <summary>
	/// Describes the sys.dm_os_memory_nodes view with twelve columns.
	/// SHARED_MEMORY_RESERVED_KB_COLUMN_ID and SHARED_MEMORY_COMMITTED_KB_COLUMN_ID are 6 and 7
	/// here but 9 and 10 in the memory clerks class, despite the identical constant names.
	/// </summary>
	public static class SysDmOsMemoryNodesTraits {
		public const string FULL_NAME = @"[sys].[dm_os_memory_nodes]";
		public const int ID = -46687631;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_memory_nodes";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int MEMORY_NODE_ID_COLUMN_ID = 1;
		public const int VIRTUAL_ADDRESS_SPACE_RESERVED_KB_COLUMN_ID = 2;
		public const int VIRTUAL_ADDRESS_SPACE_COMMITTED_KB_COLUMN_ID = 3;
		public const int LOCKED_PAGE_ALLOCATIONS_KB_COLUMN_ID = 4;
		public const int PAGES_KB_COLUMN_ID = 5;
		public const int SHARED_MEMORY_RESERVED_KB_COLUMN_ID = 6;
		public const int SHARED_MEMORY_COMMITTED_KB_COLUMN_ID = 7;
		public const int CPU_AFFINITY_MASK_COLUMN_ID = 8;
		public const int ONLINE_SCHEDULER_MASK_COLUMN_ID = 9;
		public const int PROCESSOR_GROUP_COLUMN_ID = 10;
		public const int FOREIGN_COMMITTED_KB_COLUMN_ID = 11;
		public const int TARGET_KB_COLUMN_ID = 12;
	}

	#endregion

	#region sys.dm_os_memory_objects instance set

	/// <summary>
	/// Describes the sys.dm_os_memory_objects view with nineteen columns. TYPE_COLUMN_ID is 6 and
	/// NAME_COLUMN_ID is 7 here, unlike 2 and 3 in the hosts class or 3 and 2 in the cache classes.
	/// This is a further case where same-named constants carry different values per class.
	/// </summary>
	public static class SysDmOsMemoryObjectsTraits {
		public const string FULL_NAME = @"[sys].[dm_os_memory_objects]";
		public const int ID = -1021262241;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_memory_objects";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 1;
		public const int PARENT_ADDRESS_COLUMN_ID = 2;
		public const int PAGES_IN_BYTES_COLUMN_ID = 3;
		public const int CREATION_OPTIONS_COLUMN_ID = 4;
		public const int BYTES_USED_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int NAME_COLUMN_ID = 7;
		public const int MEMORY_NODE_ID_COLUMN_ID = 8;
		public const int CREATION_TIME_COLUMN_ID = 9;
		public const int PAGE_SIZE_IN_BYTES_COLUMN_ID = 10;
		public const int MAX_PAGES_IN_BYTES_COLUMN_ID = 11;
		public const int PAGE_ALLOCATOR_ADDRESS_COLUMN_ID = 12;
		public const int CREATION_STACK_ADDRESS_COLUMN_ID = 13;
		public const int SEQUENCE_NUM_COLUMN_ID = 14;
		public const int PARTITION_TYPE_COLUMN_ID = 15;
		public const int PARTITION_TYPE_DESC_COLUMN_ID = 16;
		public const int CONTENTION_FACTOR_COLUMN_ID = 17;
		public const int WAITING_TASKS_COUNT_COLUMN_ID = 18;
		public const int EXCLUSIVE_ACCESS_COUNT_COLUMN_ID = 19;
	}

	#endregion

	#region sys.dm_os_memory_pools instance set

	/// <summary>
	/// Describes the sys.dm_os_memory_pools view with seven columns. The pool address comes first
	/// at 1, the pool id at 2, and the entry counts finish at 7.
	/// </summary>
	public static class SysDmOsMemoryPoolsTraits {
		public const string FULL_NAME = @"[sys].[dm_os_memory_pools]";
		public const int ID = -243150105;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_memory_pools";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int MEMORY_POOL_ADDRESS_COLUMN_ID = 1;
		public const int POOL_ID_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID = 3;
		public const int NAME_COLUMN_ID = 4;
		public const int MAX_FREE_ENTRIES_COUNT_COLUMN_ID = 5;
		public const int FREE_ENTRIES_COUNT_COLUMN_ID = 6;
		public const int REMOVED_IN_ALL_ROUNDS_COUNT_COLUMN_ID = 7;
	}

	#endregion

	#region sys.dm_os_nodes instance set

	/// <summary>
	/// Describes the sys.dm_os_nodes view with seventeen columns. CPU_AFFINITY_MASK_COLUMN_ID is 7
	/// and ONLINE_SCHEDULER_MASK_COLUMN_ID is 15 here, while the memory nodes class places
	/// same-named constants at 8 and 9.
	/// </summary>
	public static class SysDmOsNodesTraits {
		public const string FULL_NAME = @"[sys].[dm_os_nodes]";
		public const int ID = -469313267;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_nodes";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NODE_ID_COLUMN_ID = 1;
		public const int NODE_STATE_DESC_COLUMN_ID = 2;
		public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 3;
		public const int MEMORY_CLERK_ADDRESS_COLUMN_ID = 4;
		public const int IO_COMPLETION_WORKER_ADDRESS_COLUMN_ID = 5;
		public const int MEMORY_NODE_ID_COLUMN_ID = 6;
		public const int CPU_AFFINITY_MASK_COLUMN_ID = 7;
		public const int ONLINE_SCHEDULER_COUNT_COLUMN_ID = 8;
		public const int IDLE_SCHEDULER_COUNT_COLUMN_ID = 9;
		public const int ACTIVE_WORKER_COUNT_COLUMN_ID = 10;
		public const int AVG_LOAD_BALANCE_COLUMN_ID = 11;
		public const int TIMER_TASK_AFFINITY_MASK_COLUMN_ID = 12;
		public const int PERMANENT_TASK_AFFINITY_MASK_COLUMN_ID = 13;
		public const int RESOURCE_MONITOR_STATE_COLUMN_ID = 14;
		public const int ONLINE_SCHEDULER_MASK_COLUMN_ID = 15;
		public const int PROCESSOR_GROUP_COLUMN_ID = 16;
		public const int CPU_COUNT_COLUMN_ID = 17;
	}

	#endregion

	#region sys.dm_os_performance_counters instance set

	/// <summary>
	/// Describes the sys.dm_os_performance_counters view with five columns. The three name columns
	/// come first, at 1 to 3, then the counter value at 4 and the counter type at 5.
	/// </summary>
	public static class SysDmOsPerformanceCountersTraits {
		public const string FULL_NAME = @"[sys].[dm_os_performance_counters]";
		public const int ID = -169782400;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_performance_counters";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_NAME_COLUMN_ID = 1;
		public const int COUNTER_NAME_COLUMN_ID = 2;
		public const int INSTANCE_NAME_COLUMN_ID = 3;
		public const int CNTR_VALUE_COLUMN_ID = 4;
		public const int CNTR_TYPE_COLUMN_ID = 5;
	}

	#endregion

	#region sys.dm_os_process_memory instance set

	/// <summary>
	/// Describes the sys.dm_os_process_memory view with twelve columns numbered 1 to 12. Its
	/// virtual-address-space reserved and committed ordinals are 5 and 6, whereas the memory nodes
	/// class uses 2 and 3 for the same-named constants.
	/// </summary>
	public static class SysDmOsProcessMemoryTraits {
		public const string FULL_NAME = @"[sys].[dm_os_process_memory]";
		public const int ID = -32276936;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_process_memory";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int PHYSICAL_MEMORY_IN_USE_KB_COLUMN_ID = 1;
		public const int LARGE_PAGE_ALLOCATIONS_KB_COLUMN_ID = 2;
		public const int LOCKED_PAGE_ALLOCATIONS_KB_COLUMN_ID = 3;
		public const int TOTAL_VIRTUAL_ADDRESS_SPACE_KB_COLUMN_ID = 4;
		public const int VIRTUAL_ADDRESS_SPACE_RESERVED_KB_COLUMN_ID = 5;
		public const int VIRTUAL_ADDRESS_SPACE_COMMITTED_KB_COLUMN_ID = 6;
		public const int VIRTUAL_ADDRESS_SPACE_AVAILABLE_KB_COLUMN_ID = 7;
		public const int PAGE_FAULT_COUNT_COLUMN_ID = 8;
		public const int MEMORY_UTILIZATION_PERCENTAGE_COLUMN_ID = 9;
		public const int AVAILABLE_COMMIT_LIMIT_KB_COLUMN_ID = 10;
		public const int PROCESS_PHYSICAL_MEMORY_LOW_COLUMN_ID = 11;
		public const int PROCESS_VIRTUAL_MEMORY_LOW_COLUMN_ID = 12;
	}

	#endregion

	#region sys.dm_os_ring_buffers instance set

	/// <summary>
	/// Describes the sys.dm_os_ring_buffers view with four columns. The ring buffer address and
	/// type are 1 and 2, the timestamp is 3, and the record is the last column at 4.
	/// </summary>
	public static class SysDmOsRingBuffersTraits {
		public const string FULL_NAME = @"[sys].[dm_os_ring_buffers]";
		public const int ID = -675193454;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_ring_buffers";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int RING_BUFFER_ADDRESS_COLUMN_ID = 1;
		public const int RING_BUFFER_TYPE_COLUMN_ID = 2;
		public const int TIMESTAMP_COLUMN_ID = 3;
		public const int RECORD_COLUMN_ID = 4;
	}

	#endregion

	#region sys.dm_os_schedulers instance set

	/// <summary>
	/// Describes the sys.dm_os_schedulers view with twenty-seven columns. That is the highest
	/// column ordinal in this set, so a buffer sized by column count must hold 27 entries for this
	/// view.
	/// </summary>
	public static class SysDmOsSchedulersTraits {
		public const string FULL_NAME = @"[sys].[dm_os_schedulers]";
		public const int ID = -1009023505;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_schedulers";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int SCHEDULER_ADDRESS_COLUMN_ID = 1;
		public const int PARENT_NODE_ID_COLUMN_ID = 2;
		public const int SCHEDULER_ID_COLUMN_ID = 3;
		public const int CPU_ID_COLUMN_ID = 4;
		public const int STATUS_COLUMN_ID = 5;
		public const int IS_ONLINE_COLUMN_ID = 6;
		public const int IS_IDLE_COLUMN_ID = 7;
		public const int PREEMPTIVE_SWITCHES_COUNT_COLUMN_ID = 8;
		/// <summary>
		/// CONTEXT_SWITCHES_COUNT_COLUMN_ID is 9 here but 9 in the cache entries class only by
		/// coincidence. The two constants belong to different views and share nothing beyond the
		/// name and value.
		/// </summary>
		public const int CONTEXT_SWITCHES_COUNT_COLUMN_ID = 9;
		public const int IDLE_SWITCHES_COUNT_COLUMN_ID = 10;
		public const int CURRENT_TASKS_COUNT_COLUMN_ID = 11;
		public const int RUNNABLE_TASKS_COUNT_COLUMN_ID = 12;
		public const int CURRENT_WORKERS_COUNT_COLUMN_ID = 13;
		public const int ACTIVE_WORKERS_COUNT_COLUMN_ID = 14;
		public const int WORK_QUEUE_COUNT_COLUMN_ID = 15;
		public const int PENDING_DISK_IO_COUNT_COLUMN_ID = 16;
		public const int LOAD_FACTOR_COLUMN_ID = 17;
		public const int YIELD_COUNT_COLUMN_ID = 18;
		public const int LAST_TIMER_ACTIVITY_COLUMN_ID = 19;
		public const int FAILED_TO_CREATE_WORKER_COLUMN_ID = 20;
		public const int ACTIVE_WORKER_ADDRESS_COLUMN_ID = 21;
		public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 22;
		public const int TASK_MEMORY_OBJECT_ADDRESS_COLUMN_ID = 23;
		public const int QUANTUM_LENGTH_US_COLUMN_ID = 24;
		public const int TOTAL_CPU_USAGE_MS_COLUMN_ID = 25;
		public const int TOTAL_CPU_IDLE_CAPPED_MS_COLUMN_ID = 26;
		public const int TOTAL_SCHEDULER_DELAY_MS_COLUMN_ID = 27;
	}

	#endregion

	#region sys.dm_os_server_diagnostics_log_configurations instance set

	/// <summary>
	/// Describes the sys.dm_os_server_diagnostics_log_configurations view with four columns. The
	/// enabled flag is 1, the path is 2, and the size and file-count limits are 3 and 4.
	/// </summary>
	public static class SysDmOsServerDiagnosticsLogConfigurationsTraits {
		public const string FULL_NAME = @"[sys].[dm_os_server_diagnostics_log_configurations]";
		public const int ID = -1006059056;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_server_diagnostics_log_configurations";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int IS_ENABLED_COLUMN_ID = 1;
		public const int PATH_COLUMN_ID = 2;
		public const int MAX_SIZE_COLUMN_ID = 3;
		public const int MAX_FILES_COLUMN_ID = 4;
	}

	#endregion

	#region sys.dm_os_spinlock_stats instance set

	/// <summary>
	/// Describes the sys.dm_os_spinlock_stats view with six columns. NAME_COLUMN_ID is the first
	/// ordinal, 1, and the collision, spin, sleep and backoff figures follow through 6.
	/// </summary>
	public static class SysDmOsSpinlockStatsTraits {
		public const string FULL_NAME = @"[sys].[dm_os_spinlock_stats]";
		public const int ID = -772557003;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_spinlock_stats";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NAME_COLUMN_ID = 1;
		public const int COLLISIONS_COLUMN_ID = 2;
		public const int SPINS_COLUMN_ID = 3;
		public const int SPINS_PER_COLLISION_COLUMN_ID = 4;
		public const int SLEEP_TIME_COLUMN_ID = 5;
		public const int BACKOFFS_COLUMN_ID = 6;
	}

	#endregion

	#region sys.dm_os_stacks instance set

	/// <summary>
	/// Describes the sys.dm_os_stacks view, the narrowest view here with three columns. The stack
	/// address is 1, the frame index is 2 and the frame address is 3.
	/// </summary>
	public static class SysDmOsStacksTraits {
		public const string FULL_NAME = @"[sys].[dm_os_stacks]";
		public const int ID = -723800187;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_stacks";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int STACK_ADDRESS_COLUMN_ID = 1;
		public const int FRAME_INDEX_COLUMN_ID = 2;
		public const int FRAME_ADDRESS_COLUMN_ID = 3;
	}

	#endregion
}
