/*
 * Constants for [sys].[dm_fts_memory_buffers]: its name parts, ID, view type code, four false
 * flags and seven column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDmFtsMemoryBuffersTraits
	{
		/// <summary>
		/// Joins the bracketed SCHEMA and NAME with a dot.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_fts_memory_buffers]";
		public const int ID = -599325421;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_fts_memory_buffers";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals run 1 to 7. MEMORY_ADDRESS is at 2 here but at other positions in other
		/// full-text traits classes.
		/// </summary>
		public const int POOL_ID_COLUMN_ID = 1;
		public const int MEMORY_ADDRESS_COLUMN_ID = 2;
		public const int NAME_COLUMN_ID = 3;
		public const int IS_FREE_COLUMN_ID = 4;
		public const int ROW_COUNT_COLUMN_ID = 5;
		public const int BYTES_USED_COLUMN_ID = 6;
		public const int PERCENT_USED_COLUMN_ID = 7;
	}
}
