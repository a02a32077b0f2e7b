namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[server_file_audits] view
	/// </summary>
	public static class SysServerFileAuditsTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[server_file_audits]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -260;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "server_file_audits";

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
		/// ID of the [audit_id] column
		/// </summary>
		public const int AUDIT_ID_COLUMN_ID = 1;

		/// <summary>
		/// ID of the [name] column
		/// </summary>
		public const int NAME_COLUMN_ID = 2;

		/// <summary>
		/// ID of the [audit_guid] column
		/// </summary>
		public const int AUDIT_GUID_COLUMN_ID = 3;

		/// <summary>
		/// ID of the [create_date] column
		/// </summary>
		public const int CREATE_DATE_COLUMN_ID = 4;

		/// <summary>
		/// ID of the [modify_date] column
		/// </summary>
		public const int MODIFY_DATE_COLUMN_ID = 5;

		/// <summary>
		/// ID of the [principal_id] column
		/// </summary>
		public const int PRINCIPAL_ID_COLUMN_ID = 6;

		/// <summary>
		/// ID of the [type] column
		/// </summary>
		public const int TYPE_COLUMN_ID = 7;

		/// <summary>
		/// ID of the [type_desc] column
		/// </summary>
		public const int TYPE_DESC_COLUMN_ID = 8;

		/// <summary>
		/// ID of the [on_failure] column
		/// </summary>
		public const int ON_FAILURE_COLUMN_ID = 9;

		/// <summary>
		/// ID of the [on_failure_desc] column
		/// </summary>
		public const int ON_FAILURE_DESC_COLUMN_ID = 10;

		/// <summary>
		/// ID of the [is_state_enabled] column
		/// </summary>
		public const int IS_STATE_ENABLED_COLUMN_ID = 11;

		/// <summary>
		/// ID of the [queue_delay] column
		/// </summary>
		public const int QUEUE_DELAY_COLUMN_ID = 12;

		/// <summary>
		/// ID of the [predicate] column
		/// </summary>
		public const int PREDICATE_COLUMN_ID = 13;

		/// <summary>
		/// ID of the [max_file_size] column
		/// </summary>
		public const int MAX_FILE_SIZE_COLUMN_ID = 14;

		/// <summary>
		/// ID of the [max_rollover_files] column
		/// </summary>
		public const int MAX_ROLLOVER_FILES_COLUMN_ID = 15;

		/// <summary>
		/// ID of the [max_files] column
		/// </summary>
		public const int MAX_FILES_COLUMN_ID = 16;

		/// <summary>
		/// ID of the [reserve_disk_space] column
		/// </summary>
		public const int RESERVE_DISK_SPACE_COLUMN_ID = 17;

		/// <summary>
		/// ID of the [log_file_path] column
		/// </summary>
		public const int LOG_FILE_PATH_COLUMN_ID = 18;

		/// <summary>
		/// ID of the [log_file_name] column
		/// </summary>
		public const int LOG_FILE_NAME_COLUMN_ID = 19;

		#endregion
	}
}
