using System.Linq;

namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_db_xtp_gc_cycle_stats traits:
  /// -FULL_NAME is '[sys].[dm_db_xtp_gc_cycle_stats]'
  /// -ID is set to -253460977
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_db_xtp_gc_cycle_stats'
  /// -TYPE is 'V'
  /// -CYCLE_ID_COLUMN_ID is set to 1
  /// -TICKS_AT_CYCLE_START_COLUMN_ID is set to 2
  /// -TICKS_AT_CYCLE_END_COLUMN_ID is set to 3
  /// -NODE_ID_COLUMN_ID is set to 4
  /// -BASE_GENERATION_COLUMN_ID is set to 5
  /// -XACTS_COPIED_TO_LOCAL_COLUMN_ID is set to 6
  /// -XACTS_IN_GEN_0_COLUMN_ID is set to 7
  /// -XACTS_IN_GEN_1_COLUMN_ID is set to 8
  /// -XACTS_IN_GEN_2_COLUMN_ID is set to 9
  /// -XACTS_IN_GEN_3_COLUMN_ID is set to 10
  /// -XACTS_IN_GEN_4_COLUMN_ID is set to 11
  /// -XACTS_IN_GEN_5_COLUMN_ID is set to 12
  /// -XACTS_IN_GEN_6_COLUMN_ID is set to 13
  /// -XACTS_IN_GEN_7_COLUMN_ID is set to 14
  /// -XACTS_IN_GEN_8_COLUMN_ID is set to 15
  /// -XACTS_IN_GEN_9_COLUMN_ID is set to 16
  /// -XACTS_IN_GEN_10_COLUMN_ID is set to 17
  /// -XACTS_IN_GEN_11_COLUMN_ID is set to 18
  /// -XACTS_IN_GEN_12_COLUMN_ID is set to 19
  /// -XACTS_IN_GEN_13_COLUMN_ID is set to 20
  /// -XACTS_IN_GEN_14_COLUMN_ID is set to 21
  /// -XACTS_IN_GEN_15_COLUMN_ID is set to 22
  /// Inferred from 'sys.dm_db_xtp_gc_cycle_stats' view
  /// </summary>
  public static class SysDmDbXtpGcCycleStatsTraits
  {
    /// <summary>
    /// Bracket-quoted two-part name, ready to drop into query text without further escaping.
    /// </summary>
    public const string FULL_NAME = "[sys].[dm_db_xtp_gc_cycle_stats]";
    /// <summary>
    /// System objects carry negative object ids, so this never collides with a user object id in
    /// the same database.
    /// </summary>
    public const int ID = -253460977;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_db_xtp_gc_cycle_stats";
    /// <summary>
    /// 'V' is the server's type code for a view.
    /// </summary>
    public const string TYPE = "V";
    /// <summary>
    /// These four flags are all false, so a mapper has to treat this object as neither a table nor
    /// a table function.
    /// </summary>
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// Column ids are 1-based ordinals, so a zero-based reader index is this value minus one. For
    /// example, cycle_id is reader index 0.
    /// </summary>
    public const int CYCLE_ID_COLUMN_ID = 1;
    public const int TICKS_AT_CYCLE_START_COLUMN_ID = 2;
    public const int TICKS_AT_CYCLE_END_COLUMN_ID = 3;
    public const int NODE_ID_COLUMN_ID = 4;
    public const int BASE_GENERATION_COLUMN_ID = 5;
    public const int XACTS_COPIED_TO_LOCAL_COLUMN_ID = 6;
    /// <summary>
    /// The sixteen generation counters occupy ordinals 7 through 22. Generation n sits at ordinal 7
    /// + n, so generation 15 is at 22.
    /// </summary>
    public const int XACTS_IN_GEN_0_COLUMN_ID = 7;
    public const int XACTS_IN_GEN_1_COLUMN_ID = 8;
    public const int XACTS_IN_GEN_2_COLUMN_ID = 9;
    public const int XACTS_IN_GEN_3_COLUMN_ID = 10;
    public const int XACTS_IN_GEN_4_COLUMN_ID = 11;
    public const int XACTS_IN_GEN_5_COLUMN_ID = 12;
    public const int XACTS_IN_GEN_6_COLUMN_ID = 13;
    public const int XACTS_IN_GEN_7_COLUMN_ID = 14;
    public const int XACTS_IN_GEN_8_COLUMN_ID = 15;
    public const int XACTS_IN_GEN_9_COLUMN_ID = 16;
    public const int XACTS_IN_GEN_10_COLUMN_ID = 17;
    public const int XACTS_IN_GEN_11_COLUMN_ID = 18;
    public const int XACTS_IN_GEN_12_COLUMN_ID = 19;
    public const int XACTS_IN_GEN_13_COLUMN_ID = 20;
    public const int XACTS_IN_GEN_14_COLUMN_ID = 21;
    public const int XACTS_IN_GEN_15_COLUMN_ID = 22;
  } // SysDmDbXtpGcCycleStatsTraits
}
