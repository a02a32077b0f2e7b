/*
 * Holds constants for the [sys].[xml_schema_wildcard_namespaces] view: its names, object ID, view
 * type code, flags and the ordinals of its two columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2005
{

    public static class SysXmlSchemaWildcardNamespacesTraits
    {
        public const string FULL_NAME = "[sys].[xml_schema_wildcard_namespaces]";

        public const Int32 ID = -458;

        public const string SCHEMA = "sys";

        public const string NAME = "xml_schema_wildcard_namespaces";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        public const int XML_COMPONENT_ID_COLUMN_ID = 1;

        /// <summary>
        /// The namespace is at ordinal 2, following the component ID at 1.
        /// </summary>
        public const int NAMESPACE_COLUMN_ID = 2;

    }

}
