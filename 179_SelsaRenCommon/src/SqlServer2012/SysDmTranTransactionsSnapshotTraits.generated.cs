/*
 * Stores constants for the SQL Server view [sys].[dm_tran_transactions_snapshot], with its three
 * columns numbered 1 to 3 in the order declared.
 */
namespace SelsaRen.Common.SqlServer2012
{
	public static class SysDmTranTransactionsSnapshotTraits
	{
		public const string FULL_NAME = "[sys].[dm_tran_transactions_snapshot]";
		public const int ID = -432635041;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_transactions_snapshot";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE        = false;
		public const bool IS_FAKE_TABLE   = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// TRANSACTION_SEQUENCE_NUM is column 1 here, while the dm_tran_current_transaction
		/// constants put the same name at column 2.
		/// </summary>
		public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 1;
		public const int SNAPSHOT_ID_COLUMN_ID = 2;
		public const int SNAPSHOT_SEQUENCE_NUM_COLUMN_ID = 3;
	}
}
