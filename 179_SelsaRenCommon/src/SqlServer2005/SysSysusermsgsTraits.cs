namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[sysusermsgs]
    /// </summary>
	
    public static class SysSysusermsgsTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[sysusermsgs]
        /// </summary>
        public const string FULL_NAME = "[sys].[sysusermsgs]";

        /// <summary>
        /// 45
        /// </summary>
        public const int ID = 45;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// sysusermsgs
        /// </summary>
        public const string NAME = "sysusermsgs";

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
        public const int MSGLANGID_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int SEVERITY_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int STATUS_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int TEXT_COLUMN_ID = 5;

        #endregion
    }
}
