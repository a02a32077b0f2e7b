/*
 * Holds compile-time constants for the view [sys].[types]: its quoted full name, schema, name,
 * type code, object id, four kind flags, and the 1-based ordinals of its fifteen columns.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysTypesTraits
    {
        public const string FULL_NAME = "[sys].[types]";
        public const int ID = -423;
        public const string SCHEMA = "sys";
        public const string NAME = "types";
        /// <summary>
        /// TYPE is this view's own object type code; SYSTEM_TYPE_ID_COLUMN_ID and
        /// USER_TYPE_ID_COLUMN_ID below are column ordinals, not type values.
        /// </summary>
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        // Columns:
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
        /// <summary>
        /// Ordinals follow declaration order, so IS_USER_DEFINED at 11 is the eleventh column,
        /// counting from 1.
        /// </summary>
        public const int IS_USER_DEFINED_COLUMN_ID = 11;
        public const int IS_ASSEMBLY_TYPE_COLUMN_ID = 12;
        public const int DEFAULT_OBJECT_ID_COLUMN_ID = 13;
        public const int RULE_OBJECT_ID_COLUMN_ID = 14;
        public const int IS_TABLE_TYPE_COLUMN_ID = 15;
    }
}
