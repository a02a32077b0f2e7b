namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[syswebmethods]
    /// </summary>
	
    public static class SysSyswebmethodsTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[syswebmethods]
        /// </summary>
        public const string FULL_NAME = "[sys].[syswebmethods]";

        /// <summary>
        /// 57
        /// </summary>
        public const int ID = 57;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// syswebmethods
        /// </summary>
        public const string NAME = "syswebmethods";

        /// <summary>
        /// S
        /// </summary>
        public const string TYPE = "S";

        /// <summary>
        /// true
        /// </summary>
        public const bool IS_SYSTEM_TABLE = true;

        /// <summary>
        /// true
        /// </summary>
        public const bool IS_TABLE = true;

        /// <summary>
        /// true
        /// </summary>
        public const bool IS_FAKE_TABLE = true;

        /// <summary>
        /// true
        /// </summary>
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// 1
        /// </summary>
        public const int ID_COLUMN_ID = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int NMSPACE_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int ALIAS_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int OBJNAME_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int STATUS_COLUMN_ID = 5;

        #endregion
    }
}
