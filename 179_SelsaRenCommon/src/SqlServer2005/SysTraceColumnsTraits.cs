namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[trace_columns]
    /// </summary>
	
    public static class SysTraceColumnsTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[trace_columns]
        /// </summary>
        public const string FULL_NAME = "[sys].[trace_columns]";

        /// <summary>
        /// -392289513
        /// </summary>
        public const int ID = -392289513;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// trace_columns
        /// </summary>
        public const string NAME = "trace_columns";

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
        public const int TRACE_COLUMN_ID_COLUMN_ID = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int NAME_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int TYPE_NAME_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int MAX_SIZE_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int IS_FILTERABLE_COLUMN_ID = 5;

        /// <summary>
        /// 6
        /// </summary>
        public const int IS_REPEATABLE_COLUMN_ID = 6;

        /// <summary>
        /// 7
        /// </summary>
        public const int IS_REPEATED_BASE_COLUMN_ID = 7;

        #endregion
    }
}
