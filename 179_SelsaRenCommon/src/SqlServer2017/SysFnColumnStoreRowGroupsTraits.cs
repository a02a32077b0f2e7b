/*
 * Constants for sys.fn_column_store_row_groups: its bracketed name, a negative ID, type code IF,
 * four table flags all false, and ten column positions numbered 1 through 10.
 */
namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Represents sys.fn_column_store_row_groups traits
	/// </summary>
	public static class SysFnColumnStoreRowGroupsTraits
	{
		public const string FULL_NAME = "[sys].[fn_column_store_row_groups]";
		public const int ID = -112789279;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_column_store_row_groups";
		public const string TYPE = "IF";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int OBJECT_ID_COLUMN_ID = 1;
		/// <summary>
		/// OBJECT_ID, INDEX_ID, PARTITION_NUMBER and ROW_GROUP_ID take the first four positions,
		/// and state, row counts and size follow from 5 to 10.
		/// </summary>
		public const int INDEX_ID_COLUMN_ID = 2;
		public const int PARTITION_NUMBER_COLUMN_ID = 3;
		public const int ROW_GROUP_ID_COLUMN_ID = 4;
		public const int DELTA_STORE_HOBT_ID_COLUMN_ID = 5;
		public const int STATE_COLUMN_ID = 6;
		public const int STATE_DESCRIPTION_COLUMN_ID = 7;
		public const int TOTAL_ROWS_COLUMN_ID = 8;
		public const int DELETED_ROWS_COLUMN_ID = 9;
		public const int SIZE_IN_BYTES_COLUMN_ID = 10;
	}
}
