using System.Linq;

namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_exec_compute_node_status traits:
  /// -FULL_NAME is '[sys].[dm_exec_compute_node_status]'
  /// -ID is set to -733506488
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_exec_compute_node_status'
  /// -TYPE is 'V'
  /// -COMPUTE_NODE_ID_COLUMN_ID is set to 1
  /// -PROCESS_ID_COLUMN_ID is set to 2
  /// -PROCESS_NAME_COLUMN_ID is set to 3
  /// -ALLOCATED_MEMORY_COLUMN_ID is set to 4
  /// -AVAILABLE_MEMORY_COLUMN_ID is set to 5
  /// -PROCESS_CPU_USAGE_COLUMN_ID is set to 6
  /// -TOTAL_CPU_USAGE_COLUMN_ID is set to 7
  /// -THREAD_COUNT_COLUMN_ID is set to 8
  /// -HANDLE_COUNT_COLUMN_ID is set to 9
  /// -TOTAL_ELAPSED_TIME_COLUMN_ID is set to 10
  /// -IS_AVAILABLE_COLUMN_ID is set to 11
  /// -SENT_TIME_COLUMN_ID is set to 12
  /// -RECEIVED_TIME_COLUMN_ID is set to 13
  /// -ERROR_ID_COLUMN_ID is set to 14
  /// Inferred from 'sys.dm_exec_compute_node_status' view
  /// </summary>
  public static class SysDmExecComputeNodeStatusTraits
  {
    /// <summary>
    /// Bracket-quoted two-part name of the compute node status view.
    /// </summary>
    public const string FULL_NAME = "[sys].[dm_exec_compute_node_status]";
    public const int ID = -733506488;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_exec_compute_node_status";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// compute_node_id at 1 matches the same column at 1 in the compute nodes view and at 5 in the
    /// errors view.
    /// </summary>
    public const int COMPUTE_NODE_ID_COLUMN_ID = 1;
    public const int PROCESS_ID_COLUMN_ID = 2;
    public const int PROCESS_NAME_COLUMN_ID = 3;
    /// <summary>
    /// The memory columns are at 4 and 5 and the CPU usage columns at 6 and 7.
    /// </summary>
    public const int ALLOCATED_MEMORY_COLUMN_ID = 4;
    public const int AVAILABLE_MEMORY_COLUMN_ID = 5;
    public const int PROCESS_CPU_USAGE_COLUMN_ID = 6;
    public const int TOTAL_CPU_USAGE_COLUMN_ID = 7;
    public const int THREAD_COUNT_COLUMN_ID = 8;
    public const int HANDLE_COUNT_COLUMN_ID = 9;
    public const int TOTAL_ELAPSED_TIME_COLUMN_ID = 10;
    public const int IS_AVAILABLE_COLUMN_ID = 11;
    public const int SENT_TIME_COLUMN_ID = 12;
    public const int RECEIVED_TIME_COLUMN_ID = 13;
    /// <summary>
    /// error_id is last at 14 and refers to the same error id as ordinal 1 of the errors view.
    /// </summary>
    public const int ERROR_ID_COLUMN_ID = 14;
  } // SysDmExecComputeNodeStatusTraits
}
