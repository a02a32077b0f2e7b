namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[sysxlgns]
    /// </summary>
	
    public static class SysSysxlgnsTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[sysxlgns]
        /// </summary>
        public const string FULL_NAME = "[sys].[sysxlgns]";

        /// <summary>
        /// 42
        /// </summary>
        public const int ID = 42;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// sysxlgns
        /// </summary>
        public const string NAME = "sysxlgns";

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
        public const int NAME_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int SID_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int STATUS_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int TYPE_COLUMN_ID = 5;

        /// <summary>
        /// 6
        /// </summary>
        public const int CRDATE_COLUMN_ID = 6;

        /// <summary>
        /// 7
        /// </summary>
        public const int MODATE_COLUMN_ID = 7;

        /// <summary>
        /// 8
        /// </summary>
        public const int DBNAME_COLUMN_ID = 8;

        /// <summary>
        /// 9
        /// </summary>
        public const int LANG_COLUMN_ID = 9;

        /// <summary>
        /// 10
        /// </summary>
        public const int PWDHASH_COLUMN_ID = 10;

        #endregion
    }
}
