/*
 * Compile-time metadata for [sys].[fn_get_sql]: name parts, a numeric ID, the IF type code, four
 * false flags and ordinals 1 to 5 for its five result columns, all consts copied into callers at
 * build time.
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnGetSqlTraits
	{
		public const string FULL_NAME = "[sys].[fn_get_sql]";
		public const int ID = -432442948;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_get_sql";
		public const string TYPE = @"IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		public const int DBID_COLUMN_ID = 1;
		public const int OBJECTID_COLUMN_ID = 2;
		public const int NUMBER_COLUMN_ID = 3;
		public const int ENCRYPTED_COLUMN_ID = 4;
		public const int TEXT_COLUMN_ID = 5;
		#endregion
	}
	#endregion
}
