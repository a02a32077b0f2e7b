/*
 * Identifies the sys.column_store_row_groups view and gives the 1-based ordinals of its ten
 * columns as const values.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{
	public static partial class SysColumnStoreRowGroupsTraits
	{
		public const string FULL_NAME = "[sys].[column_store_row_groups]";
		public const int ID = -551;
		public const string SCHEMA = "sys";
		public const string NAME = "column_store_row_groups";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int INDEX_ID_COLUMN_ID = 2;
		public const int PARTITION_NUMBER_COLUMN_ID = 3;
		public const int ROW_GROUP_ID_COLUMN_ID = 4;
		public const int DELTA_STORE_HOBT_ID_COLUMN_ID = 5;
		/// <summary>
		/// STATE at 6 is followed by its text column STATE_DESCRIPTION at 7. This name is spelled
		/// out in full instead of using the _DESC suffix found in the other traits classes.
		/// </summary>
		public const int STATE_COLUMN_ID = 6;
		public const int STATE_DESCRIPTION_COLUMN_ID = 7;
		public const int TOTAL_ROWS_COLUMN_ID = 8;
		public const int DELETED_ROWS_COLUMN_ID = 9;
		/// <summary>
		/// SIZE_IN_BYTES, at 10, is the highest ordinal.
		/// </summary>
		public const int SIZE_IN_BYTES_COLUMN_ID = 10;
	} // class SysColumnStoreRowGroupsTraits
} // namespace SelsaRen.Common.SqlServer2016

#pragma warning restore 1591
