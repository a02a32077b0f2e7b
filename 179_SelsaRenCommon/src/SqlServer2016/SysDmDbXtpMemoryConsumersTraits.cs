using System.Linq;

namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_db_xtp_memory_consumers traits:
  /// -FULL_NAME is '[sys].[dm_db_xtp_memory_consumers]'
  /// -ID is set to -624118073
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_db_xtp_memory_consumers'
  /// -TYPE is 'V'
  /// -MEMORY_CONSUMER_ID_COLUMN_ID is set to 1
  /// -MEMORY_CONSUMER_TYPE_COLUMN_ID is set to 2
  /// -MEMORY_CONSUMER_TYPE_DESC_COLUMN_ID is set to 3
  /// -MEMORY_CONSUMER_DESC_COLUMN_ID is set to 4
  /// -OBJECT_ID_COLUMN_ID is set to 5
  /// -XTP_OBJECT_ID_COLUMN_ID is set to 6
  /// -INDEX_ID_COLUMN_ID is set to 7
  /// -ALLOCATED_BYTES_COLUMN_ID is set to 8
  /// -USED_BYTES_COLUMN_ID is set to 9
  /// -ALLOCATION_COUNT_COLUMN_ID is set to 10
  /// -PARTITION_COUNT_COLUMN_ID is set to 11
  /// -SIZECLASS_COUNT_COLUMN_ID is set to 12
  /// -MIN_SIZECLASS_COLUMN_ID is set to 13
  /// -MAX_SIZECLASS_COLUMN_ID is set to 14
  /// -MEMORY_CONSUMER_ADDRESS_COLUMN_ID is set to 15
  /// Inferred from 'sys.dm_db_xtp_memory_consumers' view
  /// </summary>
  public static class SysDmDbXtpMemoryConsumersTraits
  {
    /// <summary>
    /// Two-part bracketed name of the memory consumers view.
    /// </summary>
    public const string FULL_NAME = "[sys].[dm_db_xtp_memory_consumers]";
    public const int ID = -624118073;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_db_xtp_memory_consumers";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// Here object_id is at 5, not 1, so ordinals shared by name with other views cannot be reused
    /// across classes.
    /// </summary>
    public const int MEMORY_CONSUMER_ID_COLUMN_ID = 1;
    public const int MEMORY_CONSUMER_TYPE_COLUMN_ID = 2;
    public const int MEMORY_CONSUMER_TYPE_DESC_COLUMN_ID = 3;
    public const int MEMORY_CONSUMER_DESC_COLUMN_ID = 4;
    public const int OBJECT_ID_COLUMN_ID = 5;
    public const int XTP_OBJECT_ID_COLUMN_ID = 6;
    public const int INDEX_ID_COLUMN_ID = 7;
    /// <summary>
    /// Allocated and used bytes sit next to each other at 8 and 9, so the slack is their
    /// difference, for example 4096 - 3072 = 1024 bytes.
    /// </summary>
    public const int ALLOCATED_BYTES_COLUMN_ID = 8;
    public const int USED_BYTES_COLUMN_ID = 9;
    public const int ALLOCATION_COUNT_COLUMN_ID = 10;
    public const int PARTITION_COUNT_COLUMN_ID = 11;
    public const int SIZECLASS_COUNT_COLUMN_ID = 12;
    /// <summary>
    /// The min and max size class ordinals follow the size class count at 12.
    /// </summary>
    public const int MIN_SIZECLASS_COLUMN_ID = 13;
    public const int MAX_SIZECLASS_COLUMN_ID = 14;
    public const int MEMORY_CONSUMER_ADDRESS_COLUMN_ID = 15;
  } // SysDmDbXtpMemoryConsumersTraits
}
