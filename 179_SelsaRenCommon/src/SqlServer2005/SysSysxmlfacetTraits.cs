namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[sysxmlfacet]
    /// </summary>
	
    public static class SysSysxmlfacetTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[sysxmlfacet]
        /// </summary>
        public const string FULL_NAME = "[sys].[sysxmlfacet]";

        /// <summary>
        /// 92
        /// </summary>
        public const int ID = 92;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// sysxmlfacet
        /// </summary>
        public const string NAME = "sysxmlfacet";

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
        public const int COMPID_COLUMN_ID = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int ORD_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int KIND_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int STATUS_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int DFLT_COLUMN_ID = 5;

        #endregion
    }
}
