/*
 * Compile-time metadata for [sys].[fn_stmt_sql_handle_from_sql_stmt], an IF function, with
 * ordinals for STATEMENT_SQL_HANDLE (1), QUERY_SQL_TEXT (2) and QUERY_PARAMETERIZATION_TYPE (3).
 * All members are consts built into callers at compile time.
 */
namespace SelsaRen.Common.SqlServer2017
{
	#region Columns Traits
	public static class SysFnStmtSqlHandleFromSqlStmtTraits
	{
		public const string FULL_NAME = "[sys].[fn_stmt_sql_handle_from_sql_stmt]";
		public const int ID = -56560631;
		public const string SCHEMA = @"sys";
		public const string NAME = @"fn_stmt_sql_handle_from_sql_stmt";
		public const string TYPE = @"IF";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Columns IDs
		public const int STATEMENT_SQL_HANDLE_COLUMN_ID = 1;
		public const int QUERY_SQL_TEXT_COLUMN_ID = 2;
		public const int QUERY_PARAMETERIZATION_TYPE_COLUMN_ID = 3;
		#endregion
	}
	#endregion
}
