/*
 * Constants for [sys].[systypedsubobjs]: object id 51, type code "S", all flags true, and the
 * 1-based ordinals of its twelve columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSystypedsubobjsTraits
    {
        public const string FULL_NAME    = "[sys].[systypedsubobjs]";
        public const int ID              = 51;
        public const string SCHEMA       = "sys";
        public const string NAME         = "systypedsubobjs";
        public const string TYPE         = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE        = true;
        public const bool IS_FAKE_TABLE   = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// CLASS, IDMAJOR and SUBID take positions 1 to 3, ahead of NAME at 4, so NAME is not where
        /// it sits in tables such as sysrts.
        /// </summary>
        public const int CLASS_COLUMN_ID    = 1;
        public const int IDMAJOR_COLUMN_ID  = 2;
        public const int SUBID_COLUMN_ID    = 3;
        public const int NAME_COLUMN_ID     = 4;
        public const int XTYPE_COLUMN_ID    = 5;
        public const int UTYPE_COLUMN_ID    = 6;
        public const int LENGTH_COLUMN_ID   = 7;
        public const int PREC_COLUMN_ID     = 8;
        public const int SCALE_COLUMN_ID    = 9;
        /// <summary>
        /// COLLATIONID at 10 precedes STATUS and INTPROP at 11 and 12.
        /// </summary>
        public const int COLLATIONID_COLUMN_ID = 10;
        public const int STATUS_COLUMN_ID   = 11;
        public const int INTPROP_COLUMN_ID  = 12;
    }
}
