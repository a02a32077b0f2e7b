/*
 * Constant metadata for the sys function fn_column_store_row_groups, with type code "IF" and ten
 * result column numbers from 1 to 10.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysFnColumnStoreRowGroupsTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table Valued Function: fn_column_store_row_groups
	/// </summary>
   	public const string FULL_NAME = "[sys].[fn_column_store_row_groups]";

	public const int ID = -112789279;
	public const string SCHEMA = "sys";
	public const string NAME = "fn_column_store_row_groups";
	public const string TYPE = "IF";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	/// <summary>
	/// OBJECT_ID, INDEX_ID and PARTITION_NUMBER lead at 1 to 3, then ROW_GROUP_ID follows at 4.
	/// </summary>
	public const int OBJECT_ID_COLUMN_ID = 1;
	public const int INDEX_ID_COLUMN_ID = 2;
	public const int PARTITION_NUMBER_COLUMN_ID = 3;
	public const int ROW_GROUP_ID_COLUMN_ID = 4;
	public const int DELTA_STORE_HOBT_ID_COLUMN_ID = 5;
	public const int STATE_COLUMN_ID = 6;
	/// <summary>
	/// STATE's text partner is spelled STATE_DESCRIPTION rather than with the _DESC suffix used in
	/// other classes. It sits at 7, after STATE at 6.
	/// </summary>
	public const int STATE_DESCRIPTION_COLUMN_ID = 7;
	public const int TOTAL_ROWS_COLUMN_ID = 8;
	public const int DELETED_ROWS_COLUMN_ID = 9;
	public const int SIZE_IN_BYTES_COLUMN_ID = 10;
	}
}
