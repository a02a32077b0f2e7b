/*
 * Describes the object [sys].[dm_db_index_physical_stats] with compile-time constants only: its
 * bracketed full name, schema, name, numeric ID, object type code and four flags, then one
 * position per result column. Nothing runs and no state is kept. Because the members are const, C#
 * copies their values into each calling assembly at compile time, so a changed value reaches
 * callers only after they are rebuilt.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysDmDbIndexPhysicalStatsTraits
	{
		/// <summary>
		/// Kept in step by hand with SCHEMA and NAME as [schema].[name], so editing one of the
		/// three means editing the others.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_db_index_physical_stats]";
		public const int ID = -333557461;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_index_physical_stats";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int INDEX_ID_COLUMN_ID = 3;
		public const int PARTITION_NUMBER_COLUMN_ID = 4;
		public const int INDEX_TYPE_DESC_COLUMN_ID = 5;
		public const int ALLOC_UNIT_TYPE_DESC_COLUMN_ID = 6;
		public const int INDEX_DEPTH_COLUMN_ID = 7;
		public const int INDEX_LEVEL_COLUMN_ID = 8;
		public const int AVG_FRAGMENTATION_IN_PERCENT_COLUMN_ID = 9;
		public const int FRAGMENT_COUNT_COLUMN_ID = 10;
		public const int AVG_FRAGMENT_SIZE_IN_PAGES_COLUMN_ID = 11;
		public const int PAGE_COUNT_COLUMN_ID = 12;
		public const int AVG_PAGE_SPACE_USED_IN_PERCENT_COLUMN_ID = 13;
		public const int RECORD_COUNT_COLUMN_ID = 14;
		public const int GHOST_RECORD_COUNT_COLUMN_ID = 15;
		public const int VERSION_GHOST_RECORD_COUNT_COLUMN_ID = 16;
		public const int MIN_RECORD_SIZE_IN_BYTES_COLUMN_ID = 17;
		public const int MAX_RECORD_SIZE_IN_BYTES_COLUMN_ID = 18;
		public const int AVG_RECORD_SIZE_IN_BYTES_COLUMN_ID = 19;
		public const int FORWARDED_RECORD_COUNT_COLUMN_ID = 20;
		public const int COMPRESSED_PAGE_COUNT_COLUMN_ID = 21;
		public const int HOBT_ID_COLUMN_ID = 22;
		public const int COLUMNSTORE_DELETE_BUFFER_STATE_COLUMN_ID = 23;
		public const int COLUMNSTORE_DELETE_BUFFER_STATE_DESC_COLUMN_ID = 24;
	}
}
