namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[sysxsrvs]
    /// </summary>
	
    public static class SysSysxsrvsTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[sysxsrvs]
        /// </summary>
        public const string FULL_NAME = "[sys].[sysxsrvs]";

        /// <summary>
        /// 43
        /// </summary>
        public const int ID = 43;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// sysxsrvs
        /// </summary>
        public const string NAME = "sysxsrvs";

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
        public const int PRODUCT_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int PROVIDER_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int STATUS_COLUMN_ID = 5;

        /// <summary>
        /// 6
        /// </summary>
        public const int MODATE_COLUMN_ID = 6;

        /// <summary>
        /// 7
        /// </summary>
        public const int CATALOG_COLUMN_ID = 7;

        /// <summary>
        /// 8
        /// </summary>
        public const int CID_COLUMN_ID = 8;

        /// <summary>
        /// 9
        /// </summary>
        public const int CONNECTTIMEOUT_COLUMN_ID = 9;

        /// <summary>
        /// 10
        /// </summary>
        public const int QUERYTIMEOUT_COLUMN_ID = 10;

        #endregion
    }
}
