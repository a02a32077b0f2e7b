using System.Linq;

namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_db_xtp_hash_index_stats traits:
  /// -FULL_NAME is '[sys].[dm_db_xtp_hash_index_stats]'
  /// -ID is set to -363166918
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_db_xtp_hash_index_stats'
  /// -TYPE is 'V'
  /// -OBJECT_ID_COLUMN_ID is set to 1
  /// -XTP_OBJECT_ID_COLUMN_ID is set to 2
  /// -INDEX_ID_COLUMN_ID is set to 3
  /// -TOTAL_BUCKET_COUNT_COLUMN_ID is set to 4
  /// -EMPTY_BUCKET_COUNT_COLUMN_ID is set to 5
  /// -AVG_CHAIN_LENGTH_COLUMN_ID is set to 6
  /// -MAX_CHAIN_LENGTH_COLUMN_ID is set to 7
  /// Inferred from 'sys.dm_db_xtp_hash_index_stats' view
  /// </summary>
  public static class SysDmDbXtpHashIndexStatsTraits
  {
    /// <summary>
    /// Being public const, these values are copied into calling assemblies at compile time, so
    /// callers must be rebuilt after any change here.
    /// </summary>
    public const string FULL_NAME = "[sys].[dm_db_xtp_hash_index_stats]";
    public const int ID = -363166918;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_db_xtp_hash_index_stats";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// The ordinals run 1 to 7 without gaps, matching the order of the view's result columns.
    /// </summary>
    public const int OBJECT_ID_COLUMN_ID = 1;
    public const int XTP_OBJECT_ID_COLUMN_ID = 2;
    public const int INDEX_ID_COLUMN_ID = 3;
    /// <summary>
    /// The bucket counts at 4 and 5 together give the share of empty buckets, for example 1024
    /// total and 256 empty is 25 percent.
    /// </summary>
    public const int TOTAL_BUCKET_COUNT_COLUMN_ID = 4;
    public const int EMPTY_BUCKET_COUNT_COLUMN_ID = 5;
    public const int AVG_CHAIN_LENGTH_COLUMN_ID = 6;
    public const int MAX_CHAIN_LENGTH_COLUMN_ID = 7;
  } // SysDmDbXtpHashIndexStatsTraits
}
