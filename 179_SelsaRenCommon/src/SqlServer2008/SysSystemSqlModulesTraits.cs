/*
 * Provides the names, object id -489, type "V", false flags and the nine column ordinals of
 * [sys].[system_sql_modules] as constants.
 */
namespace SelsaRen.Common.SqlServer2008
{
    public static class SysSystemSqlModulesTraits
    {
        public const string FULL_NAME = "[sys].[system_sql_modules]";

        public const int ID = -489;

        public const string SCHEMA = "sys";

        public const string NAME = "system_sql_modules";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// Ordinals begin at 1 with OBJECT_ID and end at 9 with EXECUTE_AS_PRINCIPAL_ID, so the
        /// view has 9 columns at zero-based indices 0 to 8.
        /// </summary>
        public const int OBJECT_ID_COLUMN_ID = 1;

        public const int DEFINITION_COLUMN_ID = 2;

        public const int USES_ANSI_NULLS_COLUMN_ID = 3;

        public const int USES_QUOTED_IDENTIFIER_COLUMN_ID = 4;

        public const int IS_SCHEMA_BOUND_COLUMN_ID = 5;

        public const int USES_DATABASE_COLLATION_COLUMN_ID = 6;

        public const int IS_RECOMPILED_COLUMN_ID = 7;

        public const int NULL_ON_NULL_INPUT_COLUMN_ID = 8;

        public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 9;
    }
}
