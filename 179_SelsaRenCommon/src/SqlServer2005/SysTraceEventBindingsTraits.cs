namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[trace_event_bindings]
    /// </summary>
	
    public static class SysTraceEventBindingsTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[trace_event_bindings]
        /// </summary>
        public const string FULL_NAME = "[sys].[trace_event_bindings]";

        /// <summary>
        /// -495107132
        /// </summary>
        public const int ID = -495107132;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// trace_event_bindings
        /// </summary>
        public const string NAME = "trace_event_bindings";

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
        public const int TRACE_COLUMN_ID_COLUMN_ID = 2;

        #endregion
    }
}
