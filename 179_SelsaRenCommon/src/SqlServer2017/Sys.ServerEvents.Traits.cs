namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[server_events] view
	/// </summary>
	public static class SysServerEventsTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[server_events]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -234;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "server_events";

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
		/// ID of the [object_id] column
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 1;

		/// <summary>
		/// ID of the [type] column
		/// </summary>
		public const int TYPE_COLUMN_ID = 2;

		/// <summary>
		/// ID of the [type_desc] column
		/// </summary>
		public const int TYPE_DESC_COLUMN_ID = 3;

		/// <summary>
		/// ID of the [is_trigger_event] column
		/// </summary>
		public const int IS_TRIGGER_EVENT_COLUMN_ID = 4;

		/// <summary>
		/// ID of the [event_group_type] column
		/// </summary>
		public const int EVENT_GROUP_TYPE_COLUMN_ID = 5;

		/// <summary>
		/// ID of the [event_group_type_desc] column
		/// </summary>
		public const int EVENT_GROUP_TYPE_DESC_COLUMN_ID = 6;


		#endregion
	}
}
