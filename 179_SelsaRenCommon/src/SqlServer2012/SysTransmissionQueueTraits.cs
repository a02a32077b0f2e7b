/*
 * Holds compile-time constants for the view [sys].[transmission_queue]: its quoted full name,
 * schema, name, type code, object id, kind flags, and 1-based column ordinals from 1 to 13.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysTransmissionQueueTraits
    {
        /// <summary>
        /// These are C# const fields, so their values are copied into each calling assembly at
        /// compile time, and changing one needs those callers to be rebuilt.
        /// </summary>
        public const string FULL_NAME = "[sys].[transmission_queue]";
        public const int ID = -462;
        public const string SCHEMA = "sys";
        public const string NAME = "transmission_queue";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        // Columns:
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
        /// <summary>
        /// MESSAGE_BODY is ordinal 11; removing any column before it would shift it and every later
        /// ordinal down by one.
        /// </summary>
        public const int MESSAGE_BODY_COLUMN_ID = 11;
        public const int TRANSMISSION_STATUS_COLUMN_ID = 12;
        public const int PRIORITY_COLUMN_ID = 13;
    }
}
