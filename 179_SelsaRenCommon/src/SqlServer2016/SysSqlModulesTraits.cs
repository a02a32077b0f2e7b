/*
 * Describes the catalog view [sys].[sql_modules] with const identity values and the positions of
 * its ten columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysSqlModulesTraits
	{
		public const string FULL_NAME = @"[sys].[sql_modules]";
		public const int ID = -416;
		public const string SCHEMA = @"sys";
		public const string NAME = @"sql_modules";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The object id comes first at 1 and the definition text at 2. Positions 3 to 10 hold the
		/// module's setting flags, with the execute-as principal id at 9.
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;
		public const int DEFINITION_COLUMN_ID = 2;
		public const int USES_ANSI_NULLS_COLUMN_ID = 3;
		public const int USES_QUOTED_IDENTIFIER_COLUMN_ID = 4;
		public const int IS_SCHEMA_BOUND_COLUMN_ID = 5;
		public const int USES_DATABASE_COLLATION_COLUMN_ID = 6;
		public const int IS_RECOMPILED_COLUMN_ID = 7;
		public const int NULL_ON_NULL_INPUT_COLUMN_ID = 8;
		public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 9;
		public const int USES_NATIVE_COMPILATION_COLUMN_ID = 10;
	}
}
