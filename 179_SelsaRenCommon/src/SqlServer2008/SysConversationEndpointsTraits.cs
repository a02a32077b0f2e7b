namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for conversation_endpoints table
	/// </summary>
	public static class SysConversationEndpointsTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[conversation_endpoints]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -447;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"conversation_endpoints";

		/// <summary>
		/// Table type
		/// </summary>
		public const string TYPE = @"V";

		/// <summary>
		/// Is Table System
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;

		/// <summary>
		/// Is Table 
		/// </summary>
		public const bool IS_TABLE = false;

		/// <summary>
		/// Is Table Fake
		/// </summary>
		public const bool IS_FAKE_TABLE = false;

		/// <summary>
		/// Is it Table Function
		/// </summary>
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// CONVERSATION_HANDLE column id
		/// </summary>
		public const int CONVERSATION_HANDLE_COLUMN_ID = 1;

		/// <summary>
		/// CONVERSATION_ID column id
		/// </summary>
		public const int CONVERSATION_ID_COLUMN_ID = 2;

		/// <summary>
		/// IS_INITIATOR column id
		/// </summary>
		public const int IS_INITIATOR_COLUMN_ID = 3;

		/// <summary>
		/// SERVICE_CONTRACT_ID column id
		/// </summary>
		public const int SERVICE_CONTRACT_ID_COLUMN_ID = 4;

		/// <summary>
		/// CONVERSATION_GROUP_ID column id
		/// </summary>
		public const int CONVERSATION_GROUP_ID_COLUMN_ID = 5;

		/// <summary>
		/// SERVICE_ID column id
		/// </summary>
		public const int SERVICE_ID_COLUMN_ID = 6;

		/// <summary>
		/// LIFETIME column id
		/// </summary>
		public const int LIFETIME_COLUMN_ID = 7;

		/// <summary>
		/// STATE column id
		/// </summary>
		public const int STATE_COLUMN_ID = 8;

		/// <summary>
		/// STATE_DESC column id
		/// </summary>
		public const int STATE_DESC_COLUMN_ID = 9;

		/// <summary>
		/// FAR_SERVICE column id
		/// </summary>
		public const int FAR_SERVICE_COLUMN_ID = 10;

		/// <summary>
		/// FAR_BROKER_INSTANCE column id
		/// </summary>
		public const int FAR_BROKER_INSTANCE_COLUMN_ID = 11;

		/// <summary>
		/// PRINCIPAL_ID column id
		/// </summary>
		public const int PRINCIPAL_ID_COLUMN_ID = 12;

		/// <summary>
		/// FAR_PRINCIPAL_ID column id
		/// </summary>
		public const int FAR_PRINCIPAL_ID_COLUMN_ID = 13;

		/// <summary>
		/// OUTBOUND_SESSION_KEY_IDENTIFIER column id
		/// </summary>
		public const int OUTBOUND_SESSION_KEY_IDENTIFIER_COLUMN_ID = 14;

		/// <summary>
		/// INBOUND_SESSION_KEY_IDENTIFIER column id
		/// </summary>
		public const int INBOUND_SESSION_KEY_IDENTIFIER_COLUMN_ID = 15;

		/// <summary>
		/// SECURITY_TIMESTAMP column id
		/// </summary>
		public const int SECURITY_TIMESTAMP_COLUMN_ID = 16;

		/// <summary>
		/// DIALOG_TIMER column id
		/// </summary>
		public const int DIALOG_TIMER_COLUMN_ID = 17;

		/// <summary>
		/// SEND_SEQUENCE column id
		/// </summary>
		public const int SEND_SEQUENCE_COLUMN_ID = 18;

		/// <summary>
		/// LAST_SEND_TRAN_ID column id
		/// </summary>
		public const int LAST_SEND_TRAN_ID_COLUMN_ID = 19;

		/// <summary>
		/// END_DIALOG_SEQUENCE column id
		/// </summary>
		public const int END_DIALOG_SEQUENCE_COLUMN_ID = 20;

		/// <summary>
		/// RECEIVE_SEQUENCE column id
		/// </summary>
		public const int RECEIVE_SEQUENCE_COLUMN_ID = 21;

		/// <summary>
		/// RECEIVE_SEQUENCE_FRAG column id
		/// </summary>
		public const int RECEIVE_SEQUENCE_FRAG_COLUMN_ID = 22;

		/// <summary>
		/// SYSTEM_SEQUENCE column id
		/// </summary>
		public const int SYSTEM_SEQUENCE_COLUMN_ID = 23;

		/// <summary>
		/// FIRST_OUT_OF_ORDER_SEQUENCE column id
		/// </summary>
		public const int FIRST_OUT_OF_ORDER_SEQUENCE_COLUMN_ID = 24;

		/// <summary>
		/// LAST_OUT_OF_ORDER_SEQUENCE column id
		/// </summary>
		public const int LAST_OUT_OF_ORDER_SEQUENCE_COLUMN_ID = 25;

		/// <summary>
		/// LAST_OUT_OF_ORDER_FRAG column id
		/// </summary>
		public const int LAST_OUT_OF_ORDER_FRAG_COLUMN_ID = 26;

		/// <summary>
		/// IS_SYSTEM column id
		/// </summary>
		public const int IS_SYSTEM_COLUMN_ID = 27;

		/// <summary>
		/// PRIORITY column id
		/// </summary>
		public const int PRIORITY_COLUMN_ID = 28;
	}
}
