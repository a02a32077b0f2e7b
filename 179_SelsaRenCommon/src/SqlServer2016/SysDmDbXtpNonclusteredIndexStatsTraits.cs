using System.Linq;

namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_db_xtp_nonclustered_index_stats traits:
  /// -FULL_NAME is '[sys].[dm_db_xtp_nonclustered_index_stats]'
  /// -ID is set to -1040815568
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_db_xtp_nonclustered_index_stats'
  /// -TYPE is 'V'
  /// -OBJECT_ID_COLUMN_ID is set to 1
  /// -XTP_OBJECT_ID_COLUMN_ID is set to 2
  /// -INDEX_ID_COLUMN_ID is set to 3
  /// -DELTA_PAGES_COLUMN_ID is set to 4
  /// -INTERNAL_PAGES_COLUMN_ID is set to 5
  /// -LEAF_PAGES_COLUMN_ID is set to 6
  /// -OUTSTANDING_RETIRED_NODES_COLUMN_ID is set to 7
  /// -PAGE_UPDATE_COUNT_COLUMN_ID is set to 8
  /// -PAGE_UPDATE_RETRY_COUNT_COLUMN_ID is set to 9
  /// -PAGE_CONSOLIDATION_COUNT_COLUMN_ID is set to 10
  /// -PAGE_CONSOLIDATION_RETRY_COUNT_COLUMN_ID is set to 11
  /// -PAGE_SPLIT_COUNT_COLUMN_ID is set to 12
  /// -PAGE_SPLIT_RETRY_COUNT_COLUMN_ID is set to 13
  /// -KEY_SPLIT_COUNT_COLUMN_ID is set to 14
  /// -KEY_SPLIT_RETRY_COUNT_COLUMN_ID is set to 15
  /// -PAGE_MERGE_COUNT_COLUMN_ID is set to 16
  /// -PAGE_MERGE_RETRY_COUNT_COLUMN_ID is set to 17
  /// -KEY_MERGE_COUNT_COLUMN_ID is set to 18
  /// -KEY_MERGE_RETRY_COUNT_COLUMN_ID is set to 19
  /// -USES_KEY_NORMALIZATION_COLUMN_ID is set to 20
  /// Inferred from 'sys.dm_db_xtp_nonclustered_index_stats' view
  /// </summary>
  public static class SysDmDbXtpNonclusteredIndexStatsTraits
  {
    /// <summary>
    /// Longest view name in this group, and it is bracket-quoted the same way as the others.
    /// </summary>
    public const string FULL_NAME = "[sys].[dm_db_xtp_nonclustered_index_stats]";
    public const int ID = -1040815568;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_db_xtp_nonclustered_index_stats";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// Ordinals 1 to 3 match the object, xtp object and index id layout of the hash index view.
    /// </summary>
    public const int OBJECT_ID_COLUMN_ID = 1;
    public const int XTP_OBJECT_ID_COLUMN_ID = 2;
    public const int INDEX_ID_COLUMN_ID = 3;
    public const int DELTA_PAGES_COLUMN_ID = 4;
    public const int INTERNAL_PAGES_COLUMN_ID = 5;
    public const int LEAF_PAGES_COLUMN_ID = 6;
    public const int OUTSTANDING_RETIRED_NODES_COLUMN_ID = 7;
    /// <summary>
    /// Each count from 8 to 19 is followed by its retry count at the next ordinal. For example,
    /// page split is at 12 and its retry at 13.
    /// </summary>
    public const int PAGE_UPDATE_COUNT_COLUMN_ID = 8;
    public const int PAGE_UPDATE_RETRY_COUNT_COLUMN_ID = 9;
    public const int PAGE_CONSOLIDATION_COUNT_COLUMN_ID = 10;
    public const int PAGE_CONSOLIDATION_RETRY_COUNT_COLUMN_ID = 11;
    public const int PAGE_SPLIT_COUNT_COLUMN_ID = 12;
    public const int PAGE_SPLIT_RETRY_COUNT_COLUMN_ID = 13;
    public const int KEY_SPLIT_COUNT_COLUMN_ID = 14;
    public const int KEY_SPLIT_RETRY_COUNT_COLUMN_ID = 15;
    public const int PAGE_MERGE_COUNT_COLUMN_ID = 16;
    public const int PAGE_MERGE_RETRY_COUNT_COLUMN_ID = 17;
    public const int KEY_MERGE_COUNT_COLUMN_ID = 18;
    public const int KEY_MERGE_RETRY_COUNT_COLUMN_ID = 19;
    /// <summary>
    /// The last column, 20, is the key normalization flag. Any column the server adds later would
    /// need a new ordinal after it.
    /// </summary>
    public const int USES_KEY_NORMALIZATION_COLUMN_ID = 20;
  } // SysDmDbXtpNonclusteredIndexStatsTraits
}
