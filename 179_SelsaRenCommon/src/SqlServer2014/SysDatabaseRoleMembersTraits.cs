/*
 * Describes the sys.database_role_members catalog view with naming constants and the ordinals of
 * its two columns: the role's principal ID at 1 and the member's at 2. Swapping them would reverse
 * every role-to-member pairing read by position.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDatabaseRoleMembersTraits
	{
		public const string FULL_NAME                = "[sys].[database_role_members]";
		public const int    ID                       = -428;
		public const string SCHEMA                   = "sys";
		public const string NAME                     = "database_role_members";
		public const string TYPE                     = "V";
		public const bool   IS_SYSTEM_TABLE          = false;
		public const bool   IS_TABLE                 = false;
		public const bool   IS_FAKE_TABLE            = false;
		public const bool   IS_TABLE_FUNCTION        = false;

		public const int ROLE_PRINCIPAL_ID_COLUMN_ID            = 1;
		public const int MEMBER_PRINCIPAL_ID_COLUMN_ID          = 2;
	}
}
