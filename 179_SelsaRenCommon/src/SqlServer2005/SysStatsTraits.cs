/*
 * Holds compile-time constants that name the sys.stats view and give its object ID, its type flags
 * and the positions 1 to 6 of its columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
   public static class SysStatsTraits
   {
      public const string FULL_NAME = "[sys].[stats]";
      public const int ID = -402;
      public const string SCHEMA = "sys";
      public const string NAME = "stats";
      public const string TYPE = "V";
      public const bool IS_SYSTEM_TABLE = false;
      public const bool IS_TABLE = false;
      public const bool IS_FAKE_TABLE = false;
      public const bool IS_TABLE_FUNCTION = false;
      public const int OBJECT_ID_COLUMN_ID = 1;
      public const int NAME_COLUMN_ID = 2;
      /// <summary>
      /// STATS_ID is at position 3 here but at 2 in SysStatsColumnsTraits, so positions cannot be
      /// shared between views.
      /// </summary>
      public const int STATS_ID_COLUMN_ID = 3;
      public const int AUTO_CREATED_COLUMN_ID = 4;
      public const int USER_CREATED_COLUMN_ID = 5;
      public const int NO_RECOMPUTE_COLUMN_ID = 6;
   }
}
