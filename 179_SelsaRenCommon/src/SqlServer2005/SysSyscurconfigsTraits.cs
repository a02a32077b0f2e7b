/*
 * Holds compile-time constants for the sys.syscurconfigs view, giving its names, object ID and
 * kind flags, and four column positions.
 */
namespace SelsaRen.Common.SqlServer2005
{
   public static class SysSyscurconfigsTraits
   {
      public const string FULL_NAME = "[sys].[syscurconfigs]";
      public const int ID = -197;
      public const string SCHEMA = "sys";
      public const string NAME = "syscurconfigs";
      public const string TYPE = "V";
      public const bool IS_SYSTEM_TABLE = false;
      public const bool IS_TABLE = false;
      public const bool IS_FAKE_TABLE = false;
      public const bool IS_TABLE_FUNCTION = false;
      /// <summary>
      /// Positions 1 to 4 match those in SysSysconfiguresTraits column for column.
      /// </summary>
      public const int VALUE_COLUMN_ID = 1;
      public const int CONFIG_COLUMN_ID = 2;
      public const int COMMENT_COLUMN_ID = 3;
      public const int STATUS_COLUMN_ID = 4;
   }
}
