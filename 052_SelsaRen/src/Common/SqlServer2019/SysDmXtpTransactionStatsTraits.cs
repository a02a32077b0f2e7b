/*
 * Holds constant metadata for the sys view dm_xtp_transaction_stats: its bracketed full name, ID,
 * view type code, four classification flags and thirty-two column numbers. Nothing is computed, so
 * callers read the constants directly. Because they are const, their values are compiled into each
 * caller.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysDmXtpTransactionStatsTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: dm_xtp_transaction_stats
	/// </summary>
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
	/// Column numbers run from 1 to 32 without gaps, in declaration order, so the number of columns
	/// equals the largest number.
	/// </summary>
	public const int TOTAL_COUNT_COLUMN_ID = 1;
	public const int READ_ONLY_COUNT_COLUMN_ID = 2;
	public const int TOTAL_ABORTS_COLUMN_ID = 3;
	public const int SYSTEM_ABORTS_COLUMN_ID = 4;
	public const int VALIDATION_FAILURES_COLUMN_ID = 5;
	public const int DEPENDENCIES_TAKEN_COLUMN_ID = 6;
	public const int DEPENDENCIES_FAILED_COLUMN_ID = 7;
	public const int SAVEPOINT_CREATE_COLUMN_ID = 8;
	public const int SAVEPOINT_ROLLBACKS_COLUMN_ID = 9;
	public const int SAVEPOINT_REFRESHES_COLUMN_ID = 10;
	public const int LOG_BYTES_WRITTEN_COLUMN_ID = 11;
	public const int LOG_IO_COUNT_COLUMN_ID = 12;
	/// <summary>
	/// The PHANTOM_ group spans 13 to 18 and the plain SCANS_ and ROWS_ group spans 19 to 25. Both
	/// groups end with rows touched, expiring, expired and expired removed, in that order.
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
	public const int ROW_INSERT_ATTEMPTS_COLUMN_ID = 26;
	public const int ROW_UPDATE_ATTEMPTS_COLUMN_ID = 27;
	public const int ROW_DELETE_ATTEMPTS_COLUMN_ID = 28;
	public const int WRITE_CONFLICTS_COLUMN_ID = 29;
	public const int UNIQUE_CONSTRAINT_VIOLATIONS_COLUMN_ID = 30;
	public const int DROP_TABLE_MEMORY_ATTEMPTS_COLUMN_ID = 31;
	/// <summary>
	/// DROP_TABLE_MEMORY_FAILURES is the final column, at 32.
	/// </summary>
	public const int DROP_TABLE_MEMORY_FAILURES_COLUMN_ID = 32;
	}
}
