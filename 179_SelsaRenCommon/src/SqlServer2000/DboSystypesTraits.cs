/*
 * Fixed metadata for [dbo].[systypes]: quoted full name, ID, schema, name, type code "S", four
 * kind flags and ordinals for twelve columns.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSystypesTraits
    {
        public const string FULL_NAME = "[dbo].[systypes]";
        /// <summary>
        /// A const int, so any caller compiled against it holds its own copy of the value.
        /// </summary>
        public const int ID = 4;
        public const string SCHEMA = "dbo";
        public const string NAME = "systypes";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// NAME_COLUMN_ID is the first column's ordinal; the NAME string above is the object's
        /// name.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int XTYPE_COLUMN_ID = 2;
        public const int STATUS_COLUMN_ID = 3;
        public const int XUSERTYPE_COLUMN_ID = 4;
        public const int LENGTH_COLUMN_ID = 5;
        public const int XPREC_COLUMN_ID = 6;
        public const int XSCALE_COLUMN_ID = 7;
        public const int TDEFAULT_COLUMN_ID = 8;
        public const int DOMAIN_COLUMN_ID = 9;
        public const int UID_COLUMN_ID = 10;
        public const int RESERVED_COLUMN_ID = 11;
        public const int COLLATIONID_COLUMN_ID = 12;
    }
}
