/*
 * Constants for the sys.server_role_members view: its full name, ID, type code and flags, and
 * ordinals 1 and 2 for the role and member principal ids.
 */
namespace SelsaRen.Common.SqlServer2008 {
	public static class SysServerRoleMembersTraits {
		public const string FULL_NAME = "[sys].[server_role_members]";
		public const int ID = -218;
		public const string SCHEMA = "sys";
		public const string NAME = "server_role_members";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int ROLE_PRINCIPAL_ID_COLUMN_ID = 1;
		public const int MEMBER_PRINCIPAL_ID_COLUMN_ID = 2;
	}
}
