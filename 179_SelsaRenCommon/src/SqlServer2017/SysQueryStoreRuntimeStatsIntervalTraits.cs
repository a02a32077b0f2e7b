/*
 * Holds compile-time constants for the sys.query_store_runtime_stats_interval view: name parts,
 * type code, four false kind flags and column ordinals 1 through 4.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysQueryStoreRuntimeStatsIntervalTraits
	{
		public const string FULL_NAME = "[sys].[query_store_runtime_stats_interval]";
		public const int ID = -541;
		public const string SCHEMA = "sys";
		public const string NAME = "query_store_runtime_stats_interval";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;	

		/// <summary>
		/// Ordinal 1 here, ordinal 3 in the runtime and wait statistics classes.
		/// </summary>
		public const int RUNTIME_STATS_INTERVAL_ID_COLUMN_ID = 1;
		public const int START_TIME_COLUMN_ID = 2;
		public const int END_TIME_COLUMN_ID = 3;
		public const int COMMENT_COLUMN_ID = 4;
	}
}
