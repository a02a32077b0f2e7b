using System.Linq;

namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_exec_compute_node_errors traits:
  /// -FULL_NAME is '[sys].[dm_exec_compute_node_errors]'
  /// -ID is set to -187256606
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_exec_compute_node_errors'
  /// -TYPE is 'V'
  /// -ERROR_ID_COLUMN_ID is set to 1
  /// -SOURCE_COLUMN_ID is set to 2
  /// -TYPE_COLUMN_ID is set to 3
  /// -CREATE_TIME_COLUMN_ID is set to 4
  /// -COMPUTE_NODE_ID_COLUMN_ID is set to 5
  /// -EXECUTION_ID_COLUMN_ID is set to 6
  /// -SPID_COLUMN_ID is set to 7
  /// -THREAD_ID_COLUMN_ID is set to 8
  /// -DETAILS_COLUMN_ID is set to 9
  /// Inferred from 'sys.dm_exec_compute_node_errors' view
  /// </summary>
  public static class SysDmExecComputeNodeErrorsTraits
  {
    /// <summary>
    /// Bracket-quoted two-part name of the compute node errors view.
    /// </summary>
    public const string FULL_NAME = "[sys].[dm_exec_compute_node_errors]";
    public const int ID = -187256606;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_exec_compute_node_errors";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// error_id at 1 is the column that the status view exposes at 14.
    /// </summary>
    public const int ERROR_ID_COLUMN_ID = 1;
    public const int SOURCE_COLUMN_ID = 2;
    /// <summary>
    /// The constant named TYPE_COLUMN_ID is the ordinal of the type column. It is unrelated to the
    /// TYPE object code above.
    /// </summary>
    public const int TYPE_COLUMN_ID = 3;
    public const int CREATE_TIME_COLUMN_ID = 4;
    public const int COMPUTE_NODE_ID_COLUMN_ID = 5;
    public const int EXECUTION_ID_COLUMN_ID = 6;
    public const int SPID_COLUMN_ID = 7;
    public const int THREAD_ID_COLUMN_ID = 8;
    public const int DETAILS_COLUMN_ID = 9;
  } // SysDmExecComputeNodeErrorsTraits
}
