namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[systypedsubobjs]
    /// </summary>
	
    public static class SysSystypedsubobjsTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[systypedsubobjs]
        /// </summary>
        public const string FULL_NAME = "[sys].[systypedsubobjs]";

        /// <summary>
        /// 51
        /// </summary>
        public const int ID = 51;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// systypedsubobjs
        /// </summary>
        public const string NAME = "systypedsubobjs";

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
        public const int IDMAJOR_COLUMN_ID = 2;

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
        public const int XTYPE_COLUMN_ID = 5;

        /// <summary>
        /// 6
        /// </summary>
        public const int UTYPE_COLUMN_ID = 6;

        /// <summary>
        /// 7
        /// </summary>
        public const int LENGTH_COLUMN_ID = 7;

        /// <summary>
        /// 8
        /// </summary>
        public const int PREC_COLUMN_ID = 8;

        /// <summary>
        /// 9
        /// </summary>
        public const int SCALE_COLUMN_ID = 9;

        /// <summary>
        /// 10
        /// </summary>
        public const int COLLATIONID_COLUMN_ID = 10;

        /// <summary>
        /// 11
        /// </summary>
        public const int STATUS_COLUMN_ID = 11;

        /// <summary>
        /// 12
        /// </summary>
        public const int INTPROP_COLUMN_ID = 12;

        #endregion
    }
}
