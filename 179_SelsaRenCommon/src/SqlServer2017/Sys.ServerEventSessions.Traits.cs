namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[server_event_sessions] view
	/// </summary>
	public static class SysServerEventSessionsTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[server_event_sessions]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -252;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "server_event_sessions";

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
		/// ID of the [event_session_id] column
		/// </summary>
		public const int EVENT_SESSION_ID_COLUMN_ID = 1;

		/// <summary>
		/// ID of the [name] column
		/// </summary>
		public const int NAME_COLUMN_ID = 2;

		/// <summary>
		/// ID of the [event_retention_mode] column
		/// </summary>
		public const int EVENT_RETENTION_MODE_COLUMN_ID = 3;

		/// <summary>
		/// ID of the [event_retention_mode_desc] column
		/// </summary>
		public const int EVENT_RETENTION_MODE_DESC_COLUMN_ID = 4;

		/// <summary>
		/// ID of the [max_dispatch_latency] column
		/// </summary>
		public const int MAX_DISPATCH_LATENCY_COLUMN_ID = 5;

		/// <summary>
		/// ID of the [max_memory] column
		/// </summary>
		public const int MAX_MEMORY_COLUMN_ID = 6;

		/// <summary>
		/// ID of the [max_event_size] column
		/// </summary>
		public const int MAX_EVENT_SIZE_COLUMN_ID = 7;

		/// <summary>
		/// ID of the [memory_partition_mode] column
		/// </summary>
		public const int MEMORY_PARTITION_MODE_COLUMN_ID = 8;

		/// <summary>
		/// ID of the [memory_partition_mode_desc] column
		/// </summary>
		public const int MEMORY_PARTITION_MODE_DESC_COLUMN_ID = 9;

		/// <summary>
		/// ID of the [track_causality] column
		/// </summary>
		public const int TRACK_CAUSALITY_COLUMN_ID = 10;

		/// <summary>
		/// ID of the [startup_state] column
		/// </summary>
		public const int STARTUP_STATE_COLUMN_ID = 11;


		#endregion
	}
}
