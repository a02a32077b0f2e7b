/*
 * Identifies sys.dm_resource_governor_resource_pools and numbers its twenty columns 1 to 20 as
 * compile-time constants, which stand in for literal names and positions.
 */
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2008
{  
    public static class SysDmResourceGovernorResourcePoolsTraits
    {
      public const string FULL_NAME = @"[sys].[dm_resource_governor_resource_pools]";
      public const int ID = -641734695;
      public const string SCHEMA = @"sys";
      public const string NAME = @"dm_resource_governor_resource_pools";
      public const string TYPE = @"V";
      public const bool IS_SYSTEM_TABLE = false;
      public const bool IS_TABLE = false;
      public const bool IS_FAKE_TABLE = false;
      public const bool IS_TABLE_FUNCTION = false;
      
      public const int POOL_ID_COLUMN_ID = 1;
      /// <summary>
      /// NAME_COLUMN_ID is the position of the pool name column, 2, and is unrelated to the NAME
      /// constant above, which holds the view's own name.
      /// </summary>
      public const int NAME_COLUMN_ID = 2;
      public const int STATISTICS_START_TIME_COLUMN_ID = 3;
      public const int TOTAL_CPU_USAGE_MS_COLUMN_ID = 4;
      public const int CACHE_MEMORY_KB_COLUMN_ID = 5;
      public const int COMPILE_MEMORY_KB_COLUMN_ID = 6;
      public const int USED_MEMGRANT_KB_COLUMN_ID = 7;
      public const int TOTAL_MEMGRANT_COUNT_COLUMN_ID = 8;
      public const int TOTAL_MEMGRANT_TIMEOUT_COUNT_COLUMN_ID = 9;
      public const int ACTIVE_MEMGRANT_COUNT_COLUMN_ID = 10;
      public const int ACTIVE_MEMGRANT_KB_COLUMN_ID = 11;
      public const int MEMGRANT_WAITER_COUNT_COLUMN_ID = 12;
      public const int MAX_MEMORY_KB_COLUMN_ID = 13;
      public const int USED_MEMORY_KB_COLUMN_ID = 14;
      public const int TARGET_MEMORY_KB_COLUMN_ID = 15;
      public const int OUT_OF_MEMORY_COUNT_COLUMN_ID = 16;
      /// <summary>
      /// The four percent columns close the list at 17 to 20, in the order min CPU, max CPU, min
      /// memory, max memory; the KB and count columns before them take 4 to 16.
      /// </summary>
      public const int MIN_CPU_PERCENT_COLUMN_ID = 17;
      public const int MAX_CPU_PERCENT_COLUMN_ID = 18;
      public const int MIN_MEMORY_PERCENT_COLUMN_ID = 19;
      public const int MAX_MEMORY_PERCENT_COLUMN_ID = 20;
    }
}
