namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[sysxmlcomponent]
    /// </summary>
	
    public static class SysSysxmlcomponentTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[sysxmlcomponent]
        /// </summary>
        public const string FULL_NAME = "[sys].[sysxmlcomponent]";

        /// <summary>
        /// 91
        /// </summary>
        public const int ID = 91;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// sysxmlcomponent
        /// </summary>
        public const string NAME = "sysxmlcomponent";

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
        public const int XSDID_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int URIORD_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int QUAL_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int NAMEID_COLUMN_ID = 5;

        /// <summary>
        /// 6
        /// </summary>
        public const int SYMSPACE_COLUMN_ID = 6;

        /// <summary>
        /// 7
        /// </summary>
        public const int NMSCOPE_COLUMN_ID = 7;

        /// <summary>
        /// 8
        /// </summary>
        public const int KIND_COLUMN_ID = 8;

        /// <summary>
        /// 9
        /// </summary>
        public const int DERIV_COLUMN_ID = 9;

        /// <summary>
        /// 10
        /// </summary>
        public const int STATUS_COLUMN_ID = 10;

        /// <summary>
        /// 11
        /// </summary>
        public const int ENUM_COLUMN_ID = 11;

        /// <summary>
        /// 12
        /// </summary>
        public const int DEFVAL_COLUMN_ID = 12;

        #endregion
    }
}
