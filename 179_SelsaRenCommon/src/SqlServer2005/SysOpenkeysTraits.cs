namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[openkeys] system view.
	public static class SysOpenkeysTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[openkeys]";
		/// The ID of the system view.
		public const int ID = -1047118026;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "openkeys";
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
		
		/// The column ID for the [database_id] column.
		public const int DATABASE_ID_COLUMN_ID = 1;
		/// The column ID for the [database_name] column.
		public const int DATABASE_NAME_COLUMN_ID = 2;
		/// The column ID for the [key_id] column.
		public const int KEY_ID_COLUMN_ID = 3;
		/// The column ID for the [key_name] column.
		public const int KEY_NAME_COLUMN_ID = 4;
		/// The column ID for the [key_guid] column.
		public const int KEY_GUID_COLUMN_ID = 5;
		/// The column ID for the [opened_date] column.
		public const int OPENED_DATE_COLUMN_ID = 6;
		/// The column ID for the [status] column.
		public const int STATUS_COLUMN_ID = 7;
	}
}
