using System;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant traits of the view [sys].[dm_broker_forwarded_messages].
    /// </summary>
    public static class SysDmBrokerForwardedMessagesTraits
    {
         /// <summary> Full View name. </summary>
        public const string FULL_NAME = "[sys].[dm_broker_forwarded_messages]";
         /// <summary> View id. </summary>
        public const int ID = -643693676;
         /// <summary> Schema name. </summary>
        public const string SCHEMA = @"sys";
         /// <summary> View name. </summary>
        public const string NAME = @"dm_broker_forwarded_messages";
         /// <summary> Type. </summary>
        public const string TYPE = "V";
         /// <summary> Is system view. </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Is plain table. This is false for a view.
        /// </summary>
        public const bool IS_TABLE = false;
         /// <summary> Is fake view. </summary>
        public const bool IS_FAKE_TABLE = false;
         /// <summary> Is table function view. </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Column positions are 1-based and consecutive from 1 to 13. Inserting a column in the
        /// middle shifts every position that follows it.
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
        /// <summary>
        /// This is the highest position, so a result row has 13 columns.
        /// </summary>
        public const int MESSAGE_ID_COLUMN_ID = 13;
    }
}
