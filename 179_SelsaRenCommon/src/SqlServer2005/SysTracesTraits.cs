namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[traces]
    /// </summary>
	
    public static class SysTracesTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[traces]
        /// </summary>
        public const string FULL_NAME = "[sys].[traces]";

        /// <summary>
        /// -855650752
        /// </summary>
        public const int ID = -855650752;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// traces
        /// </summary>
        public const string NAME = "traces";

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
        public const int ID_COLUMN_ID = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int STATUS_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int PATH_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int MAX_SIZE_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int STOP_TIME_COLUMN_ID = 5;

        /// <summary>
        /// 6
        /// </summary>
        public const int MAX_FILES_COLUMN_ID = 6;

        /// <summary>
        /// 7
        /// </summary>
        public const int IS_ROWSET_COLUMN_ID = 7;

        /// <summary>
        /// 8
        /// </summary>
        public const int IS_ROLLOVER_COLUMN_ID = 8;

        /// <summary>
        /// 9
        /// </summary>
        public const int IS_SHUTDOWN_COLUMN_ID = 9;

        /// <summary>
        /// 10
        /// </summary>
        public const int IS_DEFAULT_COLUMN_ID = 10;

        /// <summary>
        /// 11
        /// </summary>
        public const int BUFFER_COUNT_COLUMN_ID = 11;

        /// <summary>
        /// 12
        /// </summary>
        public const int BUFFER_SIZE_COLUMN_ID = 12;

        /// <summary>
        /// 13
        /// </summary>
        public const int FILE_POSITION_COLUMN_ID = 13;

        /// <summary>
        /// 14
        /// </summary>
        public const int READER_SPID_COLUMN_ID = 14;

        /// <summary>
        /// 15
        /// </summary>
        public const int START_TIME_COLUMN_ID = 15;

        /// <summary>
        /// 16
        /// </summary>
        public const int LAST_EVENT_TIME_COLUMN_ID = 16;

        /// <summary>
        /// 17
        /// </summary>
        public const int EVENT_COUNT_COLUMN_ID = 17;

        /// <summary>
        /// 18
        /// </summary>
        public const int DROPPED_EVENT_COUNT_COLUMN_ID = 18;

        #endregion
    }
}
