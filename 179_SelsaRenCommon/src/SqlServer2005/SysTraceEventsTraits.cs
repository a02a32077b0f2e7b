namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[trace_events]
    /// </summary>
	
    public static class SysTraceEventsTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[trace_events]
        /// </summary>
        public const string FULL_NAME = "[sys].[trace_events]";

        /// <summary>
        /// -486135952
        /// </summary>
        public const int ID = -486135952;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// trace_events
        /// </summary>
        public const string NAME = "trace_events";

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
        public const int TRACE_EVENT_ID_COLUMN_ID = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int CATEGORY_ID_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int NAME_COLUMN_ID = 3;

        #endregion
    }
}
