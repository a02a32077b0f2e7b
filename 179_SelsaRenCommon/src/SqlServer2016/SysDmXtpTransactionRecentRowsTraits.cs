/*
 * Describes the system view [sys].[dm_xtp_transaction_recent_rows] as constants: bracketed full
 * name, schema, name, object id, type code, kind flags and thirteen column ordinals.
 */
namespace SelsaRen.Common.SqlServer2016
{
	#region Traits

	public static class SysDmXtpTransactionRecentRowsTraits
	{
		public const string FULL_NAME = "[sys].[dm_xtp_transaction_recent_rows]";
		public const int ID = -536625975;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_xtp_transaction_recent_rows";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NODE_ID_COLUMN_ID = 1;
		public const int XTP_TRANSACTION_ID_COLUMN_ID = 2;
		public const int ROW_ADDRESS_COLUMN_ID = 3;
		public const int TABLE_ADDRESS_COLUMN_ID = 4;
		/// <summary>
		/// BEFORE_ columns take ordinals 5 to 8 and AFTER_ columns take 9 to 12, both in BEGIN,
		/// END, LINKS, TIME order, so a BEFORE_ ordinal plus 4 gives its AFTER_ match; for example,
		/// BEFORE_LINKS at 7 matches AFTER_LINKS at 11.
		/// </summary>
		public const int BEFORE_BEGIN_COLUMN_ID = 5;
		public const int BEFORE_END_COLUMN_ID = 6;
		public const int BEFORE_LINKS_COLUMN_ID = 7;
		public const int BEFORE_TIME_COLUMN_ID = 8;
		public const int AFTER_BEGIN_COLUMN_ID = 9;
		public const int AFTER_END_COLUMN_ID = 10;
		public const int AFTER_LINKS_COLUMN_ID = 11;
		public const int AFTER_TIME_COLUMN_ID = 12;
		public const int OUTCOME_COLUMN_ID = 13;
	}
	#endregion
}
