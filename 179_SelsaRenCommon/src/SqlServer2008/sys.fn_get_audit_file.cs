
/*
 * Provides constants for sys.fn_get_audit_file: its bracketed name, ID, schema, type code "IF",
 * four false flags and 28 column IDs that run consecutively from EVENT_TIME at 1 to
 * AUDIT_FILE_OFFSET at 28.
 */
namespace SelsaRen.Common.SqlServer2008
{
	public static class SysFnGetAuditFileTraits
	{
		public const string FULL_NAME = "[sys].[fn_get_audit_file]";
		public const int ID = -647968877;
		public const string SCHEMA = "sys";
		public const string NAME = "fn_get_audit_file";
		public const string TYPE = "IF";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;


		/// <summary>
		/// IDs are 1-based: a zero-based ordinal is the ID minus one, so EVENT_TIME is 0 and
		/// AUDIT_FILE_OFFSET is 27.
		/// </summary>
		public const int EVENT_TIME_COLUMN_ID = 1;

		public const int SEQUENCE_NUMBER_COLUMN_ID = 2;

		public const int ACTION_ID_COLUMN_ID = 3;

		public const int SUCCEEDED_COLUMN_ID = 4;

		public const int PERMISSION_BITMASK_COLUMN_ID = 5;

		public const int IS_COLUMN_PERMISSION_COLUMN_ID = 6;

		public const int SESSION_ID_COLUMN_ID = 7;

		/// <summary>
		/// Principal identifiers are grouped at 8 through 11, while the matching name and SID
		/// columns come later, at 14 through 20.
		/// </summary>
		public const int SERVER_PRINCIPAL_ID_COLUMN_ID = 8;

		public const int DATABASE_PRINCIPAL_ID_COLUMN_ID = 9;

		public const int TARGET_SERVER_PRINCIPAL_ID_COLUMN_ID = 10;

		public const int TARGET_DATABASE_PRINCIPAL_ID_COLUMN_ID = 11;

		public const int OBJECT_ID_COLUMN_ID = 12;

		public const int CLASS_TYPE_COLUMN_ID = 13;

		public const int SESSION_SERVER_PRINCIPAL_NAME_COLUMN_ID = 14;

		public const int SERVER_PRINCIPAL_NAME_COLUMN_ID = 15;

		public const int SERVER_PRINCIPAL_SID_COLUMN_ID = 16;

		public const int DATABASE_PRINCIPAL_NAME_COLUMN_ID = 17;

		public const int TARGET_SERVER_PRINCIPAL_NAME_COLUMN_ID = 18;

		public const int TARGET_SERVER_PRINCIPAL_SID_COLUMN_ID = 19;

		public const int TARGET_DATABASE_PRINCIPAL_NAME_COLUMN_ID = 20;

		/// <summary>
		/// Columns 21 through 24 give the server instance, database, schema and object names in
		/// that order, followed by the statement at 25.
		/// </summary>
		public const int SERVER_INSTANCE_NAME_COLUMN_ID = 21;

		public const int DATABASE_NAME_COLUMN_ID = 22;

		public const int SCHEMA_NAME_COLUMN_ID = 23;

		public const int OBJECT_NAME_COLUMN_ID = 24;

		public const int STATEMENT_COLUMN_ID = 25;

		public const int ADDITIONAL_INFORMATION_COLUMN_ID = 26;

		/// <summary>
		/// FILE_NAME and AUDIT_FILE_OFFSET close the list at 27 and 28. Because the numbering has
		/// no gaps, 28 is the column count.
		/// </summary>
		public const int FILE_NAME_COLUMN_ID = 27;

		public const int AUDIT_FILE_OFFSET_COLUMN_ID = 28;

	}
}
