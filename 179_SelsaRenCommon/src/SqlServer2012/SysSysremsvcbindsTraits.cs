/*
 * Constants for sys.sysremsvcbinds, an "S" object with positive ID 67 and all four flags true,
 * plus 1-based positions for its five columns, ID through STATUS.
 */
namespace SelsaRen.Common.SqlServer2012
{
   public static class SysSysremsvcbindsTraits
   {
       public const string FULL_NAME = "[sys].[sysremsvcbinds]";
       public const int ID = 67;
       public const string SCHEMA = "sys";
       public const string NAME = "sysremsvcbinds";
       public const string TYPE = "S";
       public const bool IS_SYSTEM_TABLE = true;
       public const bool IS_TABLE = true;
       public const bool IS_FAKE_TABLE = true;
       public const bool IS_TABLE_FUNCTION = true;

       public const int ID_COLUMN_ID = 1;

       public const int NAME_COLUMN_ID = 2;

       public const int SCID_COLUMN_ID = 3;

       public const int REMSVC_COLUMN_ID = 4;

       public const int STATUS_COLUMN_ID = 5;
   }
}
