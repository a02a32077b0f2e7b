/*
 * Constants for [sys].[dm_fts_memory_pools]: its name parts, ID, view type code, four false flags
 * and five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDmFtsMemoryPoolsTraits
	{
		/// <summary>
		/// Equals "[" + SCHEMA + "].[" + NAME + "]".
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_fts_memory_pools]";
		public const int ID = -231667132;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_fts_memory_pools";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals run 1 to 5 without gaps.
		/// </summary>
		public const int POOL_ID_COLUMN_ID = 1;
		public const int BUFFER_SIZE_COLUMN_ID = 2;
		public const int MIN_BUFFER_LIMIT_COLUMN_ID = 3;
		public const int MAX_BUFFER_LIMIT_COLUMN_ID = 4;
		public const int BUFFER_COUNT_COLUMN_ID = 5;
	}
}
