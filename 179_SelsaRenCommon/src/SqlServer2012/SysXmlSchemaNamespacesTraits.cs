/*
 * Holds compile-time constants for the view [sys].[xml_schema_namespaces]: its quoted full name,
 * schema, name, type code, object id, kind flags, and the 1-based ordinals of its three columns.
 */
namespace SelsaRen.Common.SqlServer2012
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

        // Columns:
        public const int XML_COLLECTION_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        /// <summary>
        /// XML_NAMESPACE_ID is ordinal 3 here, after NAME.
        /// </summary>
        public const int XML_NAMESPACE_ID_COLUMN_ID = 3;
    }
}
