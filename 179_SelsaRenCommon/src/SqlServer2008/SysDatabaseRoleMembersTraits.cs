namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for database_role_members table
	/// </summary>
	public static class SysDatabaseRoleMembersTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[database_role_members]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -428;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"database_role_members";

		/// <summary>
		/// Table type
		/// </summary>
		public const string TYPE = @"V";

		/// <summary>
		/// Is Table System
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;

		/// <summary>
		/// Is Table 
		/// </summary>
		public const bool IS_TABLE = false;

		/// <summary>
		/// Is Table Fake
		/// </summary>
		public const bool IS_FAKE_TABLE = false;

		/// <summary>
		/// Is it Table Function
		/// </summary>
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// ROLE_PRINCIPAL_ID column id
		/// </summary>
		public const int ROLE_PRINCIPAL_ID_COLUMN_ID = 1;

		/// <summary>
		/// MEMBER_PRINCIPAL_ID column id
		/// </summary>
		public const int MEMBER_PRINCIPAL_ID_COLUMN_ID = 2;
	}
}
