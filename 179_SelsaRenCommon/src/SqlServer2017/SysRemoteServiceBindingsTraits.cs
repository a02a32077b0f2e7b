/*
 * Holds compile-time constants for the sys.remote_service_bindings view: name parts, type code,
 * four false kind flags and column ordinals 1 through 7.
 */
namespace SelsaRen.Common.SqlServer2017
{
	public static class SysRemoteServiceBindingsTraits
	{
		public const string FULL_NAME = "[sys].[remote_service_bindings]";
		public const int ID = -460;
		public const string SCHEMA = "sys";
		public const string NAME = "remote_service_bindings";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;	

		/// <summary>
		/// Here the name column is ordinal 1 and the binding ID is ordinal 2.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int REMOTE_SERVICE_BINDING_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		public const int REMOTE_SERVICE_NAME_COLUMN_ID = 4;
		public const int SERVICE_CONTRACT_ID_COLUMN_ID = 5;
		public const int REMOTE_PRINCIPAL_ID_COLUMN_ID = 6;
		public const int IS_ANONYMOUS_ON_COLUMN_ID = 7;
	}
}
