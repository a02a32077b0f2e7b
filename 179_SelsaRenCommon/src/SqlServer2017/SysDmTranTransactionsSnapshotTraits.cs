/*
 * Holds catalog constants for the view [sys].[dm_tran_transactions_snapshot]: quoted name, object
 * id, schema, name, view type code, four false kind flags, and the 1-based positions of its 3
 * columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmTranTransactionsSnapshotTraits
	{
		public const string FULL_NAME = "[sys].[dm_tran_transactions_snapshot]";
		public const int ID = -432635041;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_transactions_snapshot";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 1;
		public const int SNAPSHOT_ID_COLUMN_ID = 2;
		public const int SNAPSHOT_SEQUENCE_NUM_COLUMN_ID = 3;
	}
}
