/*
 * Collects the identity constants and thirty-seven column positions of sys.dm_os_workers. TYPE and
 * the four flags follow the same pattern as the other view traits. Column IDs run 1 to 37 with no
 * gaps, with the IS_ flag columns at 3 to 9, the count and pending IO columns at 10 to 13, the
 * MS_TICKS columns at 14 to 17 and a run of ADDRESS columns at 32 to 37.
 */
using System.Data.SqlTypes;

namespace SelsaRen.Common.SqlServer2008
{  
    public static class SysDmOsWorkersTraits
    {
      public const string FULL_NAME = @"[sys].[dm_os_workers]";
      public const int ID = -151215274;
      public const string SCHEMA = @"sys";
      public const string NAME = @"dm_os_workers";
      public const string TYPE = @"V";
      public const bool IS_SYSTEM_TABLE = false;
      public const bool IS_TABLE = false;
      public const bool IS_FAKE_TABLE = false;
      public const bool IS_TABLE_FUNCTION = false;
      
      public const int WORKER_ADDRESS_COLUMN_ID = 1;
      /// <summary>
      /// STATUS_COLUMN_ID is 2 here, while SysDmOsThreadsTraits uses 4 and
      /// SysDmQnSubscriptionsTraits uses 7 for a constant of the same name.
      /// </summary>
      public const int STATUS_COLUMN_ID = 2;
      public const int IS_PREEMPTIVE_COLUMN_ID = 3;
      public const int IS_FIBER_COLUMN_ID = 4;
      public const int IS_SICK_COLUMN_ID = 5;
      public const int IS_IN_CC_EXCEPTION_COLUMN_ID = 6;
      public const int IS_FATAL_EXCEPTION_COLUMN_ID = 7;
      public const int IS_INSIDE_CATCH_COLUMN_ID = 8;
      public const int IS_IN_POLLING_IO_COMPLETION_ROUTINE_COLUMN_ID = 9;
      /// <summary>
      /// The name is the singular CONTEXT_SWITCH_COUNT, unlike CONTEXT_SWITCHES_COUNT in
      /// SysDmOsTasksTraits, so code written against both classes cannot use one constant name for
      /// the two.
      /// </summary>
      public const int CONTEXT_SWITCH_COUNT_COLUMN_ID = 10;
      public const int PENDING_IO_COUNT_COLUMN_ID = 11;
      public const int PENDING_IO_BYTE_COUNT_COLUMN_ID = 12;
      public const int PENDING_IO_BYTE_AVERAGE_COLUMN_ID = 13;
      public const int WAIT_STARTED_MS_TICKS_COLUMN_ID = 14;
      public const int WAIT_RESUMED_MS_TICKS_COLUMN_ID = 15;
      public const int TASK_BOUND_MS_TICKS_COLUMN_ID = 16;
      public const int WORKER_CREATED_MS_TICKS_COLUMN_ID = 17;
      public const int EXCEPTION_NUM_COLUMN_ID = 18;
      public const int EXCEPTION_SEVERITY_COLUMN_ID = 19;
      public const int EXCEPTION_ADDRESS_COLUMN_ID = 20;
      /// <summary>
      /// LOCALE and AFFINITY sit at 21 and 22 here, but at 15 and 13 in SysDmOsThreadsTraits.
      /// </summary>
      public const int LOCALE_COLUMN_ID = 21;
      public const int AFFINITY_COLUMN_ID = 22;
      public const int STATE_COLUMN_ID = 23;
      public const int START_QUANTUM_COLUMN_ID = 24;
      public const int END_QUANTUM_COLUMN_ID = 25;
      public const int LAST_WAIT_TYPE_COLUMN_ID = 26;
      public const int RETURN_CODE_COLUMN_ID = 27;
      public const int QUANTUM_USED_COLUMN_ID = 28;
      public const int MAX_QUANTUM_COLUMN_ID = 29;
      public const int BOOST_COUNT_COLUMN_ID = 30;
      public const int TASKS_PROCESSED_COUNT_COLUMN_ID = 31;
      public const int FIBER_ADDRESS_COLUMN_ID = 32;
      /// <summary>
      /// TASK_ADDRESS_COLUMN_ID is 33 here and 1 in SysDmOsTasksTraits; THREAD_ADDRESS_COLUMN_ID is
      /// 35 here and 1 in SysDmOsThreadsTraits.
      /// </summary>
      public const int TASK_ADDRESS_COLUMN_ID = 33;
      public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 34;
      public const int THREAD_ADDRESS_COLUMN_ID = 35;
      public const int SIGNAL_WORKER_ADDRESS_COLUMN_ID = 36;
      public const int SCHEDULER_ADDRESS_COLUMN_ID = 37;
    }
}
