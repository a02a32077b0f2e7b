namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[systypes]
    /// </summary>
	
    public static class SysSystypesTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[systypes]
        /// </summary>
        public const string FULL_NAME = "[sys].[systypes]";

        /// <summary>
        /// -139
        /// </summary>
        public const int ID = -139;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// systypes
        /// </summary>
        public const string NAME = "systypes";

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
        public const int NAME_COLUMN_ID = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int XTYPE_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int STATUS_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int XUSERTYPE_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int LENGTH_COLUMN_ID = 5;

        /// <summary>
        /// 6
        /// </summary>
        public const int XPREC_COLUMN_ID = 6;

        /// <summary>
        /// 7
        /// </summary>
        public const int XSCALE_COLUMN_ID = 7;

        /// <summary>
        /// 8
        /// </summary>
        public const int TDEFAULT_COLUMN_ID = 8;

        /// <summary>
        /// 9
        /// </summary>
        public const int DOMAIN_COLUMN_ID = 9;

        /// <summary>
        /// 10
        /// </summary>
        public const int UID_COLUMN_ID = 10;

        /// <summary>
        /// 11
        /// </summary>
        public const int RESERVED_COLUMN_ID = 11;

        /// <summary>
        /// 12
        /// </summary>
        public const int COLLATIONID_COLUMN_ID = 12;

        /// <summary>
        /// 13
        /// </summary>
        public const int USERTYPE_COLUMN_ID = 13;

        /// <summary>
        /// 14
        /// </summary>
        public const int VARIABLE_COLUMN_ID = 14;

        /// <summary>
        /// 15
        /// </summary>
        public const int ALLOWNULLS_COLUMN_ID = 15;

        /// <summary>
        /// 16
        /// </summary>
        public const int TYPE_COLUMN_ID = 16;

        /// <summary>
        /// 17
        /// </summary>
        public const int PRINTFMT_COLUMN_ID = 17;

        /// <summary>
        /// 18
        /// </summary>
        public const int PREC_COLUMN_ID = 18;

        /// <summary>
        /// 19
        /// </summary>
        public const int SCALE_COLUMN_ID = 19;

        /// <summary>
        /// 20
        /// </summary>
        public const int COLLATION_COLUMN_ID = 20;

        #endregion
    }
}
