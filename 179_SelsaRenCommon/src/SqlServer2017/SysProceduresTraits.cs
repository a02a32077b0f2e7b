/*
 * Holds compile-time constants for the sys.procedures view: bracketed and split names, type code,
 * four kind flags and ordinals 1 through 16 for its sixteen columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysProceduresTraits
	{
		public const string FULL_NAME = "[sys].[procedures]";
		public const int ID = -411;
		public const string SCHEMA = "sys";
		public const string NAME = "procedures";
		/// <summary>
		/// The object type code; "V" is the code SQL Server uses for a view, which fits the four
		/// flags below all being false.
		/// </summary>
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;	

		public const int NAME_COLUMN_ID = 1;
		public const int OBJECT_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		public const int SCHEMA_ID_COLUMN_ID = 4;
		public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
		/// <summary>
		/// TYPE_COLUMN_ID is a column ordinal, 6, and is unrelated to the TYPE constant above.
		/// </summary>
		public const int TYPE_COLUMN_ID = 6;
		public const int TYPE_DESC_COLUMN_ID = 7;
		public const int CREATE_DATE_COLUMN_ID = 8;
		public const int MODIFY_DATE_COLUMN_ID = 9;
		public const int IS_MS_SHIPPED_COLUMN_ID = 10;
		public const int IS_PUBLISHED_COLUMN_ID = 11;
		public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;
		public const int IS_AUTO_EXECUTED_COLUMN_ID = 13;
		public const int IS_EXECUTION_REPLICATED_COLUMN_ID = 14;
		public const int IS_REPL_SERIALIZABLE_ONLY_COLUMN_ID = 15;
		public const int SKIPS_REPL_CONSTRAINTS_COLUMN_ID = 16;
	}
}
