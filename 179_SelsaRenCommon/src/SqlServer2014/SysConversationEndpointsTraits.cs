/*
 * Describes the sys.conversation_endpoints catalog view for code that reads it by position: the
 * identifying constants come first, then 28 column ordinals numbered 1 to 28 with no gaps. The
 * TYPE code is "V", the SQL Server object-type code for a view, which agrees with all four IS_
 * flags being false.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysConversationEndpointsTraits
	{
		public const string FULL_NAME                = "[sys].[conversation_endpoints]";
		public const int    ID                       = -447;
		public const string SCHEMA                   = "sys";
		public const string NAME                     = "conversation_endpoints";
		public const string TYPE                     = "V";
		public const bool   IS_SYSTEM_TABLE          = false;
		public const bool   IS_TABLE                 = false;
		public const bool   IS_FAKE_TABLE            = false;
		public const bool   IS_TABLE_FUNCTION        = false;

		/// <summary>
		/// Ordinals 18 through 26 cover the send, receive and out-of-order sequence columns in the
		/// order the view lists them; inserting or removing a constant there would shift every
		/// later position, including IS_SYSTEM at 27 and PRIORITY at 28.
		/// </summary>
		public const int CONVERSATION_HANDLE_COLUMN_ID                     = 1;
		public const int CONVERSATION_ID_COLUMN_ID                         = 2;
		public const int IS_INITIATOR_COLUMN_ID                            = 3;
		public const int SERVICE_CONTRACT_ID_COLUMN_ID                     = 4;
		public const int CONVERSATION_GROUP_ID_COLUMN_ID                   = 5;
		public const int SERVICE_ID_COLUMN_ID                              = 6;
		public const int LIFETIME_COLUMN_ID                                = 7;
		public const int STATE_COLUMN_ID                                   = 8;
		public const int STATE_DESC_COLUMN_ID                              = 9;
		public const int FAR_SERVICE_COLUMN_ID                             = 10;
		public const int FAR_BROKER_INSTANCE_COLUMN_ID                     = 11;
		public const int PRINCIPAL_ID_COLUMN_ID                            = 12;
		public const int FAR_PRINCIPAL_ID_COLUMN_ID                        = 13;
		/// <summary>
		/// The outbound and inbound session key identifiers occupy 14 and 15, outbound first.
		/// Swapping these two constants would silently read the other key identifier without any
		/// type error, since both are plain ints.
		/// </summary>
		public const int OUTBOUND_SESSION_KEY_IDENTIFIER_COLUMN_ID         = 14;
		public const int INBOUND_SESSION_KEY_IDENTIFIER_COLUMN_ID          = 15;
		public const int SECURITY_TIMESTAMP_COLUMN_ID                      = 16;
		public const int DIALOG_TIMER_COLUMN_ID                            = 17;
		public const int SEND_SEQUENCE_COLUMN_ID                           = 18;
		public const int LAST_SEND_TRAN_ID_COLUMN_ID                       = 19;
		public const int END_DIALOG_SEQUENCE_COLUMN_ID                     = 20;
		public const int RECEIVE_SEQUENCE_COLUMN_ID                        = 21;
		public const int RECEIVE_SEQUENCE_FRAG_COLUMN_ID                   = 22;
		public const int SYSTEM_SEQUENCE_COLUMN_ID                         = 23;
		public const int FIRST_OUT_OF_ORDER_SEQUENCE_COLUMN_ID             = 24;
		public const int LAST_OUT_OF_ORDER_SEQUENCE_COLUMN_ID              = 25;
		public const int LAST_OUT_OF_ORDER_FRAG_COLUMN_ID                  = 26;
		public const int IS_SYSTEM_COLUMN_ID                               = 27;
		public const int PRIORITY_COLUMN_ID                                = 28;
	}
}
