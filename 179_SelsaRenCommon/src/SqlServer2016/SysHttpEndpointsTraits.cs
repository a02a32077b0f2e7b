/*
 * Constants for the [sys].[http_endpoints] view, with 25 column ordinals running from 1 to 25
 * without gaps.
 */
namespace SelsaRen.Common.SqlServer2016 {


    public static class SysHttpEndpointsTraits {

		/// <summary>
		/// FULL_NAME uses T-SQL bracket quoting, so it can go straight into query text, while
		/// SCHEMA and NAME hold the same parts unquoted; as const values, they are compiled into
		/// every caller.
		/// </summary>
		public const string FULL_NAME = "[sys].[http_endpoints]";
 		public const int ID = -227;
 		public const string SCHEMA = "sys";
 		public const string NAME = "http_endpoints";
 		public const string TYPE = "V";
 		public const bool IS_SYSTEM_TABLE = false;
 		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Here name is ordinal 1 and endpoint_id is ordinal 2, so the id column is not the first
		/// one.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int ENDPOINT_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		public const int PROTOCOL_COLUMN_ID = 4;
		public const int PROTOCOL_DESC_COLUMN_ID = 5;
		public const int TYPE_COLUMN_ID = 6;
		public const int TYPE_DESC_COLUMN_ID = 7;
		public const int STATE_COLUMN_ID = 8;
		public const int STATE_DESC_COLUMN_ID = 9;
		public const int IS_ADMIN_ENDPOINT_COLUMN_ID = 10;
		public const int SITE_COLUMN_ID = 11;
		public const int URL_PATH_COLUMN_ID = 12;
		/// <summary>
		/// Each port has its enabled flag and its value at adjacent ordinals: the clear port at 13
		/// and 14, the SSL port at 15 and 16.
		/// </summary>
		public const int IS_CLEAR_PORT_ENABLED_COLUMN_ID = 13;
		public const int CLEAR_PORT_COLUMN_ID = 14;
		public const int IS_SSL_PORT_ENABLED_COLUMN_ID = 15;
		public const int SSL_PORT_COLUMN_ID = 16;
		public const int IS_ANONYMOUS_ENABLED_COLUMN_ID = 17;
		public const int IS_BASIC_AUTH_ENABLED_COLUMN_ID = 18;
		public const int IS_DIGEST_AUTH_ENABLED_COLUMN_ID = 19;
		public const int IS_KERBEROS_AUTH_ENABLED_COLUMN_ID = 20;
		public const int IS_NTLM_AUTH_ENABLED_COLUMN_ID = 21;
		public const int IS_INTEGRATED_AUTH_ENABLED_COLUMN_ID = 22;
		public const int AUTHORIZATION_REALM_COLUMN_ID = 23;
		public const int DEFAULT_LOGON_DOMAIN_COLUMN_ID = 24;
		public const int IS_COMPRESSION_ENABLED_COLUMN_ID = 25;

    }
}
