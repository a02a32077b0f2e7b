namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Holds constant variables for <see cref="SysAllSqlModules" />.
    /// </summary>
    public static class SysAllSqlModulesTraits
    {
        /// <summary>
        /// Equals to "[sys].[all_sql_modules]"
        /// </summary>
        public const string FULL_NAME = "[sys].[all_sql_modules]";
        /// <summary>
        /// Equals to -107
        /// </summary>
        public const int ID = -107;
        /// <summary>
        /// Equals to "sys"
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// Equals to "all_sql_modules"
        /// </summary>
        public const string NAME = "all_sql_modules";
        /// <summary>
        /// Equals to "V"
        /// </summary>
        public const string TYPE = "V";
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// Equals to false
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Equals to 1
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;
        /// <summary>
        /// Equals to 2
        /// </summary>
        public const int DEFINITION_COLUMN_ID = 2;
        /// <summary>
        /// Equals to 3
        /// </summary>
        public const int USES_ANSI_NULLS_COLUMN_ID = 3;
        /// <summary>
        /// Equals to 4
        /// </summary>
        public const int USES_QUOTED_IDENTIFIER_COLUMN_ID = 4;
        /// <summary>
        /// Equals to 5
        /// </summary>
        public const int IS_SCHEMA_BOUND_COLUMN_ID = 5;
        /// <summary>
        /// Equals to 6
        /// </summary>
        public const int USES_DATABASE_COLLATION_COLUMN_ID = 6;
        /// <summary>
        /// Equals to 7
        /// </summary>
        public const int IS_RECOMPILED_COLUMN_ID = 7;
        /// <summary>
        /// Equals to 8
        /// </summary>
        public const int NULL_ON_NULL_INPUT_COLUMN_ID = 8;
        /// <summary>
        /// Equals to 9
        /// </summary>
        public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 9;
        /// <summary>
        /// Equals to 10
        /// </summary>
        public const int USES_NATIVE_COMPILATION_COLUMN_ID = 10;
    }
}
