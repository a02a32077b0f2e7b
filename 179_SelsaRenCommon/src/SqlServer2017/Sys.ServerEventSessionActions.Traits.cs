namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[server_event_session_actions] view
	/// </summary>
	public static class SysServerEventSessionActionsTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[server_event_session_actions]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -248;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "server_event_session_actions";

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
		/// ID of the [event_id] column
		/// </summary>
		public const int EVENT_ID_COLUMN_ID = 2;

		/// <summary>
		/// ID of the [name] column
		/// </summary>
		public const int NAME_COLUMN_ID = 3;

		/// <summary>
		/// ID of the [package] column
		/// </summary>
		public const int PACKAGE_COLUMN_ID = 4;

		/// <summary>
		/// ID of the [module] column
		/// </summary>
		public const int MODULE_COLUMN_ID = 5;


		#endregion
	}
}
