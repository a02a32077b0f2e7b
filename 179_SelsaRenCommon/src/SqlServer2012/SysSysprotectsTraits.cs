/*
 * Constants for sys.sysprotects: its quoted two-part name, a negative ID with type "V" and no
 * flags set, and the 1-based positions of its six columns, from ID at 1 to GRANTOR at 6.
 */
namespace SelsaRen.Common.SqlServer2012
{
   public static class SysSysprotectsTraits
   {
       public const string FULL_NAME = "[sys].[sysprotects]";
       public const int ID = -137;
       public const string SCHEMA = "sys";
       public const string NAME = "sysprotects";
       public const string TYPE = "V";
       public const bool IS_SYSTEM_TABLE = false;
       public const bool IS_TABLE = false;
       public const bool IS_FAKE_TABLE = false;
       public const bool IS_TABLE_FUNCTION = false;

       public const int ID_COLUMN_ID = 1;

       public const int UID_COLUMN_ID = 2;

       public const int ACTION_COLUMN_ID = 3;

       public const int PROTECTTYPE_COLUMN_ID = 4;

       public const int COLUMNS_COLUMN_ID = 5;

       public const int GRANTOR_COLUMN_ID = 6;
   }
}
