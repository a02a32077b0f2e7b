/*
 * Holds constants for sys.dm_broker_forwarded_messages: the bracketed full name built from SCHEMA
 * and NAME, a fixed ID, view type "V" with all kind flags false, and ordinals 1 to 13 for its
 * columns.
 */
namespace SelsaRen.Common.SqlServer2012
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
        /// CONVERSATION_ID is the first column, at 1, and MESSAGE_ID is the last, at 13. The
        /// ordinals follow the view's order, not an id-first grouping, and the TO_ and FROM_ pairs
        /// sit at 3 to 6.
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
