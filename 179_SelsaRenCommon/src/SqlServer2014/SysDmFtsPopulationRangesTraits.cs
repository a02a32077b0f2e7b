/*
 * Constants for [sys].[dm_fts_population_ranges]: its name parts, ID, view type code, four false
 * flags and six column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDmFtsPopulationRangesTraits
	{
		/// <summary>
		/// Equals "[" + SCHEMA + "].[" + NAME + "]".
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_fts_population_ranges]";
		public const int ID = -174643308;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_fts_population_ranges";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals run from 1 to 6 without gaps.
		/// </summary>
		public const int MEMORY_ADDRESS_COLUMN_ID = 1;
		public const int PARENT_MEMORY_ADDRESS_COLUMN_ID = 2;
		public const int IS_RETRY_COLUMN_ID = 3;
		public const int SESSION_ID_COLUMN_ID = 4;
		public const int PROCESSED_ROW_COUNT_COLUMN_ID = 5;
		public const int ERROR_COUNT_COLUMN_ID = 6;
	}
}
