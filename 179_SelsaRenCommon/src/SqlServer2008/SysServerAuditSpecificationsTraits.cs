/*
 * Constants naming the sys.server_audit_specifications view and giving the 1-based position of
 * each of its six columns.
 */
namespace SelsaRen.Common.SqlServer2008 {
	public static class SysServerAuditSpecificationsTraits {
		public const string FULL_NAME = "[sys].[server_audit_specifications]";
		public const int ID = -260;
		public const string SCHEMA = "sys";
		public const string NAME = "server_audit_specifications";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Ordinals rise by one per constant with no gaps, so inserting a column in the middle
		/// means renumbering every later constant.
		/// </summary>
		public const int SERVER_SPECIFICATION_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int CREATE_DATE_COLUMN_ID = 3;
		public const int MODIFY_DATE_COLUMN_ID = 4;
		public const int AUDIT_GUID_COLUMN_ID = 5;
		public const int IS_STATE_ENABLED_COLUMN_ID = 6;
	}
}
