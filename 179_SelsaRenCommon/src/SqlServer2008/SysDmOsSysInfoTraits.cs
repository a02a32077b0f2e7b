/*
 * Describes sys.dm_os_sys_info as constants: identity fields (bracketed full name, schema, name,
 * object ID, type code and four false kind flags), then nineteen column IDs numbered 1 to 19 in
 * declaration order.
 */
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2008
{  
    public static class SysDmOsSysInfoTraits
    {
      public const string FULL_NAME = @"[sys].[dm_os_sys_info]";
      public const int ID = -215103612;
      public const string SCHEMA = @"sys";
      public const string NAME = @"dm_os_sys_info";
      /// <summary>
      /// V is the sys.objects type code for a view, which matches the four IS_* flags below all
      /// being false.
      /// </summary>
      public const string TYPE = @"V";
      public const bool IS_SYSTEM_TABLE = false;
      public const bool IS_TABLE = false;
      public const bool IS_FAKE_TABLE = false;
      public const bool IS_TABLE_FUNCTION = false;
      
      /// <summary>
      /// Column IDs are 1-based, so a zero-based reader ordinal is the ID minus one; for example,
      /// SQLSERVER_START_TIME_COLUMN_ID 19 is ordinal 18.
      /// </summary>
      public const int CPU_TICKS_COLUMN_ID = 1;
      public const int MS_TICKS_COLUMN_ID = 2;
      public const int CPU_COUNT_COLUMN_ID = 3;
      public const int HYPERTHREAD_RATIO_COLUMN_ID = 4;
      public const int PHYSICAL_MEMORY_IN_BYTES_COLUMN_ID = 5;
      public const int VIRTUAL_MEMORY_IN_BYTES_COLUMN_ID = 6;
      public const int BPOOL_COMMITTED_COLUMN_ID = 7;
      public const int BPOOL_COMMIT_TARGET_COLUMN_ID = 8;
      public const int BPOOL_VISIBLE_COLUMN_ID = 9;
      public const int STACK_SIZE_IN_BYTES_COLUMN_ID = 10;
      public const int OS_QUANTUM_COLUMN_ID = 11;
      public const int OS_ERROR_MODE_COLUMN_ID = 12;
      public const int OS_PRIORITY_CLASS_COLUMN_ID = 13;
      public const int MAX_WORKERS_COUNT_COLUMN_ID = 14;
      public const int SCHEDULER_COUNT_COLUMN_ID = 15;
      public const int SCHEDULER_TOTAL_COUNT_COLUMN_ID = 16;
      public const int DEADLOCK_MONITOR_SERIAL_NUMBER_COLUMN_ID = 17;
      public const int SQLSERVER_START_TIME_MS_TICKS_COLUMN_ID = 18;
      public const int SQLSERVER_START_TIME_COLUMN_ID = 19;
    }
}
