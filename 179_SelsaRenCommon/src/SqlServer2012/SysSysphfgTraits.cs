/*
 * Constants for sys.sysphfg, typed "S" with a positive ID and all four flags true, unlike the "V"
 * classes in this folder, whose IDs are negative and whose flags are false; its eight columns
 * follow at positions 1 through 8.
 */
namespace SelsaRen.Common.SqlServer2012
{
   public static class SysSysphfgTraits
   {
       public const string FULL_NAME = "[sys].[sysphfg]";
       public const int ID = 23;
       public const string SCHEMA = "sys";
       public const string NAME = "sysphfg";
       public const string TYPE = "S";
       public const bool IS_SYSTEM_TABLE = true;
       public const bool IS_TABLE = true;
       public const bool IS_FAKE_TABLE = true;
       public const bool IS_TABLE_FUNCTION = true;

       public const int DBFRAGID_COLUMN_ID = 1;

       public const int PHFGID_COLUMN_ID = 2;

       public const int FGID_COLUMN_ID = 3;

       public const int TYPE_COLUMN_ID = 4;

       public const int FGGUID_COLUMN_ID = 5;

       public const int LGFGID_COLUMN_ID = 6;

       public const int STATUS_COLUMN_ID = 7;

       public const int NAME_COLUMN_ID = 8;
   }
}
