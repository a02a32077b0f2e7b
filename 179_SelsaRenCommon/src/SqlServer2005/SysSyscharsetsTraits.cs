/*
 * Holds compile-time constants for the sys.syscharsets view: its names, object ID and kind flags,
 * and the positions of eight columns.
 */
namespace SelsaRen.Common.SqlServer2005
{
   public static class SysSyscharsetsTraits
   {
      public const string FULL_NAME = "[sys].[syscharsets]";
      public const int ID = -195;
      public const string SCHEMA = "sys";
      public const string NAME = "syscharsets";
      public const string TYPE = "V";
      public const bool IS_SYSTEM_TABLE = false;
      public const bool IS_TABLE = false;
      public const bool IS_FAKE_TABLE = false;
      public const bool IS_TABLE_FUNCTION = false;
      public const int TYPE_COLUMN_ID = 1;
      /// <summary>
      /// ID_COLUMN_ID is the position (2) of the view's id column, not the view's own object ID,
      /// which is the ID constant -195.
      /// </summary>
      public const int ID_COLUMN_ID = 2;
      public const int CSID_COLUMN_ID = 3;
      public const int STATUS_COLUMN_ID = 4;
      public const int NAME_COLUMN_ID = 5;
      public const int DESCRIPTION_COLUMN_ID = 6;
      public const int BINARYDEFINITION_COLUMN_ID = 7;
      public const int DEFINITION_COLUMN_ID = 8;
   }
}
