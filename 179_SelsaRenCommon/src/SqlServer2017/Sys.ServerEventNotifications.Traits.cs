namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[server_event_notifications] view
	/// </summary>
	public static class SysServerEventNotificationsTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[server_event_notifications]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -233;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "server_event_notifications";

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
		/// ID of the [name] column
		/// </summary>
		public const int NAME_COLUMN_ID = 1;

		/// <summary>
		/// ID of the [object_id] column
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 2;

		/// <summary>
		/// ID of the [parent_class] column
		/// </summary>
		public const int PARENT_CLASS_COLUMN_ID = 3;

		/// <summary>
		/// ID of the [parent_class_desc] column
		/// </summary>
		public const int PARENT_CLASS_DESC_COLUMN_ID = 4;

		/// <summary>
		/// ID of the [parent_id] column
		/// </summary>
		public const int PARENT_ID_COLUMN_ID = 5;

		/// <summary>
		/// ID of the [create_date] column
		/// </summary>
		public const int CREATE_DATE_COLUMN_ID = 6;

		/// <summary>
		/// ID of the [modify_date] column
		/// </summary>
		public const int MODIFY_DATE_COLUMN_ID = 7;

		/// <summary>
		/// ID of the [service_name] column
		/// </summary>
		public const int SERVICE_NAME_COLUMN_ID = 8;

		/// <summary>
		/// ID of the [broker_instance] column
		/// </summary>
		public const int BROKER_INSTANCE_COLUMN_ID = 9;

		/// <summary>
		/// ID of the [creator_sid] column
		/// </summary>
		public const int CREATOR_SID_COLUMN_ID = 10;

		/// <summary>
		/// ID of the [principal_id] column
		/// </summary>
		public const int PRINCIPAL_ID_COLUMN_ID = 11;


		#endregion
	}
}
