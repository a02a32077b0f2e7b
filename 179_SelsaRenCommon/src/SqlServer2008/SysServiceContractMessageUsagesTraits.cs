/*
 * Names the sys.service_contract_message_usages view and numbers its four columns from 1, with its
 * ID, type code and flags.
 */
namespace SelsaRen.Common.SqlServer2008 {
	public static class SysServiceContractMessageUsagesTraits {
		public const string FULL_NAME = "[sys].[service_contract_message_usages]";
		public const int ID = -443;
		public const string SCHEMA = "sys";
		public const string NAME = "service_contract_message_usages";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		public const int SERVICE_CONTRACT_ID_COLUMN_ID = 1;
		public const int MESSAGE_TYPE_ID_COLUMN_ID = 2;
		/// <summary>
		/// Initiator and target sending are two separate flag columns, at ordinals 3 and 4.
		/// </summary>
		public const int IS_SENT_BY_INITIATOR_COLUMN_ID = 3;
		public const int IS_SENT_BY_TARGET_COLUMN_ID = 4;
	}
}
