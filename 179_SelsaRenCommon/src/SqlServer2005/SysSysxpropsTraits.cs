namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[sysxprops]
    /// </summary>
	
    public static class SysSysxpropsTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[sysxprops]
        /// </summary>
        public const string FULL_NAME = "[sys].[sysxprops]";

        /// <summary>
        /// 49
        /// </summary>
        public const int ID = 49;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// sysxprops
        /// </summary>
        public const string NAME = "sysxprops";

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
        public const int CLASS_COLUMN_ID = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int ID_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int SUBID_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int NAME_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int VALUE_COLUMN_ID = 5;

        #endregion
    }
}
