/*
 * Describes the view [sys].[transmission_queue] as constants: its name parts, ID -462, type "V",
 * four false flags and thirteen column ordinals.
 */
using System;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysTransmissionQueueTraits
    {
        public const string FULL_NAME = "[sys].[transmission_queue]";
        public const Int32 ID = -462;
        public const string SCHEMA = "sys";
        public const string NAME = "transmission_queue";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// These ordinals are independent of SysSysxmitqueueTraits. For example, MESSAGE_BODY is 11
        /// here while MSGBODY is 20 there, so the two sets cannot be swapped for each other.
        /// </summary>
        public const Int32 CONVERSATION_HANDLE_COLUMN_ID = 1;
        public const Int32 TO_SERVICE_NAME_COLUMN_ID = 2;
        public const Int32 TO_BROKER_INSTANCE_COLUMN_ID = 3;
        public const Int32 FROM_SERVICE_NAME_COLUMN_ID = 4;
        public const Int32 SERVICE_CONTRACT_NAME_COLUMN_ID = 5;
        public const Int32 ENQUEUE_TIME_COLUMN_ID = 6;
        public const Int32 MESSAGE_SEQUENCE_NUMBER_COLUMN_ID = 7;
        public const Int32 MESSAGE_TYPE_NAME_COLUMN_ID = 8;
        public const Int32 IS_CONVERSATION_ERROR_COLUMN_ID = 9;
        public const Int32 IS_END_OF_DIALOG_COLUMN_ID = 10;
        public const Int32 MESSAGE_BODY_COLUMN_ID = 11;
        public const Int32 TRANSMISSION_STATUS_COLUMN_ID = 12;
        /// <summary>
        /// PRIORITY, at 13, is the last ordinal and equals the number of column constants, since
        /// none are skipped.
        /// </summary>
        public const Int32 PRIORITY_COLUMN_ID = 13;
    }
}
