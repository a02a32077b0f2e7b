/*
 * Compile-time constants for [sys].[dm_logpoolmgr_respoolsize], giving its bracketed and split
 * names, ID, type code, four false flags and four column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{

	/// <summary>Static metadata and traits for [sys].[dm_logpoolmgr_respoolsize]</summary>
	public static class SysDmLogpoolmgrRespoolsizeTraits
	{
		public const string FULL_NAME = @"[sys].[dm_logpoolmgr_respoolsize]";
		public const int ID = -343710968;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_logpoolmgr_respoolsize";
		public const string TYPE = @"IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals are 1-based and SIZE at 4 is the last. RESOURCE_POOL_ID is 3 here but 5 in the
		/// consumers class.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
		public const int RESOURCE_POOL_ID_COLUMN_ID = 3;
		public const int SIZE_COLUMN_ID = 4;
	}
}
