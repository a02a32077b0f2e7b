/*
 * Holds compile-time constants for the view [sys].[xml_schema_wildcard_namespaces]: its quoted
 * full name, schema, name, type code, object id, kind flags, and the 1-based ordinals of its two
 * columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysXmlSchemaWildcardNamespacesTraits
    {
        public const string FULL_NAME = "[sys].[xml_schema_wildcard_namespaces]";
        public const int ID = -458;
        public const string SCHEMA = "sys";
        public const string NAME = "xml_schema_wildcard_namespaces";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        // Columns:
        public const int XML_COMPONENT_ID_COLUMN_ID = 1;
        /// <summary>
        /// NAMESPACE is ordinal 2, after XML_COMPONENT_ID.
        /// </summary>
        public const int NAMESPACE_COLUMN_ID = 2;
    }
}
