/*
 * Compile-time constants for [sys].[dm_logpool_stats], with type code "V", its names, ID, four
 * false flags and the 1-based ordinals of eight columns.
 */
namespace SelsaRen.Common.SqlServer2012
{

	/// <summary>Static metadata and traits for [sys].[dm_logpool_stats]</summary>
	public static class SysDmLogpoolStatsTraits
	{
		public const string FULL_NAME = @"[sys].[dm_logpool_stats]";
		public const int ID = -64117504;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_logpool_stats";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// The same column name can carry a different ordinal in other classes here. For example,
		/// MEM_STATUS_COLUMN_ID is 7 in this class but 40 in the consumers class, so always qualify
		/// it with the class.
		/// </summary>
		public const int HASH_HIT_TOTAL_SEARCH_LENGTH_COLUMN_ID = 1;
		public const int HASH_MISS_TOTAL_SEARCH_LENGTH_COLUMN_ID = 2;
		public const int HASH_HITS_COLUMN_ID = 3;
		public const int HASH_MISSES_COLUMN_ID = 4;
		public const int HASH_BUCKET_COUNT_COLUMN_ID = 5;
		public const int MEM_STATUS_STAMP_COLUMN_ID = 6;
		public const int MEM_STATUS_COLUMN_ID = 7;
		public const int LOGPOOLMGR_COUNT_COLUMN_ID = 8;
	}
}
