/*
 * This file is generated, do not manually modify.
 */
namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Compile-time description of [sys].[xml_schema_namespaces] with three column ordinals,
    /// numbered 1 to 3.
    /// </summary>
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
        public const int XML_COLLECTION_ID_COLUMN_ID = 1;
        /// <summary>
        /// NAME is 2 here but 5 in the component views, while XML_NAMESPACE_ID is 3 in both.
        /// </summary>
        public const int NAME_COLUMN_ID = 2;
        public const int XML_NAMESPACE_ID_COLUMN_ID = 3;
    }
}
