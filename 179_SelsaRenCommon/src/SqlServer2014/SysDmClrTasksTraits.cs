/*
 * Holds constants for [sys].[dm_clr_tasks]: its quoted name parts, a fixed ID, a type code and
 * flags, and 1-based ids for its eight columns.
 */
namespace SelsaRen.Common.SqlServer2014;

public static class SysDmClrTasksTraits
{
    public const string FULL_NAME = "[sys].[dm_clr_tasks]";         public const int ID = -367613366;
    public const string SCHEMA = "sys";                             public const string NAME = "dm_clr_tasks";
    public const string TYPE = "V";                                 public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;                             public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;                    public const int TASK_ADDRESS_COLUMN_ID = 1;
    public const int SOS_TASK_ADDRESS_COLUMN_ID = 2;                public const int APPDOMAIN_ADDRESS_COLUMN_ID = 3;
    public const int STATE_COLUMN_ID = 4;                           public const int ABORT_STATE_COLUMN_ID = 5;
    /// <summary>
    /// TYPE_COLUMN_ID is a column position, 6, and is separate from the class's TYPE constant,
    /// which is the object's type code string.
    /// </summary>
    public const int TYPE_COLUMN_ID = 6;                            public const int AFFINITY_COUNT_COLUMN_ID = 7;
    /// <summary>
    /// FORCED_YIELD_COUNT takes the last id, 8.
    /// </summary>
    public const int FORCED_YIELD_COUNT_COLUMN_ID = 8;
}
