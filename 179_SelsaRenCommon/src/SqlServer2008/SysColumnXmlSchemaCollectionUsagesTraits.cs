/*
 * Names the sys.column_xml_schema_collection_usages view and its three column positions.
 */
namespace SelsaRen.Common.SqlServer2008
{
    // sys.system_views

    public static class SysColumnXmlSchemaCollectionUsagesTraits
    {
        public const string FULL_NAME = "[sys].[column_xml_schema_collection_usages]";
        public const int ID = -476;
        public const string SCHEMA = "sys";
        public const string NAME = "column_xml_schema_collection_usages";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// OBJECT_ID and COLUMN_ID are 1 and 2, exactly as in SysColumnTypeUsagesTraits. Only the
        /// third column differs: XML_COLLECTION_ID instead of USER_TYPE_ID.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int COLUMN_ID_COLUMN_ID = 2;
        public const int XML_COLLECTION_ID_COLUMN_ID = 3;
    }
}
