/*
 * Holds compile-time constants for the sys.query_store_runtime_stats view: bracketed full name,
 * ID, schema, name, type code, four false kind flags and ordinals 1 through 68. Ordinals 1 to 8
 * are single columns; 9 to 68 are twelve metrics with five ordinals each.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysQueryStoreRuntimeStatsTraits
	{
		public const string FULL_NAME = "[sys].[query_store_runtime_stats]";
		/// <summary>
		/// Like every value here a C# const, so callers compiled against it carry their own copy
		/// and must be rebuilt to see a change.
		/// </summary>
		public const int ID = -540;
		public const string SCHEMA = "sys";
		public const string NAME = "query_store_runtime_stats";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;	

		public const int RUNTIME_STATS_ID_COLUMN_ID = 1;
		/// <summary>
		/// Ordinals 2 and 3 carry the names of the first column of SysQueryStorePlanTraits and
		/// SysQueryStoreRuntimeStatsIntervalTraits, where each is ordinal 1.
		/// </summary>
		public const int PLAN_ID_COLUMN_ID = 2;
		public const int RUNTIME_STATS_INTERVAL_ID_COLUMN_ID = 3;
		public const int EXECUTION_TYPE_COLUMN_ID = 4;
		/// <summary>
		/// The _DESC ordinal follows its code column: 4 then 5.
		/// </summary>
		public const int EXECUTION_TYPE_DESC_COLUMN_ID = 5;
		public const int FIRST_EXECUTION_TIME_COLUMN_ID = 6;
		public const int LAST_EXECUTION_TIME_COLUMN_ID = 7;
		public const int COUNT_EXECUTIONS_COLUMN_ID = 8;
		/// <summary>
		/// Each metric takes five consecutive ordinals in the order avg, last, min, max, stdev, so
		/// the avg ordinal of the metric at zero-based position k is 9 + 5k; duration is k = 0 at
		/// 9, CPU time k = 1 at 14.
		/// </summary>
		public const int AVG_DURATION_COLUMN_ID = 9;
		public const int LAST_DURATION_COLUMN_ID = 10;
		public const int MIN_DURATION_COLUMN_ID = 11;
		public const int MAX_DURATION_COLUMN_ID = 12;
		public const int STDEV_DURATION_COLUMN_ID = 13;
		public const int AVG_CPU_TIME_COLUMN_ID = 14;
		public const int LAST_CPU_TIME_COLUMN_ID = 15;
		public const int MIN_CPU_TIME_COLUMN_ID = 16;
		public const int MAX_CPU_TIME_COLUMN_ID = 17;
		public const int STDEV_CPU_TIME_COLUMN_ID = 18;
		public const int AVG_LOGICAL_IO_READS_COLUMN_ID = 19;
		public const int LAST_LOGICAL_IO_READS_COLUMN_ID = 20;
		public const int MIN_LOGICAL_IO_READS_COLUMN_ID = 21;
		public const int MAX_LOGICAL_IO_READS_COLUMN_ID = 22;
		public const int STDEV_LOGICAL_IO_READS_COLUMN_ID = 23;
		public const int AVG_LOGICAL_IO_WRITES_COLUMN_ID = 24;
		public const int LAST_LOGICAL_IO_WRITES_COLUMN_ID = 25;
		public const int MIN_LOGICAL_IO_WRITES_COLUMN_ID = 26;
		public const int MAX_LOGICAL_IO_WRITES_COLUMN_ID = 27;
		public const int STDEV_LOGICAL_IO_WRITES_COLUMN_ID = 28;
		public const int AVG_PHYSICAL_IO_READS_COLUMN_ID = 29;
		public const int LAST_PHYSICAL_IO_READS_COLUMN_ID = 30;
		public const int MIN_PHYSICAL_IO_READS_COLUMN_ID = 31;
		public const int MAX_PHYSICAL_IO_READS_COLUMN_ID = 32;
		public const int STDEV_PHYSICAL_IO_READS_COLUMN_ID = 33;
		/// <summary>
		/// CLR time is k = 5, so it starts at 9 + 25 = 34.
		/// </summary>
		public const int AVG_CLR_TIME_COLUMN_ID = 34;
		public const int LAST_CLR_TIME_COLUMN_ID = 35;
		public const int MIN_CLR_TIME_COLUMN_ID = 36;
		public const int MAX_CLR_TIME_COLUMN_ID = 37;
		public const int STDEV_CLR_TIME_COLUMN_ID = 38;
		public const int AVG_DOP_COLUMN_ID = 39;
		public const int LAST_DOP_COLUMN_ID = 40;
		public const int MIN_DOP_COLUMN_ID = 41;
		public const int MAX_DOP_COLUMN_ID = 42;
		public const int STDEV_DOP_COLUMN_ID = 43;
		public const int AVG_QUERY_MAX_USED_MEMORY_COLUMN_ID = 44;
		public const int LAST_QUERY_MAX_USED_MEMORY_COLUMN_ID = 45;
		public const int MIN_QUERY_MAX_USED_MEMORY_COLUMN_ID = 46;
		public const int MAX_QUERY_MAX_USED_MEMORY_COLUMN_ID = 47;
		public const int STDEV_QUERY_MAX_USED_MEMORY_COLUMN_ID = 48;
		public const int AVG_ROWCOUNT_COLUMN_ID = 49;
		public const int LAST_ROWCOUNT_COLUMN_ID = 50;
		public const int MIN_ROWCOUNT_COLUMN_ID = 51;
		public const int MAX_ROWCOUNT_COLUMN_ID = 52;
		public const int STDEV_ROWCOUNT_COLUMN_ID = 53;
		/// <summary>
		/// The NUM_PHYSICAL_IO_READS group, k = 9 at 54, is separate from PHYSICAL_IO_READS at 29,
		/// k = 4.
		/// </summary>
		public const int AVG_NUM_PHYSICAL_IO_READS_COLUMN_ID = 54;
		public const int LAST_NUM_PHYSICAL_IO_READS_COLUMN_ID = 55;
		public const int MIN_NUM_PHYSICAL_IO_READS_COLUMN_ID = 56;
		public const int MAX_NUM_PHYSICAL_IO_READS_COLUMN_ID = 57;
		public const int STDEV_NUM_PHYSICAL_IO_READS_COLUMN_ID = 58;
		public const int AVG_LOG_BYTES_USED_COLUMN_ID = 59;
		public const int LAST_LOG_BYTES_USED_COLUMN_ID = 60;
		public const int MIN_LOG_BYTES_USED_COLUMN_ID = 61;
		public const int MAX_LOG_BYTES_USED_COLUMN_ID = 62;
		public const int STDEV_LOG_BYTES_USED_COLUMN_ID = 63;
		public const int AVG_TEMPDB_SPACE_USED_COLUMN_ID = 64;
		public const int LAST_TEMPDB_SPACE_USED_COLUMN_ID = 65;
		public const int MIN_TEMPDB_SPACE_USED_COLUMN_ID = 66;
		public const int MAX_TEMPDB_SPACE_USED_COLUMN_ID = 67;
		/// <summary>
		/// Tempdb space is k = 11: its avg is 9 + 5 × 11 = 64, and its stdev at 68 is the last
		/// ordinal, so a metric appended in the same pattern would start at 69.
		/// </summary>
		public const int STDEV_TEMPDB_SPACE_USED_COLUMN_ID = 68;
	}
}
