/*
 * Holds compile-time constants describing the SQL Server object sys.dm_db_index_physical_stats:
 * its quoted full name, schema, bare name, object ID, type code, flags and the ordinal of each
 * result column. Nothing is computed, so callers read these instead of repeating literals.
 */
namespace SelsaRen.Common.SqlServer2005
{
	// Name: sys.dm_db_index_physical_stats
	// This object is marked as NOT SYSTEM
	// This object is marked as NOT USER TABLE
	// This object is marked as NOT FAKE TABLE
	// Object ID is: -333557461
	public static class SysDmDbIndexPhysicalStatsTraits
	{
		/// <summary>
		/// FULL_NAME is SCHEMA and NAME, each in square brackets, joined by a dot; keep the three
		/// in step if one changes.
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
		/// <summary>
		/// Column IDs are 1-based ordinals running 1 to 20 without gaps; as const values they are
		/// copied into calling assemblies at compile time, so renumbering needs those callers
		/// rebuilt.
		/// </summary>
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
	}
}
