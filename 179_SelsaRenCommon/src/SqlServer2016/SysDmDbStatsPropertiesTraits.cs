/*
 * Constants for the inline function [sys].[dm_db_stats_properties]: identity strings, ID, type
 * code IF, flags, and positions 1 to 8 of its result columns, from OBJECT_ID to
 * MODIFICATION_COUNTER, matching the first eight column constants of the internal variant.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysDmDbStatsPropertiesTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_stats_properties]";
		public const int ID = -644579219;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_stats_properties";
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
	}
}
