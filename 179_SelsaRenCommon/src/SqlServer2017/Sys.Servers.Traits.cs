namespace SelsaRen.Common.SqlServer2017 {
	/// <summary>
	/// Traits for the [sys].[servers] view
	/// </summary>
	public static class SysServersTraits
	{
		#region Object special value and property constants

		/// <summary>
		/// Full name of the view
		/// </summary>
		public const string FULL_NAME = "[sys].[servers]";

		/// <summary>
		/// ID of the view
		/// </summary>
		public const int ID = -220;

		/// <summary>
		/// Schema of the view
		/// </summary>
		public const string SCHEMA = "sys";

		/// <summary>
		/// Name of the view
		/// </summary>
		public const string NAME = "servers";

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
		/// ID of the [server_id] column
		/// </summary>
		public const int SERVER_ID_COLUMN_ID = 1;

		/// <summary>
		/// ID of the [name] column
		/// </summary>
		public const int NAME_COLUMN_ID = 2;

		/// <summary>
		/// ID of the [product] column
		/// </summary>
		public const int PRODUCT_COLUMN_ID = 3;

		/// <summary>
		/// ID of the [provider] column
		/// </summary>
		public const int PROVIDER_COLUMN_ID = 4;

		/// <summary>
		/// ID of the [data_source] column
		/// </summary>
		public const int DATA_SOURCE_COLUMN_ID = 5;

		/// <summary>
		/// ID of the [location] column
		/// </summary>
		public const int LOCATION_COLUMN_ID = 6;

		/// <summary>
		/// ID of the [provider_string] column
		/// </summary>
		public const int PROVIDER_STRING_COLUMN_ID = 7;

		/// <summary>
		/// ID of the [catalog] column
		/// </summary>
		public const int CATALOG_COLUMN_ID = 8;

		/// <summary>
		/// ID of the [connect_timeout] column
		/// </summary>
		public const int CONNECT_TIMEOUT_COLUMN_ID = 9;

		/// <summary>
		/// ID of the [query_timeout] column
		/// </summary>
		public const int QUERY_TIMEOUT_COLUMN_ID = 10;

		/// <summary>
		/// ID of the [is_linked] column
		/// </summary>
		public const int IS_LINKED_COLUMN_ID = 11;

		/// <summary>
		/// ID of the [is_remote_login_enabled] column
		/// </summary>
		public const int IS_REMOTE_LOGIN_ENABLED_COLUMN_ID = 12;

		/// <summary>
		/// ID of the [is_rpc_out_enabled] column
		/// </summary>
		public const int IS_RPC_OUT_ENABLED_COLUMN_ID = 13;

		/// <summary>
		/// ID of the [is_data_access_enabled] column
		/// </summary>
		public const int IS_DATA_ACCESS_ENABLED_COLUMN_ID = 14;

		/// <summary>
		/// ID of the [is_collation_compatible] column
		/// </summary>
		public const int IS_COLLATION_COMPATIBLE_COLUMN_ID = 15;

		/// <summary>
		/// ID of the [uses_remote_collation] column
		/// </summary>
		public const int USES_REMOTE_COLLATION_COLUMN_ID = 16;

		/// <summary>
		/// ID of the [collation_name] column
		/// </summary>
		public const int COLLATION_NAME_COLUMN_ID = 17;

		/// <summary>
		/// ID of the [lazy_schema_validation] column
		/// </summary>
		public const int LAZY_SCHEMA_VALIDATION_COLUMN_ID = 18;

		/// <summary>
		/// ID of the [is_system] column
		/// </summary>
		public const int IS_SYSTEM_COLUMN_ID = 19;

		/// <summary>
		/// ID of the [is_publisher] column
		/// </summary>
		public const int IS_PUBLISHER_COLUMN_ID = 20;

		/// <summary>
		/// ID of the [is_subscriber] column
		/// </summary>
		public const int IS_SUBSCRIBER_COLUMN_ID = 21;

		/// <summary>
		/// ID of the [is_distributor] column
		/// </summary>
		public const int IS_DISTRIBUTOR_COLUMN_ID = 22;

		/// <summary>
		/// ID of the [is_nonsql_subscriber] column
		/// </summary>
		public const int IS_NONSQL_SUBSCRIBER_COLUMN_ID = 23;

		/// <summary>
		/// ID of the [is_remote_proc_transaction_promotion_enabled] column
		/// </summary>
		public const int IS_REMOTE_PROC_TRANSACTION_PROMOTION_ENABLED_COLUMN_ID = 24;

		/// <summary>
		/// ID of the [modify_date] column
		/// </summary>
		public const int MODIFY_DATE_COLUMN_ID = 25;


		/// <summary>
		/// ID of the [is_rda_server] column
		/// </summary>
		public const int IS_RDA_SERVER_COLUMN_ID = 26;
		#endregion
	}
}
