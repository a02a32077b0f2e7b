/*
 * Compile-time constants naming [sys].[dm_logpool_hashentries], with its schema, name, ID, type
 * code "V", four false flags and the 1-based ordinals of its five columns.
 */
namespace SelsaRen.Common.SqlServer2012
{

	/// <summary>Static metadata and traits for [sys].[dm_logpool_hashentries]</summary>
	public static class SysDmLogpoolHashentriesTraits
	{
		public const string FULL_NAME = @"[sys].[dm_logpool_hashentries]";
		public const int ID = -811139055;
		public const string SCHEMA = @"sys";
		public const string NAME = @"dm_logpool_hashentries";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals run from 1 to 5 with no gaps, and BUCKET_NO comes first.
		/// </summary>
		public const int BUCKET_NO_COLUMN_ID = 1;
		public const int DATABASE_ID_COLUMN_ID = 2;
		public const int RECOVERY_UNIT_ID_COLUMN_ID = 3;
		public const int LOG_BLOCK_ID_COLUMN_ID = 4;
		public const int CACHE_BUFFER_COLUMN_ID = 5;
	}
}
