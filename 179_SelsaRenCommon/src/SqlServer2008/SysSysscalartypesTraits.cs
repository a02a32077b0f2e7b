/*
 * Records the naming, object id 50, type "S", flags and 1-based ordinals of the 13 columns of
 * [sys].[sysscalartypes] as constants.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Every member is const, so the compiler copies each value into any assembly that reads it;
    /// after a value is edited, those assemblies must be rebuilt or they keep the old value.
    /// </summary>
    public static class SysSysscalartypesTraits
    {
        public const string FULL_NAME = "[sys].[sysscalartypes]";

        public const int ID = 50;

        public const string SCHEMA = "sys";

        public const string NAME = "sysscalartypes";

        public const string TYPE = "S";

        public const bool IS_SYSTEM_TABLE = true;

        public const bool IS_TABLE = true;

        public const bool IS_FAKE_TABLE = true;

        public const bool IS_TABLE_FUNCTION = true;

        public const int ID_COLUMN_ID = 1;

        public const int SCHID_COLUMN_ID = 2;

        public const int NAME_COLUMN_ID = 3;

        public const int XTYPE_COLUMN_ID = 4;

        public const int LENGTH_COLUMN_ID = 5;

        public const int PREC_COLUMN_ID = 6;

        public const int SCALE_COLUMN_ID = 7;

        public const int COLLATIONID_COLUMN_ID = 8;

        public const int STATUS_COLUMN_ID = 9;

        public const int CREATED_COLUMN_ID = 10;

        public const int MODIFIED_COLUMN_ID = 11;

        public const int DFLT_COLUMN_ID = 12;

        public const int CHK_COLUMN_ID = 13;
    }
}
