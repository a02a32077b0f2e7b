namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[server_role_members] view
	/// </summary>
	public static class SysServerRoleMembersTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[server_role_members]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -218;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "server_role_members";

		/// <summary>
		/// Type of the view
		/// </summary>
		public const string TYPE = "V";

		/// <summary>
		/// Determines whether view is system view or not
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;

		/// <summary>
		/// Determines whether view is table or not
		/// </summary>
		public const bool IS_TABLE = false;

		/// <summary>
		/// Determines whether view is fake table or not
		/// </summary>
		public const bool IS_FAKE_TABLE = false;

		/// <summary>
		/// Determines whether view is table function or not
		/// </summary>
		public const bool IS_TABLE_FUNCTION = false;

		#endregion

		#region Column ID constants

		/// <summary>
		/// ID of the [role_principal_id] column
		/// </summary>
		public const int ROLE_PRINCIPAL_ID_COLUMN_ID = 1;

		/// <summary>
		/// ID of the [member_principal_id] column
		/// </summary>
		public const int MEMBER_PRINCIPAL_ID_COLUMN_ID = 2;


		#endregion
	}
}
