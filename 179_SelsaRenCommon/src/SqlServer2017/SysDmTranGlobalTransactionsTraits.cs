/*
 * Holds fixed catalog facts about the server view [sys].[dm_tran_global_transactions] as
 * compile-time constants: its quoted full name, object id, schema, bare name, object-type code,
 * four kind flags, and the ordinal position of each of its 17 columns. Nothing is computed or held
 * at run time, and the class is static, so callers read the values directly.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmTranGlobalTransactionsTraits
	{
		/// <summary>
		/// Bracket-quoted "[schema].[name]" form of SCHEMA and NAME below; the three strings have
		/// to be changed together.
		/// </summary>
		public const string FULL_NAME = "[sys].[dm_tran_global_transactions]";
		public const int ID = -25821478;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_tran_global_transactions";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Positions count from 1 and run without gaps up to 17, in the view's column order.
		/// </summary>
		public const int TRANSACTION_ID_COLUMN_ID = 1;
		public const int DATABASE_ID_COLUMN_ID = 2;
		public const int TRANSACTION_STATE_COLUMN_ID = 3;
		public const int RESOURCE_MANAGER_ID_COLUMN_ID = 4;
		public const int RESOURCE_MANAGER_SERVER_COLUMN_ID = 5;
		public const int RESOURCE_MANAGER_DATABASE_COLUMN_ID = 6;
		public const int RESOURCE_MANAGER_DBID_COLUMN_ID = 7;
		public const int RESOURCE_MANAGER_STATE_COLUMN_ID = 8;
		public const int RESOURCE_PREPARE_LSN_COLUMN_ID = 9;
		public const int RESOURCE_PHASE_1_TIME_COLUMN_ID = 10;
		public const int RESOURCE_PHASE_2_TIME_COLUMN_ID = 11;
		public const int TRANSACTION_PHASE_1_TIME_COLUMN_ID = 12;
		public const int TRANSACTION_PHASE_2_TIME_COLUMN_ID = 13;
		public const int TRANSACTION_TOTAL_TIME_COLUMN_ID = 14;
		public const int TRANSACTION_DIAG_STATUS_COLUMN_ID = 15;
		public const int RESOURCE_MANAGER_DIAG_STATUS_COLUMN_ID = 16;
		public const int MAX_CSN_COLUMN_ID = 17;
	}
}
