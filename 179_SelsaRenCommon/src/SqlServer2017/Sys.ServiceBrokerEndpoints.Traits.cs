namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[service_broker_endpoints] view
	/// </summary>
	public static class SysServiceBrokerEndpointsTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[service_broker_endpoints]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -231;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "service_broker_endpoints";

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
		/// ID of the [endpoint_id] column
		/// </summary>
		public const int ENDPOINT_ID_COLUMN_ID = 2;

		/// <summary>
		/// ID of the [principal_id] column
		/// </summary>
		public const int PRINCIPAL_ID_COLUMN_ID = 3;

		/// <summary>
		/// ID of the [protocol] column
		/// </summary>
		public const int PROTOCOL_COLUMN_ID = 4;

		/// <summary>
		/// ID of the [protocol_desc] column
		/// </summary>
		public const int PROTOCOL_DESC_COLUMN_ID = 5;

		/// <summary>
		/// ID of the [type] column
		/// </summary>
		public const int TYPE_COLUMN_ID = 6;

		/// <summary>
		/// ID of the [type_desc] column
		/// </summary>
		public const int TYPE_DESC_COLUMN_ID = 7;

		/// <summary>
		/// ID of the [state] column
		/// </summary>
		public const int STATE_COLUMN_ID = 8;

		/// <summary>
		/// ID of the [state_desc] column
		/// </summary>
		public const int STATE_DESC_COLUMN_ID = 9;

		/// <summary>
		/// ID of the [is_admin_endpoint] column
		/// </summary>
		public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;

		/// <summary>
		/// ID of the [is_message_forwarding_enabled] column
		/// </summary>
		public const int IS_MESSAGE_FORWARDING_ENABLED_COLUMN_ID = 11;

		/// <summary>
		/// ID of the [message_forwarding_size] column
		/// </summary>
		public const int MESSAGE_FORWARDING_SIZE_COLUMN_ID = 12;

		/// <summary>
		/// ID of the [connection_auth] column
		/// </summary>
		public const int CONNECTION_AUTH_COLUMN_ID = 13;

		/// <summary>
		/// ID of the [connection_auth_desc] column
		/// </summary>
		public const int CONNECTION_AUTH_DESC_COLUMN_ID = 14;

		/// <summary>
		/// ID of the [certificate_id] column
		/// </summary>
		public const int CERTIFICATE_ID_COLUMN_ID = 15;

		/// <summary>
		/// ID of the [encryption_algorithm] column
		/// </summary>
		public const int ENCRYPTION_ALGORITHM_COLUMN_ID = 16;

		/// <summary>
		/// ID of the [encryption_algorithm_desc] column
		/// </summary>
		public const int ENCRYPTION_ALGORITHM_DESC_COLUMN_ID = 17;


		#endregion
	}
}
