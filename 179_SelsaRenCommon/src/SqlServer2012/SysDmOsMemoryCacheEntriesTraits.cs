/*
 * Compile-time constants for [sys].[dm_os_memory_cache_entries], type code "V": the bracketed full
 * name built from SCHEMA and NAME, a numeric ID, four false flags and twenty-one 1-based column
 * ordinals. As consts, they are inlined into callers at build time.
 */
namespace SelsaRen.Common.SqlServer2012
{

	/// <summary>Static metadata and traits for [sys].[dm_os_memory_cache_entries]</summary>
	public static class SysDmOsMemoryCacheEntriesTraits
	{
		public const string FULL_NAME = @"[sys].[dm_os_memory_cache_entries]";
		public const int ID = -461194620;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_memory_cache_entries";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals run from 1 to 21 without gaps. A zero-based reader position is one lower, so
		/// ENTRY_DATA at 14 is position 13.
		/// </summary>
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
		public const int ENTRY_DATA_COLUMN_ID = 14;
		/// <summary>
		/// POOL_ID at 15 and PAGES_KB at 13 differ from the ordinals of the same names in the
		/// memory brokers and cache counters classes.
		/// </summary>
		public const int POOL_ID_COLUMN_ID = 15;
		public const int TIME_TO_GENERATE_COLUMN_ID = 16;
		public const int USE_COUNT_COLUMN_ID = 17;
		public const int AVERAGE_TIME_BETWEEN_USES_COLUMN_ID = 18;
		public const int TIME_SINCE_LAST_USE_COLUMN_ID = 19;
		public const int PROBABILITY_OF_REUSE_COLUMN_ID = 20;
		public const int VALUE_COLUMN_ID = 21;
	}
}
