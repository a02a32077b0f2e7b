using System.Linq;

namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_db_xtp_object_stats traits:
  /// -FULL_NAME is '[sys].[dm_db_xtp_object_stats]'
  /// -ID is set to -717553525
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_db_xtp_object_stats'
  /// -TYPE is 'V'
  /// -OBJECT_ID_COLUMN_ID is set to 1
  /// -XTP_OBJECT_ID_COLUMN_ID is set to 2
  /// -ROW_INSERT_ATTEMPTS_COLUMN_ID is set to 3
  /// -ROW_UPDATE_ATTEMPTS_COLUMN_ID is set to 4
  /// -ROW_DELETE_ATTEMPTS_COLUMN_ID is set to 5
  /// -WRITE_CONFLICTS_COLUMN_ID is set to 6
  /// -UNIQUE_CONSTRAINT_VIOLATIONS_COLUMN_ID is set to 7
  /// -OBJECT_ADDRESS_COLUMN_ID is set to 8
  /// Inferred from 'sys.dm_db_xtp_object_stats' view
  /// </summary>
  public static class SysDmDbXtpObjectStatsTraits
  {
    /// <summary>
    /// Bracket-quoted two-part name of the object stats view.
    /// </summary>
    public const string FULL_NAME = "[sys].[dm_db_xtp_object_stats]";
    public const int ID = -717553525;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_db_xtp_object_stats";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// Ordinals 1 and 2 carry the same two ids as the index views, while the row attempt counters
    /// follow at 3 to 5.
    /// </summary>
    public const int OBJECT_ID_COLUMN_ID = 1;
    public const int XTP_OBJECT_ID_COLUMN_ID = 2;
    public const int ROW_INSERT_ATTEMPTS_COLUMN_ID = 3;
    public const int ROW_UPDATE_ATTEMPTS_COLUMN_ID = 4;
    public const int ROW_DELETE_ATTEMPTS_COLUMN_ID = 5;
    public const int WRITE_CONFLICTS_COLUMN_ID = 6;
    public const int UNIQUE_CONSTRAINT_VIOLATIONS_COLUMN_ID = 7;
    /// <summary>
    /// Object_address here is ordinal 8, whereas the same-named constant in the index stats view is
    /// 17.
    /// </summary>
    public const int OBJECT_ADDRESS_COLUMN_ID = 8;
  } // SysDmDbXtpObjectStatsTraits
}
