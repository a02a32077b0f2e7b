/*
 * Holds the name, negative ID and type of the sys.server_principal_credentials view and its two
 * columns, principal ID at 1 and credential ID at 2. Credential ID is also column 11 of the server
 * principals traits.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.SqlServer2016
{

	public static class SysServerPrincipalCredentialsTraits
	{
		public const string FULL_NAME = "[sys].[server_principal_credentials]";
		public const int ID = -257;
		public const string SCHEMA = "sys";
		public const string NAME = "server_principal_credentials";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		// Columns
		public const int PRINCIPAL_ID_COLUMN_ID = 1;
		public const int CREDENTIAL_ID_COLUMN_ID = 2;
	}

}
