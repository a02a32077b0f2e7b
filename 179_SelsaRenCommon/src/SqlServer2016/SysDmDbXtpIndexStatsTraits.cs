using System.Linq;

namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_db_xtp_index_stats traits:
  /// -FULL_NAME is '[sys].[dm_db_xtp_index_stats]'
  /// -ID is set to -908838470
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_db_xtp_index_stats'
  /// -TYPE is 'V'
  /// -OBJECT_ID_COLUMN_ID is set to 1
  /// -XTP_OBJECT_ID_COLUMN_ID is set to 2
  /// -INDEX_ID_COLUMN_ID is set to 3
  /// -SCANS_STARTED_COLUMN_ID is set to 4
  /// -SCANS_RETRIES_COLUMN_ID is set to 5
  /// -ROWS_RETURNED_COLUMN_ID is set to 6
  /// -ROWS_TOUCHED_COLUMN_ID is set to 7
  /// -ROWS_EXPIRING_COLUMN_ID is set to 8
  /// -ROWS_EXPIRED_COLUMN_ID is set to 9
  /// -ROWS_EXPIRED_REMOVED_COLUMN_ID is set to 10
  /// -PHANTOM_SCANS_STARTED_COLUMN_ID is set to 11
  /// -PHANTOM_SCANS_RETRIES_COLUMN_ID is set to 12
  /// -PHANTOM_ROWS_TOUCHED_COLUMN_ID is set to 13
  /// -PHANTOM_EXPIRING_ROWS_ENCOUNTERED_COLUMN_ID is set to 14
  /// -PHANTOM_EXPIRED_REMOVED_ROWS_ENCOUNTERED_COLUMN_ID is set to 15
  /// -PHANTOM_EXPIRED_ROWS_REMOVED_COLUMN_ID is set to 16
  /// -OBJECT_ADDRESS_COLUMN_ID is set to 17
  /// Inferred from 'sys.dm_db_xtp_index_stats' view
  /// </summary>
  public static class SysDmDbXtpIndexStatsTraits
  {
    /// <summary>
    /// The view name is repeated in FULL_NAME, SCHEMA and NAME, so an edit to one has to be applied
    /// to all three.
    /// </summary>
    public const string FULL_NAME = "[sys].[dm_db_xtp_index_stats]";
    public const int ID = -908838470;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_db_xtp_index_stats";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// object_id and xtp_object_id sit at 1 and 2 in this view, the same as in the other index
    /// views that list both.
    /// </summary>
    public const int OBJECT_ID_COLUMN_ID = 1;
    public const int XTP_OBJECT_ID_COLUMN_ID = 2;
    public const int INDEX_ID_COLUMN_ID = 3;
    public const int SCANS_STARTED_COLUMN_ID = 4;
    public const int SCANS_RETRIES_COLUMN_ID = 5;
    public const int ROWS_RETURNED_COLUMN_ID = 6;
    public const int ROWS_TOUCHED_COLUMN_ID = 7;
    public const int ROWS_EXPIRING_COLUMN_ID = 8;
    public const int ROWS_EXPIRED_COLUMN_ID = 9;
    public const int ROWS_EXPIRED_REMOVED_COLUMN_ID = 10;
    /// <summary>
    /// The phantom counters fill ordinals 11 to 16, six places after their non-phantom counterparts
    /// at 4 to 10.
    /// </summary>
    public const int PHANTOM_SCANS_STARTED_COLUMN_ID = 11;
    public const int PHANTOM_SCANS_RETRIES_COLUMN_ID = 12;
    public const int PHANTOM_ROWS_TOUCHED_COLUMN_ID = 13;
    public const int PHANTOM_EXPIRING_ROWS_ENCOUNTERED_COLUMN_ID = 14;
    public const int PHANTOM_EXPIRED_REMOVED_ROWS_ENCOUNTERED_COLUMN_ID = 15;
    public const int PHANTOM_EXPIRED_ROWS_REMOVED_COLUMN_ID = 16;
    /// <summary>
    /// Object_address is the last ordinal, 17, so a reader expecting this view has 17 columns.
    /// </summary>
    public const int OBJECT_ADDRESS_COLUMN_ID = 17;
  } // SysDmDbXtpIndexStatsTraits
}
