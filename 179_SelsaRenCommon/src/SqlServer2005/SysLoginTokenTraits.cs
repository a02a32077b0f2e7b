namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[login_token] system view.
	public static class SysLoginTokenTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[login_token]";
		/// The ID of the system view.
		public const int ID = -77438453;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "login_token";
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
		
		/// The column ID for the [principal_id] column.
		public const int PRINCIPAL_ID_COLUMN_ID = 1;
		/// The column ID for the [sid] column.
		public const int SID_COLUMN_ID = 2;
		/// The column ID for the [name] column.
		public const int NAME_COLUMN_ID = 3;
		/// The column ID for the [type] column.
		public const int TYPE_COLUMN_ID = 4;
		/// The column ID for the [usage] column.
		public const int USAGE_COLUMN_ID = 5;
	}
}
