/*
 * Describes [sys].[xml_schema_elements] with the same kinds of constants as the other traits
 * classes. Because each value is const, it is copied into calling code at compile time, so a
 * change here reaches other assemblies only after they are rebuilt.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysXmlSchemaElementsTraits
    {
        /// <summary>
        /// Built from SCHEMA "sys" and NAME "xml_schema_elements" as [sys].[xml_schema_elements].
        /// </summary>
        public const string FULL_NAME = "[sys].[xml_schema_elements]";
        public const int ID = -454;
        public const string SCHEMA = "sys";
        public const string NAME = "xml_schema_elements";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals 1 to 13 match SysXmlSchemaComponentsTraits, with the same names and the same
        /// values.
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
        /// Element-only columns start at 14 and run without gaps to DEFAULT_VALUE_COLUMN_ID at 23.
        /// </summary>
        public const int IS_DEFAULT_FIXED_COLUMN_ID = 14;
        public const int IS_ABSTRACT_COLUMN_ID = 15;
        public const int IS_NILLABLE_COLUMN_ID = 16;
        public const int MUST_BE_QUALIFIED_COLUMN_ID = 17;
        public const int IS_EXTENSION_BLOCKED_COLUMN_ID = 18;
        public const int IS_RESTRICTION_BLOCKED_COLUMN_ID = 19;
        public const int IS_SUBSTITUTION_BLOCKED_COLUMN_ID = 20;
        public const int IS_FINAL_EXTENSION_COLUMN_ID = 21;
        public const int IS_FINAL_RESTRICTION_COLUMN_ID = 22;
        public const int DEFAULT_VALUE_COLUMN_ID = 23;
    } //class
} //namespace
