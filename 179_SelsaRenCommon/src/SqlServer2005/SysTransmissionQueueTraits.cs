namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[transmission_queue]
    /// </summary>
	
    public static class SysTransmissionQueueTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[transmission_queue]
        /// </summary>
        public const string FULL_NAME = "[sys].[transmission_queue]";

        /// <summary>
        /// -462
        /// </summary>
        public const int ID = -462;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// transmission_queue
        /// </summary>
        public const string NAME = "transmission_queue";

        /// <summary>
        /// V
        /// </summary>
        public const string TYPE = "V";

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_FAKE_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// 1
        /// </summary>
        public const int CONVERSATION_HANDLE_COLUMN_ID = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int TO_SERVICE_NAME_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int TO_BROKER_INSTANCE_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int FROM_SERVICE_NAME_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int SERVICE_CONTRACT_NAME_COLUMN_ID = 5;

        /// <summary>
        /// 6
        /// </summary>
        public const int ENQUEUE_TIME_COLUMN_ID = 6;

        /// <summary>
        /// 7
        /// </summary>
        public const int MESSAGE_SEQUENCE_NUMBER_COLUMN_ID = 7;

        /// <summary>
        /// 8
        /// </summary>
        public const int MESSAGE_TYPE_NAME_COLUMN_ID = 8;

        /// <summary>
        /// 9
        /// </summary>
        public const int IS_CONVERSATION_ERROR_COLUMN_ID = 9;

        /// <summary>
        /// 10
        /// </summary>
        public const int IS_END_OF_DIALOG_COLUMN_ID = 10;

        /// <summary>
        /// 11
        /// </summary>
        public const int MESSAGE_BODY_COLUMN_ID = 11;

        /// <summary>
        /// 12
        /// </summary>
        public const int TRANSMISSION_STATUS_COLUMN_ID = 12;

        #endregion
    }
}
