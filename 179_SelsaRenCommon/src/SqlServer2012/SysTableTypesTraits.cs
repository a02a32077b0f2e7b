/*
 * Holds constants for the view sys.table_types. They give its bracketed schema-qualified name,
 * object id, type code "V" with all four IS_ flags false, and sixteen column ids from NAME at 1 to
 * TYPE_TABLE_OBJECT_ID at 16.
 */
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SqlServer2012
{
    public static class SysTableTypesTraits
    {
        public const string FULL_NAME = "[sys].[table_types]";
        public const int ID = -494;
        public const string SCHEMA = "sys";
        public const string NAME = "table_types";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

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
        /// IS_TABLE_TYPE_COLUMN_ID (15) is the id of a column in this view. It is separate from the
        /// IS_TABLE flag above, which is false for the view itself.
        /// </summary>
        public const int IS_TABLE_TYPE_COLUMN_ID = 15;
        public const int TYPE_TABLE_OBJECT_ID_COLUMN_ID = 16;
    }
}
