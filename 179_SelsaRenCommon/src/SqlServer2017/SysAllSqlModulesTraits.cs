/*
 * Constants for sys.all_sql_modules: the bracketed full name, schema and name, the view type code,
 * four false flags and 1-based ids for ten columns, all inlined into callers at compile time.
 */
namespace SelsaRen.Common.SqlServer2017
{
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

       /// <summary>
       /// OBJECT_ID comes first at 1 and DEFINITION second at 2; the remaining ids continue from 3
       /// to 10 without gaps.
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
       public const int USES_NATIVE_COMPILATION_COLUMN_ID = 10;
    }
}
