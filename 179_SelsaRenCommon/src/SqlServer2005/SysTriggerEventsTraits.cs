namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[trigger_events]
    /// </summary>
	
    public static class SysTriggerEventsTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[trigger_events]
        /// </summary>
        public const string FULL_NAME = "[sys].[trigger_events]";

        /// <summary>
        /// -415
        /// </summary>
        public const int ID = -415;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// trigger_events
        /// </summary>
        public const string NAME = "trigger_events";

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
        public const int OBJECT_ID_COLUMN_ID = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int TYPE_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int TYPE_DESC_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int IS_FIRST_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int IS_LAST_COLUMN_ID = 5;

        #endregion
    }
}
