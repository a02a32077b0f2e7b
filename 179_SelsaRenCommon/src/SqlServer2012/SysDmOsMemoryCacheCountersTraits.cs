/*
 * Compile-time constants for [sys].[dm_os_memory_cache_counters], type code "V", holding its
 * names, ID, four false flags and seven 1-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{

	/// <summary>Static metadata and traits for [sys].[dm_os_memory_cache_counters]</summary>
	public static class SysDmOsMemoryCacheCountersTraits
	{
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
		/// <summary>
		/// PAGES_KB is 4 here but 13 in the cache entries class, so the ordinal must come from the
		/// class that matches the object queried.
		/// </summary>
		public const int PAGES_KB_COLUMN_ID = 4;
		public const int PAGES_IN_USE_KB_COLUMN_ID = 5;
		public const int ENTRIES_COUNT_COLUMN_ID = 6;
		public const int ENTRIES_IN_USE_COUNT_COLUMN_ID = 7;
	}
}
