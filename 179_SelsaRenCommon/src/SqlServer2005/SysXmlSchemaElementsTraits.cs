/*
 * Holds constants for the [sys].[xml_schema_elements] view: its bracketed full name, object ID,
 * schema, bare name, view type code, four false classification flags and one-based ordinals for
 * its 23 columns, numbered in column order.
 */
using System;

namespace SelsaRen.Common.SqlServer2005
{

    public static class SysXmlSchemaElementsTraits
    {
        public const string FULL_NAME = "[sys].[xml_schema_elements]";

        public const Int32 ID = -454;

        public const string SCHEMA = "sys";

        public const string NAME = "xml_schema_elements";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = (bool)false;

        public const bool IS_TABLE = (bool)false;

        public const bool IS_FAKE_TABLE = (bool)false;

        public const bool IS_TABLE_FUNCTION = (bool)false;


        /// <summary>
        /// Ordinals 1 to 13 copy the layout of SysXmlSchemaComponentsTraits: component ID 1,
        /// collection ID 2, name 5 and so on.
        /// </summary>
        public const int XML_COMPONENT_ID_COLUMN_ID = 1;

        public const int XML_COLLECTION_ID_COLUMN_ID = 2;

        public const int XML_NAMESPACE_ID_COLUMN_ID = 3;

        public const int IS_QUALIFIED_COLUMN_ID = 4;

        public const int NAME_COLUMN_ID = 5;

        public const int SYMBOL_SPACE_COLUMN_ID = 6;

        public const int SYMBOL_SPACE_DESC_COLUMN_ID = 7;

        public const int KIND_COLUMN_ID = 8;

        public const int KIND_DESC_COLUMN_ID = 9;

        public const int DERIVATION_COLUMN_ID = 10;

        public const int DERIVATION_DESC_COLUMN_ID = 11;

        public const int BASE_XML_COMPONENT_ID_COLUMN_ID = 12;

        public const int SCOPING_XML_COMPONENT_ID_COLUMN_ID = 13;

        /// <summary>
        /// From 14 upward the columns belong to this view only, up to 23.
        /// </summary>
        public const int IS_DEFAULT_FIXED_COLUMN_ID = 14;

        /// <summary>
        /// IS_ABSTRACT is 15 here but 14 in SysXmlSchemaTypesTraits, because this view places
        /// IS_DEFAULT_FIXED at 14.
        /// </summary>
        public const int IS_ABSTRACT_COLUMN_ID = 15;

        public const int IS_NILLABLE_COLUMN_ID = 16;

        public const int MUST_BE_QUALIFIED_COLUMN_ID = 17;

        public const int IS_EXTENSION_BLOCKED_COLUMN_ID = 18;

        public const int IS_RESTRICTION_BLOCKED_COLUMN_ID = 19;

        public const int IS_SUBSTITUTION_BLOCKED_COLUMN_ID = 20;

        public const int IS_FINAL_EXTENSION_COLUMN_ID = 21;

        public const int IS_FINAL_RESTRICTION_COLUMN_ID = 22;

        /// <summary>
        /// The default value ordinal differs across classes: 23 here, 16 in the attributes traits
        /// and 7 in the placements traits.
        /// </summary>
        public const int DEFAULT_VALUE_COLUMN_ID = 23;

    }

}
