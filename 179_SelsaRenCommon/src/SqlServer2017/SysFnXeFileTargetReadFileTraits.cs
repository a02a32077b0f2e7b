namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for Table Valued Function [sys].[fn_xe_file_target_read_file] in Microsoft SQL Server
	/// </summary>
	public static class SysFnXeFileTargetReadFileTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[fn_xe_file_target_read_file]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -944605812;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "fn_xe_file_target_read_file";

		 /// <summary>
		 /// Database object type
		 /// </summary>
		public const string TYPE = "IF";

		/// <summary>
		/// Is system table
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;

		/// <summary>
		/// Is a table
		/// </summary>
		public const bool IS_TABLE = false;

		/// <summary>
		/// Is fake table
		/// </summary>
		public const bool IS_FAKE_TABLE = false;

		/// <summary>
		/// Is Table Valued Function
		/// </summary>
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// module_guid column index
		/// </summary>
		public const int MODULE_GUID_COLUMN_ID = 1;

		/// <summary>
		/// package_guid column index
		/// </summary>
		public const int PACKAGE_GUID_COLUMN_ID = 2;

		/// <summary>
		/// object_name column index
		/// </summary>
		public const int OBJECT_NAME_COLUMN_ID = 3;

		/// <summary>
		/// event_data column index
		/// </summary>
		public const int EVENT_DATA_COLUMN_ID = 4;

		/// <summary>
		/// file_name column index
		/// </summary>
		public const int FILE_NAME_COLUMN_ID = 5;

		/// <summary>
		/// file_offset column index
		/// </summary>
		public const int FILE_OFFSET_COLUMN_ID = 6;

		/// <summary>
		/// timestamp_utc column index
		/// </summary>
		public const int TIMESTAMP_UTC_COLUMN_ID = 7;
 	}
}
