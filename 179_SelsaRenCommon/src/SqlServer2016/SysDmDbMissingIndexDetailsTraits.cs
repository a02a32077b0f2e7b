/*
 * Identifies the view [sys].[dm_db_missing_index_details] by full name, schema, name, ID and type
 * code, and numbers its seven result columns from 1, starting with INDEX_HANDLE. The values are
 * const and fixed at compile time; nothing is looked up from the server here.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysDmDbMissingIndexDetailsTraits
	{
		public const string FULL_NAME = "[sys].[dm_db_missing_index_details]";
		public const int ID = -836153001;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_db_missing_index_details";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int INDEX_HANDLE_COLUMN_ID = 1;
		public const int DATABASE_ID_COLUMN_ID = 2;
		public const int OBJECT_ID_COLUMN_ID = 3;
		public const int EQUALITY_COLUMNS_COLUMN_ID = 4;
		public const int INEQUALITY_COLUMNS_COLUMN_ID = 5;
		public const int INCLUDED_COLUMNS_COLUMN_ID = 6;
		public const int STATEMENT_COLUMN_ID = 7;
	}
}
