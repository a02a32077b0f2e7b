/*
 * Compile-time constants for the sys.schemas catalog view: its bracketed full name, fixed ID, type
 * code and flags, and the 1-based ordinal of each of its three columns.
 */
namespace SelsaRen.Common.SqlServer2008 {
	public static class SysSchemasTraits {
		public const string FULL_NAME = "[sys].[schemas]";
		public const int ID = -425;
		public const string SCHEMA = "sys";
		public const string NAME = "schemas";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NAME_COLUMN_ID = 1;
		public const int SCHEMA_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
	}
}
