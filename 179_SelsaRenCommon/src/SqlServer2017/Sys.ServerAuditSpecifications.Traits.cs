namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[server_audit_specifications] view
	/// </summary>
	public static class SysServerAuditSpecificationsTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[server_audit_specifications]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -261;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "server_audit_specifications";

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
		/// ID of the [server_specification_id] column
		/// </summary>
		public const int SERVER_SPECIFICATION_ID_COLUMN_ID = 1;

		/// <summary>
		/// ID of the [name] column
		/// </summary>
		public const int NAME_COLUMN_ID = 2;

		/// <summary>
		/// ID of the [create_date] column
		/// </summary>
		public const int CREATE_DATE_COLUMN_ID = 3;

		/// <summary>
		/// ID of the [modify_date] column
		/// </summary>
		public const int MODIFY_DATE_COLUMN_ID = 4;

		/// <summary>
		/// ID of the [audit_guid] column
		/// </summary>
		public const int AUDIT_GUID_COLUMN_ID = 5;

		/// <summary>
		/// ID of the [is_state_enabled] column
		/// </summary>
		public const int IS_STATE_ENABLED_COLUMN_ID = 6;


		#endregion
	}
}
