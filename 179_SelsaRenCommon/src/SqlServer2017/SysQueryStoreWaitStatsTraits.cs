/*
 * Holds compile-time constants for the sys.query_store_wait_stats view: name parts, type code,
 * four false kind flags and column ordinals 1 through 13.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysQueryStoreWaitStatsTraits
	{
		public const string FULL_NAME = "[sys].[query_store_wait_stats]";
		public const int ID = -596;
		public const string SCHEMA = "sys";
		public const string NAME = "query_store_wait_stats";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;	

		public const int WAIT_STATS_ID_COLUMN_ID = 1;
		/// <summary>
		/// Same names and ordinals, 2 and 3, as in SysQueryStoreRuntimeStatsTraits.
		/// </summary>
		public const int PLAN_ID_COLUMN_ID = 2;
		public const int RUNTIME_STATS_INTERVAL_ID_COLUMN_ID = 3;
		public const int WAIT_CATEGORY_COLUMN_ID = 4;
		public const int WAIT_CATEGORY_DESC_COLUMN_ID = 5;
		public const int EXECUTION_TYPE_COLUMN_ID = 6;
		public const int EXECUTION_TYPE_DESC_COLUMN_ID = 7;
		/// <summary>
		/// The wait-time metric has six ordinals, total first and then avg, last, min, max and
		/// stdev, running from 8 to 13.
		/// </summary>
		public const int TOTAL_QUERY_WAIT_TIME_MS_COLUMN_ID = 8;
		public const int AVG_QUERY_WAIT_TIME_MS_COLUMN_ID = 9;
		public const int LAST_QUERY_WAIT_TIME_MS_COLUMN_ID = 10;
		public const int MIN_QUERY_WAIT_TIME_MS_COLUMN_ID = 11;
		public const int MAX_QUERY_WAIT_TIME_MS_COLUMN_ID = 12;
		public const int STDEV_QUERY_WAIT_TIME_MS_COLUMN_ID = 13;
	}
}
