/*
 * Holds the identity of the view [sys].[systypes] (object id -139, type code "V", all flags false)
 * and the 1-based ordinals of its 20 columns as compile-time constants.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSystypesTraits
    {
        public const string FULL_NAME    = "[sys].[systypes]";
        public const int ID              = -139;
        public const string SCHEMA       = "sys";
        public const string NAME         = "systypes";
        public const string TYPE         = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE        = false;
        public const bool IS_FAKE_TABLE   = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Several similar names sit at separate positions: XPREC at 6 and PREC at 18, XSCALE at 7
        /// and SCALE at 19, XUSERTYPE at 4 and USERTYPE at 13. Picking the wrong constant reads a
        /// different column.
        /// </summary>
        public const int NAME_COLUMN_ID     = 1;
        public const int XTYPE_COLUMN_ID    = 2;
        public const int STATUS_COLUMN_ID   = 3;
        public const int XUSERTYPE_COLUMN_ID = 4;
        public const int LENGTH_COLUMN_ID   = 5;
        public const int XPREC_COLUMN_ID    = 6;
        public const int XSCALE_COLUMN_ID   = 7;
        public const int TDEFAULT_COLUMN_ID = 8;
        public const int DOMAIN_COLUMN_ID   = 9;
        public const int UID_COLUMN_ID      = 10;
        public const int RESERVED_COLUMN_ID = 11;
        public const int COLLATIONID_COLUMN_ID = 12;
        public const int USERTYPE_COLUMN_ID = 13;
        public const int VARIABLE_COLUMN_ID = 14;
        public const int ALLOWNULLS_COLUMN_ID = 15;
        /// <summary>
        /// TYPE_COLUMN_ID (16) is a column position, not the class's TYPE code "V".
        /// </summary>
        public const int TYPE_COLUMN_ID     = 16;
        public const int PRINTFMT_COLUMN_ID = 17;
        public const int PREC_COLUMN_ID     = 18;
        public const int SCALE_COLUMN_ID    = 19;
        public const int COLLATION_COLUMN_ID  =20;
    }
}
