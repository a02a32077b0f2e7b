/*
 * Holds the sys.service_contracts view's bracketed name, ID, type code and flags, and ordinals 1
 * to 3 for its name, contract id and principal id columns.
 */
namespace SelsaRen.Common.SqlServer2008 {
	public static class SysServiceContractsTraits {
		public const string FULL_NAME = "[sys].[service_contracts]";
		public const int ID = -442;
		public const string SCHEMA = "sys";
		public const string NAME = "service_contracts";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int NAME_COLUMN_ID = 1;
		public const int SERVICE_CONTRACT_ID_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
	}
}
