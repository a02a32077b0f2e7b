namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-types-transact-sql?view=sql-server-ver16
    /// 
    /// Each row in sys.types corresponds to a data type.
    /// sys.types contains a row for each system-supplied type and for each user-defined type that is defined in a database.
    /// 
    /// </summary>
    public static class SysTypesTraits
    {
        /// <summary>
        /// Bracketed form of SCHEMA and NAME. It must stay in step with both.
        /// </summary>
        public const string FULL_NAME = "[sys].[types]";
        /// <summary>
        /// Negative view id.
        /// </summary>
        public const int ID = -423;
        public const string SCHEMA = "sys";
        public const string NAME = "types";
        public const string TYPE = "V";
        /// <summary>
        /// A view: all four flags false.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 15 are the same as in SysTableTypesTraits, so code that reads type
        /// columns can use either class for these positions. Positions 16 and 17 exist only in
        /// table_types.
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
        public const int IS_TABLE_TYPE_COLUMN_ID = 15;
    }
}
