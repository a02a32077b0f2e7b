/*
 * Holds compile-time constants for the sys.sql_modules view: its names, a negative object ID, type
 * code "V" with every kind flag false, and 1-based positions for nine columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
   public static class SysSqlModulesTraits
   {
      public const string FULL_NAME = "[sys].[sql_modules]";
      /// <summary>
      /// Negative, and distinct from the ID in every other traits class in this set.
      /// </summary>
      public const int ID = -416;
      public const string SCHEMA = "sys";
      public const string NAME = "sql_modules";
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
      public const int NULL_ON_NULL_INPUT_COLUMN_ID = 8;
      /// <summary>
      /// EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID, at 9, is the last position, so nine columns are
      /// described for this view.
      /// </summary>
      public const int EXECUTE_AS_PRINCIPAL_ID_COLUMN_ID = 9;
   }
}
