/*
 * Describes the system view [sys].[dm_tran_transactions_snapshot] as compile-time constants:
 * names, object id, type code, four kind flags and the ordinal of each of its three columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
	#region Traits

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
		/// <summary>
		/// Ordinals start at 1, not 0.
		/// </summary>
		public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 1;
		public const int SNAPSHOT_ID_COLUMN_ID = 2;
		public const int SNAPSHOT_SEQUENCE_NUM_COLUMN_ID = 3;
	}
	#endregion
}
