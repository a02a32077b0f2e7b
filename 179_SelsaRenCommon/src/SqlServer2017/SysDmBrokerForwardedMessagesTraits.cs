/*
 * Gives the full name, id, schema, name and view type code of the sys.dm_broker_forwarded_messages
 * view, together with ids 1 through 13 for its columns, for callers that address the view or its
 * columns by constant.
 */
using SelsaRen.Common.SqlServer2017;

namespace SelsaRen.Common.SqlServer2017
{
	public static class SysDmBrokerForwardedMessagesTraits
	{
		public const string FULL_NAME = "[sys].[dm_broker_forwarded_messages]";
		public const int ID = -643693676;
		public const string SCHEMA = "sys";
		public const string NAME = "dm_broker_forwarded_messages";
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// The ids are contiguous and in declaration order, so the view has thirteen columns and
		/// MESSAGE_ID_COLUMN_ID, the last one, equals that count.
		/// </summary>
		public const int CONVERSATION_ID_COLUMN_ID = 1;
		public const int IS_INITIATOR_COLUMN_ID = 2;
		public const int TO_SERVICE_NAME_COLUMN_ID = 3;
		public const int TO_BROKER_INSTANCE_COLUMN_ID = 4;
		public const int FROM_SERVICE_NAME_COLUMN_ID = 5;
		public const int FROM_BROKER_INSTANCE_COLUMN_ID = 6;
		public const int ADJACENT_BROKER_ADDRESS_COLUMN_ID = 7;
		public const int MESSAGE_SEQUENCE_NUMBER_COLUMN_ID = 8;
		public const int MESSAGE_FRAGMENT_NUMBER_COLUMN_ID = 9;
		public const int HOPS_REMAINING_COLUMN_ID = 10;
		public const int TIME_TO_LIVE_COLUMN_ID = 11;
		public const int TIME_CONSUMED_COLUMN_ID = 12;
		public const int MESSAGE_ID_COLUMN_ID = 13;
	}
}
