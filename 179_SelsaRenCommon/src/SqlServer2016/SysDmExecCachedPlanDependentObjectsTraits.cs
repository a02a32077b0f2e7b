using System.Linq;

namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_exec_cached_plan_dependent_objects traits:
  /// -FULL_NAME is '[sys].[dm_exec_cached_plan_dependent_objects]'
  /// -ID is set to -1050437832
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_exec_cached_plan_dependent_objects'
  /// -TYPE is 'IF'
  /// -USECOUNTS_COLUMN_ID is set to 1
  /// -MEMORY_OBJECT_ADDRESS_COLUMN_ID is set to 2
  /// -CACHEOBJTYPE_COLUMN_ID is set to 3
  /// Inferred from 'sys.dm_exec_cached_plan_dependent_objects' function
  /// </summary>
  public static class SysDmExecCachedPlanDependentObjectsTraits
  {
    /// <summary>
    /// Bracket-quoted two-part name of the cached plan dependent objects function.
    /// </summary>
    public const string FULL_NAME = "[sys].[dm_exec_cached_plan_dependent_objects]";
    public const int ID = -1050437832;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_exec_cached_plan_dependent_objects";
    /// <summary>
    /// 'IF' is the server's type code for an inline table-valued function, which is queried with
    /// arguments rather than as a plain view.
    /// </summary>
    public const string TYPE = "IF";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// The same column names are at 3, 5 and 6 in the cached plans view, so the ordinals must be
    /// taken from this class.
    /// </summary>
    public const int USECOUNTS_COLUMN_ID = 1;
    public const int MEMORY_OBJECT_ADDRESS_COLUMN_ID = 2;
    public const int CACHEOBJTYPE_COLUMN_ID = 3;
  } // SysDmExecCachedPlanDependentObjectsTraits
}
