/*
 * Holds constants for sys.dm_xtp_transaction_stats, the widest view in this set, with thirty
 * counter columns numbered 1 to 30 in declaration order. The name constants, the type code "V" and
 * the four false flags match the other Traits classes. The counters fall into groups: transaction
 * totals and aborts, dependencies, savepoints, log I/O, phantom scans, ordinary scans, and row
 * write attempts with their conflicts.
 */
namespace SelsaRen.Common.SqlServer2014{
	public static class SysDmXtpTransactionStatsTraits  {
		public const string FULL_NAME = "[sys].[dm_xtp_transaction_stats]";
		public const int ID = -995830047;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_xtp_transaction_stats";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The total, read-only and abort counts take 1 to 4, then validation failures (5) and the
		/// two dependency counters (6 and 7).
		/// </summary>
		public const int TOTAL_COUNT_COLUMN_ID = 1;
		public const int READ_ONLY_COUNT_COLUMN_ID = 2;
		public const int TOTAL_ABORTS_COLUMN_ID = 3;
		public const int SYSTEM_ABORTS_COLUMN_ID = 4;
		public const int VALIDATION_FAILURES_COLUMN_ID = 5;
		public const int DEPENDENCIES_TAKEN_COLUMN_ID = 6;
		public const int DEPENDENCIES_FAILED_COLUMN_ID = 7;
		/// <summary>
		/// The savepoint counters take 8 to 10 and the log counters 11 and 12.
		/// </summary>
		public const int SAVEPOINT_CREATE_COLUMN_ID = 8;
		public const int SAVEPOINT_ROLLBACKS_COLUMN_ID = 9;
		public const int SAVEPOINT_REFRESHES_COLUMN_ID = 10;
		public const int LOG_BYTES_WRITTEN_COLUMN_ID = 11;
		public const int LOG_IO_COUNT_COLUMN_ID = 12;
		/// <summary>
		/// The PHANTOM_ block (13–18) uses the same suffixes as the scan and row block (19–25), but
		/// ROWS_RETURNED at 21 has no phantom twin. As a result the scan columns are offset by 6
		/// (PHANTOM_SCANS_STARTED 13 and SCANS_STARTED 19), while the row columns are offset by 7
		/// (PHANTOM_ROWS_TOUCHED 15 and ROWS_TOUCHED 22).
		/// </summary>
		public const int PHANTOM_SCANS_STARTED_COLUMN_ID = 13;
		public const int PHANTOM_SCANS_RETRIES_COLUMN_ID = 14;
		public const int PHANTOM_ROWS_TOUCHED_COLUMN_ID = 15;
		public const int PHANTOM_ROWS_EXPIRING_COLUMN_ID = 16;
		public const int PHANTOM_ROWS_EXPIRED_COLUMN_ID = 17;
		public const int PHANTOM_ROWS_EXPIRED_REMOVED_COLUMN_ID = 18;
		public const int SCANS_STARTED_COLUMN_ID = 19;
		public const int SCANS_RETRIED_COLUMN_ID = 20;
		public const int ROWS_RETURNED_COLUMN_ID = 21;
		public const int ROWS_TOUCHED_COLUMN_ID = 22;
		public const int ROWS_EXPIRING_COLUMN_ID = 23;
		public const int ROWS_EXPIRED_COLUMN_ID = 24;
		public const int ROWS_EXPIRED_REMOVED_COLUMN_ID = 25;
		/// <summary>
		/// Insert, update and delete attempts take 26 to 28, followed by write conflicts (29) and
		/// unique constraint violations (30), the highest number in the class.
		/// </summary>
		public const int ROW_INSERT_ATTEMPTS_COLUMN_ID = 26;
		public const int ROW_UPDATE_ATTEMPTS_COLUMN_ID = 27;
		public const int ROW_DELETE_ATTEMPTS_COLUMN_ID = 28;
		public const int WRITE_CONFLICTS_COLUMN_ID = 29;
		public const int UNIQUE_CONSTRAINT_VIOLATIONS_COLUMN_ID = 30;
	}
}
