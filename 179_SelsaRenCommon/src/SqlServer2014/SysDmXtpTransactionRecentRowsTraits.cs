/*
 * Constants give the name parts and flags of sys.dm_xtp_transaction_recent_rows and number its
 * twelve columns. After the transaction, row and table IDs, a four-column BEFORE_ block mirrors a
 * four-column AFTER_ block, and the outcome comes last.
 */
namespace SelsaRen.Common.SqlServer2014{
	public static class SysDmXtpTransactionRecentRowsTraits  {
		public const string FULL_NAME = "[sys].[dm_xtp_transaction_recent_rows]";
		public const int ID = -536625975;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_xtp_transaction_recent_rows";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int XTP_TRANSACTION_ID_COLUMN_ID = 1;
		public const int ROW_ID_COLUMN_ID = 2;
		public const int TABLE_ID_COLUMN_ID = 3;
		/// <summary>
		/// The BEFORE_ columns 4–7 and the AFTER_ columns 8–11 list begin, end, links and time in
		/// the same order, so a field's AFTER_ number is its BEFORE_ number plus 4 (for example
		/// BEFORE_TIME 7 maps to AFTER_TIME 11).
		/// </summary>
		public const int BEFORE_BEGIN_COLUMN_ID = 4;
		public const int BEFORE_END_COLUMN_ID = 5;
		public const int BEFORE_LINKS_COLUMN_ID = 6;
		public const int BEFORE_TIME_COLUMN_ID = 7;
		public const int AFTER_BEGIN_COLUMN_ID = 8;
		public const int AFTER_END_COLUMN_ID = 9;
		public const int AFTER_LINKS_COLUMN_ID = 10;
		public const int AFTER_TIME_COLUMN_ID = 11;
		public const int OUTCOME_COLUMN_ID = 12;
	}
}
