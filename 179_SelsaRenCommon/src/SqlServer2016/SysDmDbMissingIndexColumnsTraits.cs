/*
 * Constants for [sys].[dm_db_missing_index_columns], whose type code IF marks an inline
 * table-valued function in SQL Server, plus positions 1 to 3 of its result columns; there is no
 * logic or state.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysDmDbMissingIndexColumnsTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_missing_index_columns]";
		public const int ID = -963369315;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_missing_index_columns";
		public const string TYPE = "IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int COLUMN_ID_COLUMN_ID = 1;
		public const int COLUMN_NAME_COLUMN_ID = 2;
		public const int COLUMN_USAGE_COLUMN_ID = 3;
	}
}
