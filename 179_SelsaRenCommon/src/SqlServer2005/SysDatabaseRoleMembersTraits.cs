/*
 * Names the sys.database_role_members view and assigns its two columns, the role principal ID and
 * the member principal ID, ordinals 1 and 2.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDatabaseRoleMembers object.
	/// </summary>
	public static class SysDatabaseRoleMembersTraits
	{
		/// <summary>
		/// Both parts are bracketed so that the string is a valid quoted T-SQL identifier.
		/// </summary>
		public const string FULL_NAME = "[sys].[database_role_members]";
		public const int ID = -428;
		public const string SCHEMA = "sys";
		public const string NAME = "database_role_members";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		public const int ROLE_PRINCIPAL_ID_COLUMN_ID = 1;
		public const int MEMBER_PRINCIPAL_ID_COLUMN_ID = 2;
		#endregion Column trait constants
	}
}
