/*
 * Describes sys.message_type_xml_schema_collection_usages in SQL Server 2014 with constants for
 * its names, id, view type, flags and two column ordinals.
 */
#pragma warning disable CS1591

namespace SelsaRen.Common.SqlServer2014
{
    public static class SysMessageTypeXmlSchemaCollectionUsagesTraits
    {
        public const string FULL_NAME = "[sys].[message_type_xml_schema_collection_usages]";
        public const int ID = -478;
        public const string SCHEMA = "sys";
        public const string NAME = "message_type_xml_schema_collection_usages";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int MESSAGE_TYPE_ID_COLUMN_ID = 1;
        /// <summary>
        /// This is position 2 here, while the column of the same name is position 3 in
        /// SysParameterXmlSchemaCollectionUsagesTraits.
        /// </summary>
        public const int XML_COLLECTION_ID_COLUMN_ID = 2;
    }
}

#pragma warning restore CS1591
