using System.Linq;

namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_db_xtp_table_memory_stats traits:
  /// -FULL_NAME is '[sys].[dm_db_xtp_table_memory_stats]'
  /// -ID is set to -667123516
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_db_xtp_table_memory_stats'
  /// -TYPE is 'V'
  /// -OBJECT_ID_COLUMN_ID is set to 1
  /// -MEMORY_ALLOCATED_FOR_TABLE_KB_COLUMN_ID is set to 2
  /// -MEMORY_USED_BY_TABLE_KB_COLUMN_ID is set to 3
  /// -MEMORY_ALLOCATED_FOR_INDEXES_KB_COLUMN_ID is set to 4
  /// -MEMORY_USED_BY_INDEXES_KB_COLUMN_ID is set to 5
  /// Inferred from 'sys.dm_db_xtp_table_memory_stats' view
  /// </summary>
  public static class SysDmDbXtpTableMemoryStatsTraits
  {
    /// <summary>
    /// Bracket-quoted two-part name of the table memory stats view.
    /// </summary>
    public const string FULL_NAME = "[sys].[dm_db_xtp_table_memory_stats]";
    public const int ID = -667123516;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_db_xtp_table_memory_stats";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// Only object_id identifies a row here, because the view has no xtp object id column.
    /// </summary>
    public const int OBJECT_ID_COLUMN_ID = 1;
    /// <summary>
    /// The memory columns are in kilobytes by name. Table allocation and use are at 2 and 3, and
    /// index allocation and use are at 4 and 5.
    /// </summary>
    public const int MEMORY_ALLOCATED_FOR_TABLE_KB_COLUMN_ID = 2;
    public const int MEMORY_USED_BY_TABLE_KB_COLUMN_ID = 3;
    public const int MEMORY_ALLOCATED_FOR_INDEXES_KB_COLUMN_ID = 4;
    public const int MEMORY_USED_BY_INDEXES_KB_COLUMN_ID = 5;
  } // SysDmDbXtpTableMemoryStatsTraits
}
