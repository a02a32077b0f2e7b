namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for View [sys].[http_endpoints] in Microsoft SQL Server
	/// </summary>
	public static class SysHttpEndpointsTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[http_endpoints]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -227;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "http_endpoints";

		 /// <summary>
		 /// Database object type
		 /// </summary>
		public const string TYPE = "V";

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
		/// name column index
		/// </summary>
		public const int NAME_COLUMN_ID = 1;

		/// <summary>
		/// endpoint_id column index
		/// </summary>
		public const int ENDPOINT_ID_COLUMN_ID = 2;

		/// <summary>
		/// principal_id column index
		/// </summary>
		public const int PRINCIPAL_ID_COLUMN_ID = 3;

		/// <summary>
		/// protocol column index
		/// </summary>
		public const int PROTOCOL_COLUMN_ID = 4;

		/// <summary>
		/// protocol_desc column index
		/// </summary>
		public const int PROTOCOL_DESC_COLUMN_ID = 5;

		/// <summary>
		/// type column index
		/// </summary>
		public const int TYPE_COLUMN_ID = 6;

		/// <summary>
		/// type_desc column index
		/// </summary>
		public const int TYPE_DESC_COLUMN_ID = 7;

		/// <summary>
		/// state column index
		/// </summary>
		public const int STATE_COLUMN_ID = 8;

		/// <summary>
		/// state_desc column index
		/// </summary>
		public const int STATE_DESC_COLUMN_ID = 9;

		/// <summary>
		/// is_admin_endpoint column index
		/// </summary>
		public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;

		/// <summary>
		/// site column index
		/// </summary>
		public const int SITE_COLUMN_ID = 11;

		/// <summary>
		/// url_path column index
		/// </summary>
		public const int URL_PATH_COLUMN_ID = 12;

		/// <summary>
		/// is_clear_port_enabled column index
		/// </summary>
		public const int IS_CLEAR_PORT_ENABLED_COLUMN_ID = 13;

		/// <summary>
		/// clear_port column index
		/// </summary>
		public const int CLEAR_PORT_COLUMN_ID = 14;

		/// <summary>
		/// is_ssl_port_enabled column index
		/// </summary>
		public const int IS_SSL_PORT_ENABLED_COLUMN_ID = 15;

		/// <summary>
		/// ssl_port column index
		/// </summary>
		public const int SSL_PORT_COLUMN_ID = 16;

		/// <summary>
		/// is_anonymous_enabled column index
		/// </summary>
		public const int IS_ANONYMOUS_ENABLED_COLUMN_ID = 17;

		/// <summary>
		/// is_basic_auth_enabled column index
		/// </summary>
		public const int IS_BASIC_AUTH_ENABLED_COLUMN_ID = 18;

		/// <summary>
		/// is_digest_auth_enabled column index
		/// </summary>
		public const int IS_DIGEST_AUTH_ENABLED_COLUMN_ID = 19;

		/// <summary>
		/// is_kerberos_auth_enabled column index
		/// </summary>
		public const int IS_KERBEROS_AUTH_ENABLED_COLUMN_ID = 20;

		/// <summary>
		/// is_ntlm_auth_enabled column index
		/// </summary>
		public const int IS_NTLM_AUTH_ENABLED_COLUMN_ID = 21;

		/// <summary>
		/// is_integrated_auth_enabled column index
		/// </summary>
		public const int IS_INTEGRATED_AUTH_ENABLED_COLUMN_ID = 22;

		/// <summary>
		/// authorization_realm column index
		/// </summary>
		public const int AUTHORIZATION_REALM_COLUMN_ID = 23;

		/// <summary>
		/// default_logon_domain column index
		/// </summary>
		public const int DEFAULT_LOGON_DOMAIN_COLUMN_ID = 24;

		/// <summary>
		/// is_compression_enabled column index
		/// </summary>
		public const int IS_COMPRESSION_ENABLED_COLUMN_ID = 25;
 	}
}
