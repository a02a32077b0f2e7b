/*
 * Constants for [sys].[xml_schema_namespaces], which lists three columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysXmlSchemaNamespacesTraits
    {
        public const string FULL_NAME = "[sys].[xml_schema_namespaces]";
        public const int ID = -450;
        public const string SCHEMA = "sys";
        public const string NAME = "xml_schema_namespaces";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The order differs from the component-based classes: XML_COLLECTION_ID is 1 here and 2
        /// there, and NAME is 2 here and 5 there. XML_NAMESPACE_ID is 3 in both.
        /// </summary>
        public const int XML_COLLECTION_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int XML_NAMESPACE_ID_COLUMN_ID = 3;
    } //class
} //namespace
