/*
 * Compile-time constants for [sys].[dm_os_latch_stats], type code "V", with its names, ID, four
 * false flags and four 1-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{

	/// <summary>Static metadata and traits for [sys].[dm_os_latch_stats]</summary>
	public static class SysDmOsLatchStatsTraits
	{
		public const string FULL_NAME = @"[sys].[dm_os_latch_stats]";
		public const int ID = -240827362;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_os_latch_stats";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// LATCH_CLASS leads at 1 and MAX_WAIT_TIME_MS ends at 4, with no gaps between.
		/// </summary>
		public const int LATCH_CLASS_COLUMN_ID = 1;
		public const int WAITING_REQUESTS_COUNT_COLUMN_ID = 2;
		public const int WAIT_TIME_MS_COLUMN_ID = 3;
		public const int MAX_WAIT_TIME_MS_COLUMN_ID = 4;
	}
}
