/*
 * Holds compile-time constants that describe the [sys].[dm_logpool_consumers] object: its
 * bracketed full name, schema and bare name, a numeric ID, a type code, four classification flags
 * and one ordinal per column. Nothing here runs or keeps state, and callers read the constants
 * directly. Because C# inlines const values into the assemblies that use them, a changed value
 * only reaches those callers after they are rebuilt.
 */
namespace SelsaRen.Common.SqlServer2012
{

	/// <summary>Static metadata and traits for [sys].[dm_logpool_consumers]</summary>
	public static class SysDmLogpoolConsumersTraits
	{
		/// <summary>
		/// FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined by a dot, so
		/// keep the three strings in step when editing any of them.
		/// </summary>
		public const string FULL_NAME = @"[sys].[dm_logpool_consumers]";
		public const int ID = -731904471;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_logpool_consumers";
		/// <summary>
		/// The type code "IF" differs from the "V" carried by several sibling classes in this
		/// namespace.
		/// </summary>
		public const string TYPE = @"IF";
		/// <summary>
		/// All four flags are false for this object, so no check against any of them succeeds here.
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Column ordinals are 1-based and run without gaps from 1 to 49 in declaration order.
		/// Against a zero-based index, such as a data reader position, subtract one, so
		/// START_LSN_COLUMN_ID 15 maps to position 14.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
		public const int CONSUMER_ID_COLUMN_ID = 3;
		public const int CONSUMER_NAME_COLUMN_ID = 4;
		public const int RESOURCE_POOL_ID_COLUMN_ID = 5;
		public const int IS_IDLE_COLUMN_ID = 6;
		public const int WAIT_TIME_BEFORE_IDLE_COLUMN_ID = 7;
		public const int PROGRESS_CATEGORY_COLUMN_ID = 8;
		public const int PERSISTENT_ONLY_COLUMN_ID = 9;
		public const int FULL_BLOCK_ONLY_COLUMN_ID = 10;
		public const int SHARE_INTENTION_COLUMN_ID = 11;
		public const int SCAN_DIRECTION_COLUMN_ID = 12;
		public const int READ_AHEAD_TARGET_COLUMN_ID = 13;
		public const int STATS_ENABLED_COLUMN_ID = 14;
		public const int START_LSN_COLUMN_ID = 15;
		public const int CURRENT_LSN_COLUMN_ID = 16;
		public const int END_LOG_BLOCK_ID_COLUMN_ID = 17;
		public const int CURRENT_CACHE_BUFFER_COLUMN_ID = 18;
		public const int INCOMPLETE_CACHE_BUFFER_COLUMN_ID = 19;
		public const int REACHED_END_COLUMN_ID = 20;
		public const int OUTSTANDING_READ_COLUMN_ID = 21;
		public const int READ_AHEAD_DONE_COLUMN_ID = 22;
		public const int NEXT_READ_AHEAD_LSN_COLUMN_ID = 23;
		public const int READ_AHEAD_DISTANCE_COLUMN_ID = 24;
		public const int PRIVATE_POOL_SIZE_COLUMN_ID = 25;
		public const int PRIVATE_POOL_LAST_ACCESS_POINT_COLUMN_ID = 26;
		public const int PRIVATE_POOL_LAST_RA_ACCESS_POINT_COLUMN_ID = 27;
		public const int PRIVATE_POOL_HITS_COLUMN_ID = 28;
		public const int PRIVATE_POOL_MISSES_COLUMN_ID = 29;
		public const int PRIVATE_POOL_HITS_RA_COLUMN_ID = 30;
		public const int PRIVATE_POOL_MISSES_RA_COLUMN_ID = 31;
		public const int PRIVATE_POOL_HIT_SEARCH_LENGTH_COLUMN_ID = 32;
		public const int PRIVATE_POOL_MISS_SEARCH_LENGTH_COLUMN_ID = 33;
		public const int PRIVATE_POOL_HITS_SEARCH_LENGTH_RA_COLUMN_ID = 34;
		public const int PRIVATE_POOL_MISS_SEARCH_LENGTH_RA_COLUMN_ID = 35;
		public const int REFERENCE_COUNT_COLUMN_ID = 36;
		public const int FREE_REF_SLOT_OCCUPIED_COLUMN_ID = 37;
		public const int TARGET_PRIVATE_POOL_SIZE_COLUMN_ID = 38;
		public const int TRUNCATE_POINT_COLUMN_ID = 39;
		public const int MEM_STATUS_COLUMN_ID = 40;
		public const int SCAN_STATUS_COLUMN_ID = 41;
		public const int CONSUMED_BLOCK_COUNT_COLUMN_ID = 42;
		public const int CACHE_MISSES_COLUMN_ID = 43;
		public const int SIGMA_BLOCKS_AHEAD_COLUMN_ID = 44;
		public const int BLOCKS_FROM_LC_COLUMN_ID = 45;
		public const int BLOCKS_FROM_LOGPOOL_COLUMN_ID = 46;
		public const int BLOCKS_FROM_DISK_COLUMN_ID = 47;
		public const int LOG_CONSUMER_DELETING_COLUMN_ID = 48;
		public const int LOG_CONSUMER_REF_COUNTER_COLUMN_ID = 49;
	}
}
