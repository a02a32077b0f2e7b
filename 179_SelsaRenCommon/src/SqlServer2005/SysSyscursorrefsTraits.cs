/*
 * Holds compile-time constants for the sys.syscursorrefs view, naming it and giving positions 1 to
 * 3 of its columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
   public static class SysSyscursorrefsTraits
   {
      public const string FULL_NAME = "[sys].[syscursorrefs]";
      public const int ID = -199;
      public const string SCHEMA = "sys";
      public const string NAME = "syscursorrefs";
      public const string TYPE = "V";
      public const bool IS_SYSTEM_TABLE = false;
      public const bool IS_TABLE = false;
      public const bool IS_FAKE_TABLE = false;
      public const bool IS_TABLE_FUNCTION = false;
      public const int REFERENCE_NAME_COLUMN_ID = 1;
      public const int CURSOR_SCOPE_COLUMN_ID = 2;
      /// <summary>
      /// It is named CURSOR_HANDL_COLUMN_ID, unlike the CURSOR_HANDLE_COLUMN_ID constants of the
      /// other cursor classes, so shared code cannot assume one name.
      /// </summary>
      public const int CURSOR_HANDL_COLUMN_ID = 3;
   }
}
