namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[sysxmlplacement]
    /// </summary>
	
    public static class SysSysxmlplacementTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[sysxmlplacement]
        /// </summary>
        public const string FULL_NAME = "[sys].[sysxmlplacement]";

        /// <summary>
        /// 93
        /// </summary>
        public const int ID = 93;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// sysxmlplacement
        /// </summary>
        public const string NAME = "sysxmlplacement";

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
        public const int PLACINGID_COLUMN_ID = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int ORDINAL_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int PLACEDID_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int STATUS_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int MINOCCUR_COLUMN_ID = 5;

        /// <summary>
        /// 6
        /// </summary>
        public const int MAXOCCUR_COLUMN_ID = 6;

        /// <summary>
        /// 7
        /// </summary>
        public const int DEFVAL_COLUMN_ID = 7;

        #endregion
    }
}
