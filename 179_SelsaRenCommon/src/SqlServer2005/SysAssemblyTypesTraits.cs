/*
 * Holds constants for the sys.assembly_types view: bracketed full name, schema, name, negative ID,
 * view type code, four flags and the 1-based positions of its twenty columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
    public static class SysAssemblyTypesTraits
    {
        public const string FULL_NAME = "[sys].[assembly_types]";

        public const int ID = -424;

        public const string SCHEMA = "sys";

        public const string NAME = "assembly_types";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// NAME comes first here. In SysColumnsTraits and SysComputedColumnsTraits, NAME is 2 and
        /// position 1 is OBJECT_ID, so each constant matches only its own view.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;

        public const int SYSTEM_TYPE_ID_COLUMN_ID = 2;

        public const int USER_TYPE_ID_COLUMN_ID = 3;

        public const int SCHEMA_ID_COLUMN_ID = 4;

        public const int PRINCIPAL_ID_COLUMN_ID = 5;

        public const int MAX_LENGTH_COLUMN_ID = 6;

        public const int PRECISION_COLUMN_ID = 7;

        public const int SCALE_COLUMN_ID = 8;

        public const int COLLATION_NAME_COLUMN_ID = 9;

        public const int IS_NULLABLE_COLUMN_ID = 10;

        public const int IS_USER_DEFINED_COLUMN_ID = 11;

        public const int IS_ASSEMBLY_TYPE_COLUMN_ID = 12;

        public const int DEFAULT_OBJECT_ID_COLUMN_ID = 13;

        public const int RULE_OBJECT_ID_COLUMN_ID = 14;

        /// <summary>
        /// ASSEMBLY_ID is 15 here but 3 in SysAssembliesTraits and 1 in SysAssemblyFilesTraits, so
        /// the numbers never carry over between classes.
        /// </summary>
        public const int ASSEMBLY_ID_COLUMN_ID = 15;

        public const int ASSEMBLY_CLASS_COLUMN_ID = 16;

        public const int IS_BINARY_ORDERED_COLUMN_ID = 17;

        public const int IS_FIXED_LENGTH_COLUMN_ID = 18;

        public const int PROG_ID_COLUMN_ID = 19;

        public const int ASSEMBLY_QUALIFIED_NAME_COLUMN_ID = 20;
    }
}
