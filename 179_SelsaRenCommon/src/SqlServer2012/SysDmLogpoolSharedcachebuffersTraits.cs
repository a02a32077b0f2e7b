/*
 * Compile-time constants for [sys].[dm_logpool_sharedcachebuffers]: the bracketed full name built
 * from SCHEMA and NAME, a numeric ID, the type code, four classification flags and 1-based
 * ordinals for seventeen columns. Being const, these values are copied into calling assemblies at
 * build time.
 */
namespace SelsaRen.Common.SqlServer2012
{

	/// <summary>Static metadata and traits for [sys].[dm_logpool_sharedcachebuffers]</summary>
	public static class SysDmLogpoolSharedcachebuffersTraits
	{
		public const string FULL_NAME = @"[sys].[dm_logpool_sharedcachebuffers]";
		public const int ID = -321212601;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_logpool_sharedcachebuffers";
		public const string TYPE = @"IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals run from 1 to 17 without gaps, so the highest, WEIGHT at 17, equals the number
		/// of ordinals defined here.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
		public const int LOG_BLOCK_ID_COLUMN_ID = 3;
		public const int CACHE_BUFFER_COLUMN_ID = 4;
		public const int SIZE_COLUMN_ID = 5;
		public const int REF_COUNTER_COLUMN_ID = 6;
		public const int FUTURE_INTEREST_COLUMN_ID = 7;
		public const int IS_PUSHED_COLUMN_ID = 8;
		public const int DISK_READ_CONSUMER_ID_COLUMN_ID = 9;
		public const int IS_LOG_READ_AHEAD_COLUMN_ID = 10;
		public const int IS_TRAN_CONSUMED_COLUMN_ID = 11;
		public const int IS_HADRON_CONSUMED_COLUMN_ID = 12;
		public const int IS_REPLAY_CONSUMED_COLUMN_ID = 13;
		public const int IS_REPL_CONSUMED_COLUMN_ID = 14;
		public const int PERSISTENCE_STATUS_COLUMN_ID = 15;
		public const int ENTRY_SCAN_DIRECTION_COLUMN_ID = 16;
		public const int WEIGHT_COLUMN_ID = 17;
	}
}
