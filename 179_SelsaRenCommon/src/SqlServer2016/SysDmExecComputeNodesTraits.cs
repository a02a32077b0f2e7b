using System.Linq;

namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_exec_compute_nodes traits:
  /// -FULL_NAME is '[sys].[dm_exec_compute_nodes]'
  /// -ID is set to -407809822
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_exec_compute_nodes'
  /// -TYPE is 'V'
  /// -COMPUTE_NODE_ID_COLUMN_ID is set to 1
  /// -TYPE_COLUMN_ID is set to 2
  /// -NAME_COLUMN_ID is set to 3
  /// -ADDRESS_COLUMN_ID is set to 4
  /// Inferred from 'sys.dm_exec_compute_nodes' view
  /// </summary>
  public static class SysDmExecComputeNodesTraits
  {
    /// <summary>
    /// Bracket-quoted two-part name of the compute nodes view, which has only four columns.
    /// </summary>
    public const string FULL_NAME = "[sys].[dm_exec_compute_nodes]";
    public const int ID = -407809822;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_exec_compute_nodes";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int COMPUTE_NODE_ID_COLUMN_ID = 1;
    /// <summary>
    /// TYPE_COLUMN_ID and NAME_COLUMN_ID are column ordinals. They are not the TYPE and NAME
    /// constants of this object.
    /// </summary>
    public const int TYPE_COLUMN_ID = 2;
    public const int NAME_COLUMN_ID = 3;
    public const int ADDRESS_COLUMN_ID = 4;
  } // SysDmExecComputeNodesTraits
}
