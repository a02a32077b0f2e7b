/*
 * Holds constants for the [sys].[xml_schema_namespaces] view: its names, object ID, view type
 * code, flags and one-based ordinals for its three columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2005
{

    public static class SysXmlSchemaNamespacesTraits
    {
        public const string FULL_NAME = "[sys].[xml_schema_namespaces]";

        public const Int32 ID = -450;

        public const string SCHEMA = "sys";

        public const string NAME = "xml_schema_namespaces";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        public const int XML_COLLECTION_ID_COLUMN_ID = 1;

        /// <summary>
        /// The name sits between the two IDs, at 2, and the namespace ID is at 3.
        /// </summary>
        public const int NAME_COLUMN_ID = 2;

        public const int XML_NAMESPACE_ID_COLUMN_ID = 3;

    }

}
