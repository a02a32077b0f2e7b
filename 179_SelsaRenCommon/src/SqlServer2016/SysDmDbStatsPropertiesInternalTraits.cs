/*
 * Carries the identity constants of [sys].[dm_db_stats_properties_internal], type code IF, and
 * positions for its 14 result columns. Its first eight positions, OBJECT_ID through
 * MODIFICATION_COUNTER, have the same names and numbers as in the stats properties class, so
 * either class gives the same value for those; positions 9 to 14 exist only here.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysDmDbStatsPropertiesInternalTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_stats_properties_internal]";
		public const int ID = -1052007962;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_stats_properties_internal";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int STATS_ID_COLUMN_ID = 2;
		public const int LAST_UPDATED_COLUMN_ID = 3;
		public const int ROWS_COLUMN_ID = 4;
		public const int ROWS_SAMPLED_COLUMN_ID = 5;
		public const int STEPS_COLUMN_ID = 6;
		public const int UNFILTERED_ROWS_COLUMN_ID = 7;
		public const int MODIFICATION_COUNTER_COLUMN_ID = 8;
		public const int NODE_ID_COLUMN_ID = 9;
		public const int FIRST_CHILD_COLUMN_ID = 10;
		public const int NEXT_SIBLING_COLUMN_ID = 11;
		public const int LEFT_BOUNDARY_COLUMN_ID = 12;
		public const int RIGHT_BOUNDARY_COLUMN_ID = 13;
		public const int PARTITION_NUMBER_COLUMN_ID = 14;
	}
}
