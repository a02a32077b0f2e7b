/*
 * Compile-time constants for [sys].[dm_logpoolmgr_freepools]: its full and split names, ID, type
 * code, four false flags and seven 1-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{

	/// <summary>Static metadata and traits for [sys].[dm_logpoolmgr_freepools]</summary>
	public static class SysDmLogpoolmgrFreepoolsTraits
	{
		public const string FULL_NAME = @"[sys].[dm_logpoolmgr_freepools]";
		public const int ID = -607142222;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_logpoolmgr_freepools";
		public const string TYPE = @"IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// DATABASE_ID and RECOVERY_UNIT_ID take ordinals 1 and 2 here, as in the other logpoolmgr
		/// classes, while the remaining five run from 3 to 7 without gaps.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
		public const int BUFFER_SIZE_COLUMN_ID = 3;
		public const int OCCURRENCES_COLUMN_ID = 4;
		public const int FREQUENT_COLUMN_ID = 5;
		public const int WARM_COUNT_COLUMN_ID = 6;
		public const int COLD_COUNT_COLUMN_ID = 7;
	}
}
