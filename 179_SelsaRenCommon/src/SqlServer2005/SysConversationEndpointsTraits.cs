/*
 * Holds constants for the sys.conversation_endpoints view: bracketed full name, schema, name,
 * negative ID, view type code, four flags and the 1-based positions of its twenty-seven columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysConversationEndpointsTraits
    {
        public const string FULL_NAME = "[sys].[conversation_endpoints]";

        public const int ID = -447;

        public const string SCHEMA = "sys";

        public const string NAME = "conversation_endpoints";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const int CONVERSATION_HANDLE_COLUMN_ID = 1;

        public const int CONVERSATION_ID_COLUMN_ID = 2;

        public const int IS_INITIATOR_COLUMN_ID = 3;

        public const int SERVICE_CONTRACT_ID_COLUMN_ID = 4;

        /// <summary>
        /// CONVERSATION_GROUP_ID is 5 and SERVICE_ID is 6 here, while SysConversationGroupsTraits
        /// numbers the same names 1 and 2, so reading both views needs each class's own constant.
        /// </summary>
        public const int CONVERSATION_GROUP_ID_COLUMN_ID = 5;

        public const int SERVICE_ID_COLUMN_ID = 6;

        public const int LIFETIME_COLUMN_ID = 7;

        public const int STATE_COLUMN_ID = 8;

        public const int STATE_DESC_COLUMN_ID = 9;

        public const int FAR_SERVICE_COLUMN_ID = 10;

        public const int FAR_BROKER_INSTANCE_COLUMN_ID = 11;

        /// <summary>
        /// PRINCIPAL_ID is 12 here, far from the 2 or 3 it takes in SysAssembliesTraits,
        /// SysAsymmetricKeysTraits and SysCertificatesTraits.
        /// </summary>
        public const int PRINCIPAL_ID_COLUMN_ID = 12;

        public const int FAR_PRINCIPAL_ID_COLUMN_ID = 13;

        public const int OUTBOUND_SESSION_KEY_IDENTIFIER_COLUMN_ID = 14;

        public const int INBOUND_SESSION_KEY_IDENTIFIER_COLUMN_ID = 15;

        public const int SECURITY_TIMESTAMP_COLUMN_ID = 16;

        public const int DIALOG_TIMER_COLUMN_ID = 17;

        /// <summary>
        /// The sequence positions run without gaps from SEND_SEQUENCE at 18 to
        /// LAST_OUT_OF_ORDER_FRAG at 26.
        /// </summary>
        public const int SEND_SEQUENCE_COLUMN_ID = 18;

        public const int LAST_SEND_TRAN_ID_COLUMN_ID = 19;

        public const int END_DIALOG_SEQUENCE_COLUMN_ID = 20;

        public const int RECEIVE_SEQUENCE_COLUMN_ID = 21;

        public const int RECEIVE_SEQUENCE_FRAG_COLUMN_ID = 22;

        public const int SYSTEM_SEQUENCE_COLUMN_ID = 23;

        public const int FIRST_OUT_OF_ORDER_SEQUENCE_COLUMN_ID = 24;

        public const int LAST_OUT_OF_ORDER_SEQUENCE_COLUMN_ID = 25;

        public const int LAST_OUT_OF_ORDER_FRAG_COLUMN_ID = 26;

        /// <summary>
        /// IS_SYSTEM closes the list at 27 here but is 3 in SysConversationGroupsTraits.
        /// </summary>
        public const int IS_SYSTEM_COLUMN_ID = 27;
    }
}
