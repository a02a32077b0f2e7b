/*
 * Names the sys.all_sql_modules view and numbers its nine columns from 1, following the same
 * constant layout as the other trait classes.
 */
namespace SelsaRen.Common.SqlServer2008
{
    // sys.system_views

    public static class SysAllSqlModulesTraits
    {
        public const string FULL_NAME = "[sys].[all_sql_modules]";
        public const int ID = -107;
        public const string SCHEMA = "sys";
        public const string NAME = "all_sql_modules";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int DEFINITION_COLUMN_ID = 2;
        public const int USES_ANSI_NULLS_COLUMN_ID = 3;
        public const int USES_QUOTED_IDENTIFIER_COLUMN_ID = 4;
        public const int IS_SCHEMA_BOUND_COLUMN_ID = 5;
        public const int USES_DATABASE_COLLATION_COLUMN_ID = 6;
        public const int IS_RECOMPILED_COLUMN_ID = 7;
        /// <summary>
        /// NULL_ON_NULL_INPUT and EXECUTE_AS_PRINCIPAL_ID are 8 and 9 here but 5 and 6 in
        /// SysAssemblyModulesTraits; OBJECT_ID at 1 is the only position the two classes share.
        /// </summary>
        public const int NULL_ON_NULL_INPUT_COLUMN_ID = 8;
        public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 9;
    }

}
