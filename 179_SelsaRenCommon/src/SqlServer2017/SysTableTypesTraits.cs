/*
 * Supplies constants for the SQL Server catalog view sys.table_types: its bracket-quoted full
 * name, schema and view name, identifier -494, object type code V with four flags all false, and
 * 1-based ordinals for its 17 columns in declaration order.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Each row in this view corresponds to a user-defined table type in SQL Server. User-defined table types are objects of type TT.
    /// 
    /// </summary>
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
        public const int IS_TABLE_TYPE_COLUMN_ID = 15;
        /// <summary>
        /// SysTypesTraits does not have the last two columns. Its fifteen columns match the names
        /// and ordinals 1 to 15 here exactly, so either class gives the same number for those.
        /// </summary>
        public const int TYPE_TABLE_OBJECT_ID_COLUMN_ID = 16;
        /// <summary>
        /// IS_MEMORY_OPTIMIZED is 17 here but 29 in SysTablesTraits, so take the ordinal from the
        /// class of the view actually being read.
        /// </summary>
        public const int IS_MEMORY_OPTIMIZED_COLUMN_ID = 17;
    }
}
