/*
 * Names the catalog view [sys].[service_contract_message_usages] and gives const 1-based positions
 * for its four columns: a contract id, a message type id, and two flags for which side of the
 * conversation sends the message.
 */
namespace SelsaRen.Common.SqlServer2016
{
	public static class SysServiceContractMessageUsagesTraits
	{
		public const string FULL_NAME = @"[sys].[service_contract_message_usages]";
		public const int ID = -443;
		public const string SCHEMA = @"sys";
		public const string NAME = @"service_contract_message_usages";
		public const string TYPE = @"V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		public const int SERVICE_CONTRACT_ID_COLUMN_ID = 1;
		public const int MESSAGE_TYPE_ID_COLUMN_ID = 2;
		public const int IS_SENT_BY_INITIATOR_COLUMN_ID = 3;
		public const int IS_SENT_BY_TARGET_COLUMN_ID = 4;
	}
}
