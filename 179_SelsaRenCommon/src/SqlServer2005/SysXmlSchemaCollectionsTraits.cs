/*
 * Holds constants for the [sys].[xml_schema_collections] view: its names, object ID, view type
 * code, flags and one-based ordinals for its six columns.
 */
using System;

namespace SelsaRen.Common.SqlServer2005
{

    public static class SysXmlSchemaCollectionsTraits
    {
        public const string FULL_NAME = "[sys].[xml_schema_collections]";

        public const Int32 ID = -463;

        public const string SCHEMA = "sys";

        public const string NAME = "xml_schema_collections";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        /// <summary>
        /// The collection ID is at ordinal 1 here but at 2 in the component-based XML schema traits
        /// classes.
        /// </summary>
        public const int XML_COLLECTION_ID_COLUMN_ID = 1;

        public const int SCHEMA_ID_COLUMN_ID = 2;

        public const int PRINCIPAL_ID_COLUMN_ID = 3;

        public const int NAME_COLUMN_ID = 4;

        public const int CREATE_DATE_COLUMN_ID = 5;

        public const int MODIFY_DATE_COLUMN_ID = 6;

    }

}
