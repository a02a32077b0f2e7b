/*
 * Constant metadata for the sys view dm_xtp_transaction_recent_rows, with thirteen column numbers,
 * in a static class that has no behavior.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysDmXtpTransactionRecentRowsTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: dm_xtp_transaction_recent_rows
	/// </summary>
   	public const string FULL_NAME = "[sys].[dm_xtp_transaction_recent_rows]";

	public const int ID = -536625975;
	public const string SCHEMA = "sys";
	public const string NAME = "dm_xtp_transaction_recent_rows";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	/// <summary>
	/// Columns are numbered 1 to 13. The BEFORE_ and AFTER_ groups each take four consecutive
	/// numbers, 5 to 8 and 9 to 12, in the same begin, end, links, time order.
	/// </summary>
	public const int NODE_ID_COLUMN_ID = 1;
	public const int XTP_TRANSACTION_ID_COLUMN_ID = 2;
	public const int ROW_ADDRESS_COLUMN_ID = 3;
	public const int TABLE_ADDRESS_COLUMN_ID = 4;
	public const int BEFORE_BEGIN_COLUMN_ID = 5;
	public const int BEFORE_END_COLUMN_ID = 6;
	public const int BEFORE_LINKS_COLUMN_ID = 7;
	public const int BEFORE_TIME_COLUMN_ID = 8;
	public const int AFTER_BEGIN_COLUMN_ID = 9;
	public const int AFTER_END_COLUMN_ID = 10;
	public const int AFTER_LINKS_COLUMN_ID = 11;
	public const int AFTER_TIME_COLUMN_ID = 12;
	/// <summary>
	/// OUTCOME closes the sequence at 13, the highest column number in this class.
	/// </summary>
	public const int OUTCOME_COLUMN_ID = 13;
	}
}
