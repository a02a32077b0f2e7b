using System.Linq;

namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_exec_cached_plans traits:
  /// -FULL_NAME is '[sys].[dm_exec_cached_plans]'
  /// -ID is set to -655991572
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_exec_cached_plans'
  /// -TYPE is 'V'
  /// -BUCKETID_COLUMN_ID is set to 1
  /// -REFCOUNTS_COLUMN_ID is set to 2
  /// -USECOUNTS_COLUMN_ID is set to 3
  /// -SIZE_IN_BYTES_COLUMN_ID is set to 4
  /// -MEMORY_OBJECT_ADDRESS_COLUMN_ID is set to 5
  /// -CACHEOBJTYPE_COLUMN_ID is set to 6
  /// -OBJTYPE_COLUMN_ID is set to 7
  /// -PLAN_HANDLE_COLUMN_ID is set to 8
  /// -POOL_ID_COLUMN_ID is set to 9
  /// -PARENT_PLAN_HANDLE_COLUMN_ID is set to 10
  /// Inferred from 'sys.dm_exec_cached_plans' view
  /// </summary>
  public static class SysDmExecCachedPlansTraits
  {
    /// <summary>
    /// Bracket-quoted two-part name of the cached plans view.
    /// </summary>
    public const string FULL_NAME = "[sys].[dm_exec_cached_plans]";
    public const int ID = -655991572;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_exec_cached_plans";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// usecounts is at 3 here but at 1 in the dependent objects function.
    /// </summary>
    public const int BUCKETID_COLUMN_ID = 1;
    public const int REFCOUNTS_COLUMN_ID = 2;
    public const int USECOUNTS_COLUMN_ID = 3;
    public const int SIZE_IN_BYTES_COLUMN_ID = 4;
    public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 5;
    public const int CACHEOBJTYPE_COLUMN_ID = 6;
    public const int OBJTYPE_COLUMN_ID = 7;
    /// <summary>
    /// plan_handle at 8 and parent_plan_handle at 10 are separated by pool_id at 9.
    /// </summary>
    public const int PLAN_HANDLE_COLUMN_ID = 8;
    public const int POOL_ID_COLUMN_ID = 9;
    public const int PARENT_PLAN_HANDLE_COLUMN_ID = 10;
  } // SysDmExecCachedPlansTraits
}
