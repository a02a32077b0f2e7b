/*
 * Constants for the sys.sysprocesses view: identity fields (quoted name, negative ID, schema, name
 * and type "V"), four classification flags that are all false, then thirty-two column positions
 * numbered from 1 in declaration order.
 */
namespace SelsaRen.Common.SqlServer2012
{
   public static class SysSysprocessesTraits
   {
       /// <summary>
       /// FULL_NAME is the T-SQL bracket-quoted form of SCHEMA and NAME joined by a dot, so the
       /// three values must change together.
       /// </summary>
       public const string FULL_NAME = "[sys].[sysprocesses]";
       public const int ID = -210;
       public const string SCHEMA = "sys";
       public const string NAME = "sysprocesses";
       public const string TYPE = "V";
       public const bool IS_SYSTEM_TABLE = false;
       public const bool IS_TABLE = false;
       public const bool IS_FAKE_TABLE = false;
       public const bool IS_TABLE_FUNCTION = false;

       /// <summary>
       /// Positions are 1-based: with a 0-based reader, SPID_COLUMN_ID 1 corresponds to index 0 and
       /// REQUEST_ID_COLUMN_ID 32 to index 31.
       /// </summary>
       public const int SPID_COLUMN_ID = 1;

       public const int KPID_COLUMN_ID = 2;

       public const int BLOCKED_COLUMN_ID = 3;

       public const int WAITTYPE_COLUMN_ID = 4;

       public const int WAITTIME_COLUMN_ID = 5;

       public const int LASTWAITTYPE_COLUMN_ID = 6;

       public const int WAITRESOURCE_COLUMN_ID = 7;

       public const int DBID_COLUMN_ID = 8;

       public const int UID_COLUMN_ID = 9;

       public const int CPU_COLUMN_ID = 10;

       public const int PHYSICAL_IO_COLUMN_ID = 11;

       public const int MEMUSAGE_COLUMN_ID = 12;

       public const int LOGIN_TIME_COLUMN_ID = 13;

       public const int LAST_BATCH_COLUMN_ID = 14;

       public const int ECID_COLUMN_ID = 15;

       public const int OPEN_TRAN_COLUMN_ID = 16;

       public const int STATUS_COLUMN_ID = 17;

       public const int SID_COLUMN_ID = 18;

       public const int HOSTNAME_COLUMN_ID = 19;

       public const int PROGRAM_NAME_COLUMN_ID = 20;

       public const int HOSTPROCESS_COLUMN_ID = 21;

       public const int CMD_COLUMN_ID = 22;

       public const int NT_DOMAIN_COLUMN_ID = 23;

       public const int NT_USERNAME_COLUMN_ID = 24;

       public const int NET_ADDRESS_COLUMN_ID = 25;

       public const int NET_LIBRARY_COLUMN_ID = 26;

       public const int LOGINAME_COLUMN_ID = 27;

       public const int CONTEXT_INFO_COLUMN_ID = 28;

       public const int SQL_HANDLE_COLUMN_ID = 29;

       public const int STMT_START_COLUMN_ID = 30;

       public const int STMT_END_COLUMN_ID = 31;

       /// <summary>
       /// 32 is the highest position and, since the numbering has no gaps, also the number of
       /// columns described here.
       /// </summary>
       public const int REQUEST_ID_COLUMN_ID = 32;
   }
}
