/*
 * Constants describing the SQL Server 2014 view sys.registered_search_properties, with ordinals
 * for its six columns.
 */
#pragma warning disable CS1591

namespace SelsaRen.Common.SqlServer2014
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
        /// PROPERTY_LIST_ID is column 1 here and also column 1 in
        /// SysRegisteredSearchPropertyListsTraits.
        /// </summary>
        public const int PROPERTY_LIST_ID_COLUMN_ID = 1;
        public const int PROPERTY_ID_COLUMN_ID = 2;
        public const int PROPERTY_NAME_COLUMN_ID = 3;
        public const int PROPERTY_SET_GUID_COLUMN_ID = 4;
        /// <summary>
        /// PROPERTY_SET_GUID and PROPERTY_INT_ID sit together at 4 and 5, between PROPERTY_NAME and
        /// PROPERTY_DESCRIPTION.
        /// </summary>
        public const int PROPERTY_INT_ID_COLUMN_ID = 5;
        public const int PROPERTY_DESCRIPTION_COLUMN_ID = 6;
    }
}

#pragma warning restore CS1591
