/*
 * Describes the sys.server_sql_modules view with constants for its full name, ID, type code and
 * flags, and the positions of its five columns.
 */
namespace SelsaRen.Common.SqlServer2008 {
	public static class SysServerSqlModulesTraits {
		public const string FULL_NAME = "[sys].[server_sql_modules]";
		public const int ID = -238;
		public const string SCHEMA = "sys";
		public const string NAME = "server_sql_modules";
		/// <summary>
		/// 'V' is the SQL Server type code for a view.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int DEFINITION_COLUMN_ID = 2;
		public const int USES_ANSI_NULLS_COLUMN_ID = 3;
		public const int USES_QUOTED_IDENTIFIER_COLUMN_ID = 4;
		public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 5;
	}
}
