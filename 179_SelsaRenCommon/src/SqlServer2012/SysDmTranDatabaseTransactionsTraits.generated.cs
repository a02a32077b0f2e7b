/*
 * Gives the SQL Server view [sys].[dm_tran_database_transactions] a fixed set of constants that
 * identify it and number its 19 columns from 1, in the order listed.
 */
namespace SelsaRen.Common.SqlServer2012
{
	public static class SysDmTranDatabaseTransactionsTraits
	{
		/// <summary>
		/// FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined by a dot, so
		/// all three must change together.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_tran_database_transactions]";
		/// <summary>
		/// Const values are copied into calling code when that code compiles, so a change here
		/// reaches other assemblies only after they are rebuilt.
		/// </summary>
		public const int ID = -528723827;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_database_transactions";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE        = false;
		public const bool IS_FAKE_TABLE   = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Column IDs count from 1, so an API that counts columns from 0 needs this value minus 1:
		/// TRANSACTION_ID, at 1, sits at index 0.
		/// </summary>
		public const int TRANSACTION_ID_COLUMN_ID = 1;
		public const int DATABASE_ID_COLUMN_ID = 2;
		public const int DATABASE_TRANSACTION_BEGIN_TIME_COLUMN_ID = 3;
		public const int DATABASE_TRANSACTION_TYPE_COLUMN_ID = 4;
		public const int DATABASE_TRANSACTION_STATE_COLUMN_ID = 5;
		public const int DATABASE_TRANSACTION_STATUS_COLUMN_ID = 6;
		public const int DATABASE_TRANSACTION_STATUS2_COLUMN_ID = 7;
		public const int DATABASE_TRANSACTION_LOG_RECORD_COUNT_COLUMN_ID = 8;
		public const int DATABASE_TRANSACTION_REPLICATE_RECORD_COUNT_COLUMN_ID = 9;
		public const int DATABASE_TRANSACTION_LOG_BYTES_USED_COLUMN_ID = 10;
		public const int DATABASE_TRANSACTION_LOG_BYTES_RESERVED_COLUMN_ID = 11;
		public const int DATABASE_TRANSACTION_LOG_BYTES_USED_SYSTEM_COLUMN_ID = 12;
		public const int DATABASE_TRANSACTION_LOG_BYTES_RESERVED_SYSTEM_COLUMN_ID = 13;
		public const int DATABASE_TRANSACTION_BEGIN_LSN_COLUMN_ID = 14;
		public const int DATABASE_TRANSACTION_LAST_LSN_COLUMN_ID = 15;
		public const int DATABASE_TRANSACTION_MOST_RECENT_SAVEPOINT_LSN_COLUMN_ID = 16;
		public const int DATABASE_TRANSACTION_COMMIT_LSN_COLUMN_ID = 17;
		public const int DATABASE_TRANSACTION_LAST_ROLLBACK_LSN_COLUMN_ID = 18;
		public const int DATABASE_TRANSACTION_NEXT_UNDO_LSN_COLUMN_ID = 19;
	}
}
