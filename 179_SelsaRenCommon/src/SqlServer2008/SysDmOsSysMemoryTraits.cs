/*
 * Names the sys.dm_os_sys_memory view and gives the positions of its ten columns as constants, so
 * query-building or row-reading code can refer to them symbolically.
 */
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2008
{  
    public static class SysDmOsSysMemoryTraits
    {
      public const string FULL_NAME = @"[sys].[dm_os_sys_memory]";
      public const int ID = -489165464;
      public const string SCHEMA = @"sys";
      public const string NAME = @"dm_os_sys_memory";
      public const string TYPE = @"V";
      public const bool IS_SYSTEM_TABLE = false;
      public const bool IS_TABLE = false;
      public const bool IS_FAKE_TABLE = false;
      public const bool IS_TABLE_FUNCTION = false;
      
      /// <summary>
      /// These are public const fields, so their values are copied into each assembly that uses
      /// them at compile time; a renumbered column here takes effect there only after that assembly
      /// is rebuilt.
      /// </summary>
      public const int TOTAL_PHYSICAL_MEMORY_KB_COLUMN_ID = 1;
      public const int AVAILABLE_PHYSICAL_MEMORY_KB_COLUMN_ID = 2;
      public const int TOTAL_PAGE_FILE_KB_COLUMN_ID = 3;
      public const int AVAILABLE_PAGE_FILE_KB_COLUMN_ID = 4;
      public const int SYSTEM_CACHE_KB_COLUMN_ID = 5;
      public const int KERNEL_PAGED_POOL_KB_COLUMN_ID = 6;
      public const int KERNEL_NONPAGED_POOL_KB_COLUMN_ID = 7;
      public const int SYSTEM_HIGH_MEMORY_SIGNAL_STATE_COLUMN_ID = 8;
      public const int SYSTEM_LOW_MEMORY_SIGNAL_STATE_COLUMN_ID = 9;
      public const int SYSTEM_MEMORY_STATE_DESC_COLUMN_ID = 10;
    }
}
