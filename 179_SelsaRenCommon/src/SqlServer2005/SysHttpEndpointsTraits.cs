namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[http_endpoints] system view.
	public static class SysHttpEndpointsTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[http_endpoints]";
		/// The ID of the system view.
		public const int ID = -227;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "http_endpoints";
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
		
		/// The column ID for the [name] column.
		public const int NAME_COLUMN_ID = 1;
		/// The column ID for the [endpoint_id] column.
		public const int ENDPOINT_ID_COLUMN_ID = 2;
		/// The column ID for the [principal_id] column.
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		/// The column ID for the [protocol] column.
		public const int PROTOCOL_COLUMN_ID = 4;
		/// The column ID for the [protocol_desc] column.
		public const int PROTOCOL_DESC_COLUMN_ID = 5;
		/// The column ID for the [type] column.
		public const int TYPE_COLUMN_ID = 6;
		/// The column ID for the [type_desc] column.
		public const int TYPE_DESC_COLUMN_ID = 7;
		/// The column ID for the [state] column.
		public const int STATE_COLUMN_ID = 8;
		/// The column ID for the [state_desc] column.
		public const int STATE_DESC_COLUMN_ID = 9;
		/// The column ID for the [is_admin_endpoint] column.
		public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
		/// The column ID for the [site] column.
		public const int SITE_COLUMN_ID = 11;
		/// The column ID for the [url_path] column.
		public const int URL_PATH_COLUMN_ID = 12;
		/// The column ID for the [is_clear_port_enabled] column.
		public const int IS_CLEAR_PORT_ENABLED_COLUMN_ID = 13;
		/// The column ID for the [clear_port] column.
		public const int CLEAR_PORT_COLUMN_ID = 14;
		/// The column ID for the [is_ssl_port_enabled] column.
		public const int IS_SSL_PORT_ENABLED_COLUMN_ID = 15;
		/// The column ID for the [ssl_port] column.
		public const int SSL_PORT_COLUMN_ID = 16;
		/// The column ID for the [is_anonymous_enabled] column.
		public const int IS_ANONYMOUS_ENABLED_COLUMN_ID = 17;
		/// The column ID for the [is_basic_auth_enabled] column.
		public const int IS_BASIC_AUTH_ENABLED_COLUMN_ID = 18;
		/// The column ID for the [is_digest_auth_enabled] column.
		public const int IS_DIGEST_AUTH_ENABLED_COLUMN_ID = 19;
		/// The column ID for the [is_kerberos_auth_enabled] column.
		public const int IS_KERBEROS_AUTH_ENABLED_COLUMN_ID = 20;
		/// The column ID for the [is_ntlm_auth_enabled] column.
		public const int IS_NTLM_AUTH_ENABLED_COLUMN_ID = 21;
		/// The column ID for the [is_integrated_auth_enabled] column.
		public const int IS_INTEGRATED_AUTH_ENABLED_COLUMN_ID = 22;
		/// The column ID for the [authorization_realm] column.
		public const int AUTHORIZATION_REALM_COLUMN_ID = 23;
		/// The column ID for the [default_logon_domain] column.
		public const int DEFAULT_LOGON_DOMAIN_COLUMN_ID = 24;
		/// The column ID for the [is_compression_enabled] column.
		public const int IS_COMPRESSION_ENABLED_COLUMN_ID = 25;
	}
}
