/*
 * Constants for the sys.service_contract_usages view: its full name, ID, type code and flags, and
 * ordinals 1 and 2 for the service and contract id columns.
 */
namespace SelsaRen.Common.SqlServer2008 {
	public static class SysServiceContractUsagesTraits {
		public const string FULL_NAME = "[sys].[service_contract_usages]";
		public const int ID = -445;
		public const string SCHEMA = "sys";
		public const string NAME = "service_contract_usages";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int SERVICE_ID_COLUMN_ID = 1;
		public const int SERVICE_CONTRACT_ID_COLUMN_ID = 2;
	}
}
