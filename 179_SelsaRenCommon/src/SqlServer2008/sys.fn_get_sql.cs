
/*
 * Holds constant metadata for sys.fn_get_sql: its bracketed name, ID, schema, type code "IF", four
 * false flags and five column IDs numbered 1 to 5.
 */
namespace SelsaRen.Common.SqlServer2008
{
	public static class SysFnGetSqlTraits
	{
		public const string FULL_NAME = "[sys].[fn_get_sql]";
		public const int ID = -432442948;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_get_sql";
		public const string TYPE = "IF";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;


		/// <summary>
		/// Column IDs are 1-based, so TEXT at 5 is zero-based ordinal 4.
		/// </summary>
		public const int DBID_COLUMN_ID = 1;

		public const int OBJECTID_COLUMN_ID = 2;

		public const int NUMBER_COLUMN_ID = 3;

		public const int ENCRYPTED_COLUMN_ID = 4;

		public const int TEXT_COLUMN_ID = 5;

	}
}
