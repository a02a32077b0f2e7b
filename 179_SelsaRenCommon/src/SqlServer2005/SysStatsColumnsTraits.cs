/*
 * Holds compile-time constants that name the sys.stats_columns view and give the 1-based positions
 * of its four columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
   public static class SysStatsColumnsTraits
   {
      public const string FULL_NAME = "[sys].[stats_columns]";
      public const int ID = -403;
      public const string SCHEMA = "sys";
      public const string NAME = "stats_columns";
      public const string TYPE = "V";
      public const bool IS_SYSTEM_TABLE = false;
      public const bool IS_TABLE = false;
      public const bool IS_FAKE_TABLE = false;
      public const bool IS_TABLE_FUNCTION = false;
      public const int OBJECT_ID_COLUMN_ID = 1;
      public const int STATS_ID_COLUMN_ID = 2;
      /// <summary>
      /// Each constant is the column name in capitals plus _COLUMN_ID, so the column
      /// stats_column_id yields this doubled-looking name.
      /// </summary>
      public const int STATS_COLUMN_ID_COLUMN_ID = 3;
      public const int COLUMN_ID_COLUMN_ID = 4;
   }
}
