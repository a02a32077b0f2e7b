namespace SelsaRen.Common.SqlServer2005
{
    /// <summary>
    /// [sys].[system_sql_modules]
    /// </summary>
	
    public static class SysSystemSqlModulesTraits
    {
        #region Declarations

        /// <summary>
        /// [sys].[system_sql_modules]
        /// </summary>
        public const string FULL_NAME = "[sys].[system_sql_modules]";

        /// <summary>
        /// -489
        /// </summary>
        public const int ID = -489;

        /// <summary>
        /// sys
        /// </summary>
        public const string SCHEMA = "sys";

        /// <summary>
        /// system_sql_modules
        /// </summary>
        public const string NAME = "system_sql_modules";

        /// <summary>
        /// V
        /// </summary>
        public const string TYPE = "V";

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_FAKE_TABLE = false;

        /// <summary>
        /// false
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// 1
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;

        /// <summary>
        /// 2
        /// </summary>
        public const int DEFINITION_COLUMN_ID = 2;

        /// <summary>
        /// 3
        /// </summary>
        public const int USES_ANSI_NULLS_COLUMN_ID = 3;

        /// <summary>
        /// 4
        /// </summary>
        public const int USES_QUOTED_IDENTIFIER_COLUMN_ID = 4;

        /// <summary>
        /// 5
        /// </summary>
        public const int IS_SCHEMA_BOUND_COLUMN_ID = 5;

        /// <summary>
        /// 6
        /// </summary>
        public const int USES_DATABASE_COLLATION_COLUMN_ID = 6;

        /// <summary>
        /// 7
        /// </summary>
        public const int IS_RECOMPILED_COLUMN_ID = 7;

        /// <summary>
        /// 8
        /// </summary>
        public const int NULL_ON_NULL_INPUT_COLUMN_ID = 8;

        /// <summary>
        /// 9
        /// </summary>
        public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 9;

        #endregion
    }
}
