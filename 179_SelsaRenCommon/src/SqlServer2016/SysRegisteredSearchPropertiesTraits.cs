/*
 * Describes [sys].[registered_search_properties] with constants: bracketed and split names, an ID,
 * the type code "V", four false flags, and six column positions from 1 to 6.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysRegisteredSearchPropertiesTraits
    {
        public const string FULL_NAME = "[sys].[registered_search_properties]";
        public const int ID = -514;
        public const string SCHEMA = "sys";
        public const string NAME = "registered_search_properties";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// PROPERTY_LIST_ID is at 1 here and also at 1 in SysRegisteredSearchPropertyListsTraits;
        /// it is the only column name the two classes share.
        /// </summary>
        public const int PROPERTY_LIST_ID_COLUMN_ID = 1;
        public const int PROPERTY_ID_COLUMN_ID = 2;
        public const int PROPERTY_NAME_COLUMN_ID = 3;
        public const int PROPERTY_SET_GUID_COLUMN_ID = 4;
        public const int PROPERTY_INT_ID_COLUMN_ID = 5;
        public const int PROPERTY_DESCRIPTION_COLUMN_ID = 6;
    }
}
