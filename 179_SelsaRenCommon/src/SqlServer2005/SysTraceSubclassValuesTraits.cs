namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[trace_subclass_values]
    /// </summary>
	
    public static class SysTraceSubclassValuesTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[trace_subclass_values]
        /// </summary>
        public const string FULL_NAME = "[sys].[trace_subclass_values]";

        /// <summary>
        /// -171377020
        /// </summary>
        public const int ID = -171377020;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// trace_subclass_values
        /// </summary>
        public const string NAME = "trace_subclass_values";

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

        /// <summary>
        /// 3
        /// </summary>
        public const int SUBCLASS_NAME_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int SUBCLASS_VALUE_COLUMN_ID = 4;

        #endregion
    }
}
