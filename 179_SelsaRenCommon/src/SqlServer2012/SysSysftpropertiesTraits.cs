/*
 * Holds constant metadata for one "S"-typed catalog object: its bracketed name, ID 0x56 (decimal
 * 86), all four flags true, and six column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysftpropertiesTraits
    {
        /// <summary>
        /// SCHEMA and NAME below must stay the unbracketed halves of this string.
        /// </summary>
        public const string FULL_NAME = "[sys].[sysftproperties]";
        public const int ID = 0x56;
        public const string SCHEMA = "sys";
        public const string NAME = "sysftproperties";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// Ordinals run 1 through 6.
        /// </summary>
        public const int PROPERTY_LIST_ID_COLUMN_ID = 1;
        public const int PROPERTY_ID_COLUMN_ID = 2;
        public const int PROPERTY_NAME_COLUMN_ID = 3;
        public const int GUID_IDENTIFIER_COLUMN_ID = 4;
        public const int INT_IDENTIFIER_COLUMN_ID = 5;
        public const int STRING_DESCRIPTION_COLUMN_ID = 6;
    }
}
