namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[messages] system view.
	public static class SysMessagesTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[messages]";
		/// The ID of the system view.
		public const int ID = -225;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "messages";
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
		
		/// The column ID for the [message_id] column.
		public const int MESSAGE_ID_COLUMN_ID = 1;
		/// The column ID for the [language_id] column.
		public const int LANGUAGE_ID_COLUMN_ID = 2;
		/// The column ID for the [severity] column.
		public const int SEVERITY_COLUMN_ID = 3;
		/// The column ID for the [is_event_logged] column.
		public const int IS_EVENT_LOGGED_COLUMN_ID = 4;
		/// The column ID for the [text] column.
		public const int TEXT_COLUMN_ID = 5;
	}
}
