/*
 * This file is generated, do not manually modify.
 */
namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Compile-time description of [sys].[xml_schema_wildcard_namespaces] with two column ordinals,
    /// 1 and 2.
    /// </summary>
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
        public const int XML_COMPONENT_ID_COLUMN_ID = 1;
        /// <summary>
        /// A zero-based position is the ordinal minus one: NAMESPACE is ordinal 2, position 1.
        /// </summary>
        public const int NAMESPACE_COLUMN_ID = 2;
    }
}
