/*
 * Compile-time constants describing the SQL Server catalog view [sys].[conversation_endpoints]:
 * its bracketed full name, schema and bare name, object identifier, object type code, four
 * classification flags, and the ordinal of each of its 28 columns. No code runs here, so callers
 * read the values directly. Because every member is const, the compiler copies each value into the
 * calling assembly, and an edited value reaches callers only after they are rebuilt.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysConversationEndpointsTraits
    {
        /// <summary>
        /// Built as SCHEMA and NAME, each wrapped in square brackets and joined by a dot: sys and
        /// conversation_endpoints give [sys].[conversation_endpoints]. Keep the three constants in
        /// step when editing any one of them.
        /// </summary>
        public const string FULL_NAME = "[sys].[conversation_endpoints]";
        /// <summary>
        /// Negative, as SQL Server gives to the object identifiers of system objects.
        /// </summary>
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
        public const int CONVERSATION_GROUP_ID_COLUMN_ID = 5;
        public const int SERVICE_ID_COLUMN_ID = 6;
        public const int LIFETIME_COLUMN_ID = 7;
        public const int STATE_COLUMN_ID = 8;
        public const int STATE_DESC_COLUMN_ID = 9;
        public const int FAR_SERVICE_COLUMN_ID = 10;
        public const int FAR_BROKER_INSTANCE_COLUMN_ID = 11;
        public const int PRINCIPAL_ID_COLUMN_ID = 12;
        public const int FAR_PRINCIPAL_ID_COLUMN_ID = 13;
        public const int OUTBOUND_SESSION_KEY_IDENTIFIER_COLUMN_ID = 14;
        public const int INBOUND_SESSION_KEY_IDENTIFIER_COLUMN_ID = 15;
        public const int SECURITY_TIMESTAMP_COLUMN_ID = 16;
        public const int DIALOG_TIMER_COLUMN_ID = 17;
        public const int SEND_SEQUENCE_COLUMN_ID = 18;
        public const int LAST_SEND_TRAN_ID_COLUMN_ID = 19;
        public const int END_DIALOG_SEQUENCE_COLUMN_ID = 20;
        public const int RECEIVE_SEQUENCE_COLUMN_ID = 21;
        public const int RECEIVE_SEQUENCE_FRAG_COLUMN_ID = 22;
        public const int SYSTEM_SEQUENCE_COLUMN_ID = 23;
        public const int FIRST_OUT_OF_ORDER_SEQUENCE_COLUMN_ID = 24;
        public const int LAST_OUT_OF_ORDER_SEQUENCE_COLUMN_ID = 25;
        public const int LAST_OUT_OF_ORDER_FRAG_COLUMN_ID = 26;
        public const int IS_SYSTEM_COLUMN_ID = 27;
        public const int PRIORITY_COLUMN_ID = 28;
    }
}
