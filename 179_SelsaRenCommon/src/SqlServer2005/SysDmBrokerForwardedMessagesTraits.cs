/*
 * Names the sys.dm_broker_forwarded_messages view and fixes ordinals 1 to 13 for its columns, with
 * no methods or state.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDmBrokerForwardedMessages object.
	/// </summary>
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

		#region Column trait constants
		/// <summary>
		/// Columns 3 to 6 come in to/from pairs: service name and then broker instance for the
		/// destination at 3 and 4, and for the source at 5 and 6.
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
		/// <summary>
		/// HOPS_REMAINING, TIME_TO_LIVE and TIME_CONSUMED take the consecutive ordinals 10, 11 and
		/// 12, ahead of MESSAGE_ID at 13.
		/// </summary>
		public const int HOPS_REMAINING_COLUMN_ID = 10;
		public const int TIME_TO_LIVE_COLUMN_ID = 11;
		public const int TIME_CONSUMED_COLUMN_ID = 12;
		public const int MESSAGE_ID_COLUMN_ID = 13;
		#endregion Column trait constants
	}
}
