namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[linked_logins] system view.
	public static class SysLinkedLoginsTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[linked_logins]";
		/// The ID of the system view.
		public const int ID = -222;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "linked_logins";
		/// The type of the system view.
		public const string TYPE = "V";
		/// Whether the system view is a system table.
		public const bool IS_SYSTEM_TABLE = false;
		/// Whether the system view is a table.
		public const bool IS_TABLE = false;
		/// Whether the system view is a fake table.
		public const bool IS_FAKE_TABLE = false;
		/// Whether the system view is a table function.
		public const bool IS_TABLE_FUNCTION = false;
		
		/// The column ID for the [server_id] column.
		public const int SERVER_ID_COLUMN_ID = 1;
		/// The column ID for the [local_principal_id] column.
		public const int LOCAL_PRINCIPAL_ID_COLUMN_ID = 2;
		/// The column ID for the [uses_self_credential] column.
		public const int USES_SELF_CREDENTIAL_COLUMN_ID = 3;
		/// The column ID for the [remote_name] column.
		public const int REMOTE_NAME_COLUMN_ID = 4;
		/// The column ID for the [modify_date] column.
		public const int MODIFY_DATE_COLUMN_ID = 5;
	}
}
