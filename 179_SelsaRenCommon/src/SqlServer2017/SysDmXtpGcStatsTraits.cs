/*
 * Holds catalog constants for the view [sys].[dm_xtp_gc_stats]: quoted name, object id, schema,
 * name, view type code, four false kind flags, and the 1-based positions of its 13 columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmXtpGcStatsTraits
	{
		public const string FULL_NAME = "[sys].[dm_xtp_gc_stats]";
		public const int ID = -921329122;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_xtp_gc_stats";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int ROWS_EXAMINED_COLUMN_ID = 1;
		public const int ROWS_NO_SWEEP_NEEDED_COLUMN_ID = 2;
		public const int ROWS_FIRST_IN_BUCKET_COLUMN_ID = 3;
		public const int ROWS_FIRST_IN_BUCKET_REMOVED_COLUMN_ID = 4;
		public const int ROWS_MARKED_FOR_UNLINK_COLUMN_ID = 5;
		public const int PARALLEL_ASSIST_COUNT_COLUMN_ID = 6;
		public const int IDLE_WORKER_COUNT_COLUMN_ID = 7;
		/// <summary>
		/// Sweep counters fill positions 8 to 13. Their suffixes match the phantom and plain scan
		/// groups in dm_xtp_transaction_stats, but the numbers differ, so each view needs its own
		/// constants.
		/// </summary>
		public const int SWEEP_SCANS_STARTED_COLUMN_ID = 8;
		public const int SWEEP_SCAN_RETRIES_COLUMN_ID = 9;
		public const int SWEEP_ROWS_TOUCHED_COLUMN_ID = 10;
		public const int SWEEP_ROWS_EXPIRING_COLUMN_ID = 11;
		public const int SWEEP_ROWS_EXPIRED_COLUMN_ID = 12;
		public const int SWEEP_ROWS_EXPIRED_REMOVED_COLUMN_ID = 13;
	}
}
