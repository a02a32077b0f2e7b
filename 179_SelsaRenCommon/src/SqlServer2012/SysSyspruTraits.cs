/*
 * Constants for sys.syspru, an "S" object with positive ID 21 and every flag true, plus the
 * 1-based positions of its five columns, BRICKID through STATUS.
 */
namespace SelsaRen.Common.SqlServer2012
{
   public static class SysSyspruTraits
   {
       public const string FULL_NAME = "[sys].[syspru]";
       public const int ID = 21;
       public const string SCHEMA = "sys";
       public const string NAME = "syspru";
       public const string TYPE = "S";
       public const bool IS_SYSTEM_TABLE = true;
       public const bool IS_TABLE = true;
       public const bool IS_FAKE_TABLE = true;
       public const bool IS_TABLE_FUNCTION = true;

       public const int BRICKID_COLUMN_ID = 1;

       public const int DBID_COLUMN_ID = 2;

       public const int PRUID_COLUMN_ID = 3;

       public const int FRAGID_COLUMN_ID = 4;

       public const int STATUS_COLUMN_ID = 5;
   }
}
