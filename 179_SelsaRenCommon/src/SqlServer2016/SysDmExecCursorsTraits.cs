using System.Linq;

namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_exec_cursors traits:
  /// -FULL_NAME is '[sys].[dm_exec_cursors]'
  /// -ID is set to -838405656
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_exec_cursors'
  /// -TYPE is 'IF'
  /// -SESSION_ID_COLUMN_ID is set to 1
  /// -CURSOR_ID_COLUMN_ID is set to 2
  /// -NAME_COLUMN_ID is set to 3
  /// -PROPERTIES_COLUMN_ID is set to 4
  /// -SQL_HANDLE_COLUMN_ID is set to 5
  /// -STATEMENT_START_OFFSET_COLUMN_ID is set to 6
  /// -STATEMENT_END_OFFSET_COLUMN_ID is set to 7
  /// -PLAN_GENERATION_NUM_COLUMN_ID is set to 8
  /// -CREATION_TIME_COLUMN_ID is set to 9
  /// -IS_OPEN_COLUMN_ID is set to 10
  /// -IS_ASYNC_POPULATION_COLUMN_ID is set to 11
  /// -IS_CLOSE_ON_COMMIT_COLUMN_ID is set to 12
  /// -FETCH_STATUS_COLUMN_ID is set to 13
  /// -FETCH_BUFFER_SIZE_COLUMN_ID is set to 14
  /// -FETCH_BUFFER_START_COLUMN_ID is set to 15
  /// -ANSI_POSITION_COLUMN_ID is set to 16
  /// -WORKER_TIME_COLUMN_ID is set to 17
  /// -READS_COLUMN_ID is set to 18
  /// -WRITES_COLUMN_ID is set to 19
  /// -DORMANT_DURATION_COLUMN_ID is set to 20
  /// -STATEMENT_SQL_HANDLE_COLUMN_ID is set to 21
  /// -STATEMENT_CONTEXT_ID_COLUMN_ID is set to 22
  /// Inferred from 'sys.dm_exec_cursors' function
  /// </summary>
  public static class SysDmExecCursorsTraits
  {
    /// <summary>
    /// Bracket-quoted two-part name of the cursors function.
    /// </summary>
    public const string FULL_NAME = "[sys].[dm_exec_cursors]";
    public const int ID = -838405656;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_exec_cursors";
    /// <summary>
    /// 'IF' marks an inline table-valued function, even though IS_TABLE_FUNCTION below is false.
    /// </summary>
    public const string TYPE = "IF";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int SESSION_ID_COLUMN_ID = 1;
    public const int CURSOR_ID_COLUMN_ID = 2;
    /// <summary>
    /// NAME_COLUMN_ID is the ordinal of the cursor name column, not the object NAME.
    /// </summary>
    public const int NAME_COLUMN_ID = 3;
    public const int PROPERTIES_COLUMN_ID = 4;
    public const int SQL_HANDLE_COLUMN_ID = 5;
    /// <summary>
    /// The start and end offsets at 6 and 7 locate a statement inside the batch referenced by
    /// sql_handle at 5.
    /// </summary>
    public const int STATEMENT_START_OFFSET_COLUMN_ID = 6;
    public const int STATEMENT_END_OFFSET_COLUMN_ID = 7;
    public const int PLAN_GENERATION_NUM_COLUMN_ID = 8;
    public const int CREATION_TIME_COLUMN_ID = 9;
    /// <summary>
    /// The three cursor flags take ordinals 10 to 12.
    /// </summary>
    public const int IS_OPEN_COLUMN_ID = 10;
    public const int IS_ASYNC_POPULATION_COLUMN_ID = 11;
    public const int IS_CLOSE_ON_COMMIT_COLUMN_ID = 12;
    public const int FETCH_STATUS_COLUMN_ID = 13;
    public const int FETCH_BUFFER_SIZE_COLUMN_ID = 14;
    public const int FETCH_BUFFER_START_COLUMN_ID = 15;
    public const int ANSI_POSITION_COLUMN_ID = 16;
    public const int WORKER_TIME_COLUMN_ID = 17;
    public const int READS_COLUMN_ID = 18;
    public const int WRITES_COLUMN_ID = 19;
    public const int DORMANT_DURATION_COLUMN_ID = 20;
    /// <summary>
    /// statement_sql_handle at 21 is separate from sql_handle at 5.
    /// </summary>
    public const int STATEMENT_SQL_HANDLE_COLUMN_ID = 21;
    public const int STATEMENT_CONTEXT_ID_COLUMN_ID = 22;
  } // SysDmExecCursorsTraits
}
