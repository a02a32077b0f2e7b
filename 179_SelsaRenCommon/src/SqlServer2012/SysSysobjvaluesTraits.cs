/*
 * Holds constant metadata for one "S"-typed catalog object: its bracketed name, ID, all four flags
 * true, and six column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysobjvaluesTraits
    {
        public const string FULL_NAME = "[sys].[sysobjvalues]";
        /// <summary>
        /// Written in decimal, unlike the neighbouring hex IDs; 60 is 0x3C.
        /// </summary>
        public const int ID = 60;
        public const string SCHEMA = "sys";
        public const string NAME = "sysobjvalues";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Ordinals run 1 to 6 without gaps.
        /// </summary>
        public const int VALCLASS_COLUMN_ID = 1;
        public const int OBJID_COLUMN_ID = 2;
        public const int SUBOBJID_COLUMN_ID = 3;
        public const int VALNUM_COLUMN_ID = 4;
        public const int VALUE_COLUMN_ID = 5;
        public const int IMAGEVAL_COLUMN_ID = 6;
    }
}
