/*
 * Compile-time metadata for the SQL Server system view [sys].[dm_os_memory_cache_clock_hands]: its
 * bracketed full name, numeric identifier, schema and name, the object type code, four kind flags
 * and the 1-based position of each of its twelve columns. Every member is const, so callers can
 * use these values in switch labels, attribute arguments and other constant expressions.
 */
namespace SelsaRen.Common.SqlServer2016
{
  
    public static class SysDmOsMemoryCacheClockHandsTraits
    {
        public const string FULL_NAME = "[sys].[dm_os_memory_cache_clock_hands]";
		public const int ID = -511266813;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_os_memory_cache_clock_hands";

		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Column positions run from 1 to 12 with no gaps, and no two columns share a number.
		/// </summary>
		public const int CACHE_ADDRESS_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int TYPE_COLUMN_ID = 3;
		public const int CLOCK_HAND_COLUMN_ID = 4;
		public const int CLOCK_STATUS_COLUMN_ID = 5;
		public const int ROUNDS_COUNT_COLUMN_ID = 6;
		public const int REMOVED_ALL_ROUNDS_COUNT_COLUMN_ID = 7;
		public const int UPDATED_LAST_ROUND_COUNT_COLUMN_ID = 8;
		public const int REMOVED_LAST_ROUND_COUNT_COLUMN_ID = 9;
		public const int LAST_TICK_TIME_COLUMN_ID = 10;
		public const int ROUND_START_TIME_COLUMN_ID = 11;
		public const int LAST_ROUND_START_TIME_COLUMN_ID = 12;
	}
}
