/*
 * Constants for sys.sysremotelogins, a "V" object with a negative ID and every flag false, and the
 * 1-based positions of its five columns, from REMOTESERVERID at 1 to CHANGEDATE at 5.
 */
namespace SelsaRen.Common.SqlServer2012
{
   public static class SysSysremoteloginsTraits
   {
       public const string FULL_NAME = "[sys].[sysremotelogins]";
       public const int ID = -211;
       public const string SCHEMA = "sys";
       public const string NAME = "sysremotelogins";
       public const string TYPE = "V";
       public const bool IS_SYSTEM_TABLE = false;
       public const bool IS_TABLE = false;
       public const bool IS_FAKE_TABLE = false;
       public const bool IS_TABLE_FUNCTION = false;

       public const int REMOTESERVERID_COLUMN_ID = 1;

       public const int REMOTEUSERNAME_COLUMN_ID = 2;

       public const int STATUS_COLUMN_ID = 3;

       public const int SID_COLUMN_ID = 4;

       public const int CHANGEDATE_COLUMN_ID = 5;
   }
}
