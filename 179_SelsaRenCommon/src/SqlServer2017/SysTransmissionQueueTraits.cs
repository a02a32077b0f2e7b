/*
 * Supplies constants for the SQL Server catalog view sys.transmission_queue: its bracket-quoted
 * full name, schema and view name, identifier -462, type code V, four flags all false, and 1-based
 * ordinals for its 13 columns in declaration order.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-transmission-queue-transact-sql?view=sql-server-ver16
    /// 
    /// Each row corresponds to a message in the transmission queue.
    /// </summary>
    public static class SysTransmissionQueueTraits
    {
        public const string FULL_NAME = "[sys].[transmission_queue]";
        public const int ID = -462;
        public const string SCHEMA = "sys";
        public const string NAME = "transmission_queue";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// This class has 13 column ordinals and SysSysxmitqueueTraits has 21, with different names
        /// such as MESSAGE_BODY here and MSGBODY there. Their numbers cannot be swapped between the
        /// two.
        /// </summary>
        public const int CONVERSATION_HANDLE_COLUMN_ID = 1;
        public const int TO_SERVICE_NAME_COLUMN_ID = 2;
        public const int TO_BROKER_INSTANCE_COLUMN_ID = 3;
        public const int FROM_SERVICE_NAME_COLUMN_ID = 4;
        public const int SERVICE_CONTRACT_NAME_COLUMN_ID = 5;
        public const int ENQUEUE_TIME_COLUMN_ID = 6;
        public const int MESSAGE_SEQUENCE_NUMBER_COLUMN_ID = 7;
        public const int MESSAGE_TYPE_NAME_COLUMN_ID = 8;
        public const int IS_CONVERSATION_ERROR_COLUMN_ID = 9;
        public const int IS_END_OF_DIALOG_COLUMN_ID = 10;
        public const int MESSAGE_BODY_COLUMN_ID = 11;
        public const int TRANSMISSION_STATUS_COLUMN_ID = 12;
        /// <summary>
        /// PRIORITY, at 13, is the highest ordinal defined for this view.
        /// </summary>
        public const int PRIORITY_COLUMN_ID = 13;
    }
}
