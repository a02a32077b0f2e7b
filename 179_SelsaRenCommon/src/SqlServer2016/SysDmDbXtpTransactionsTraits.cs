using System.Linq;

namespace SelsaRen.Common.SqlServer2016
{
  /// <summary>
  /// Provides following information regarding sys.dm_db_xtp_transactions traits:
  /// -FULL_NAME is '[sys].[dm_db_xtp_transactions]'
  /// -ID is set to -12883407
  /// -SCHEMA is 'sys'
  /// -NAME is 'dm_db_xtp_transactions'
  /// -TYPE is 'V'
  /// -NODE_ID_COLUMN_ID is set to 1
  /// -XTP_TRANSACTION_ID_COLUMN_ID is set to 2
  /// -TRANSACTION_ID_COLUMN_ID is set to 3
  /// -SESSION_ID_COLUMN_ID is set to 4
  /// -BEGIN_TSN_COLUMN_ID is set to 5
  /// -END_TSN_COLUMN_ID is set to 6
  /// -STATE_COLUMN_ID is set to 7
  /// -STATE_DESC_COLUMN_ID is set to 8
  /// -RESULT_COLUMN_ID is set to 9
  /// -RESULT_DESC_COLUMN_ID is set to 10
  /// -XTP_PARENT_TRANSACTION_NODE_ID_COLUMN_ID is set to 11
  /// -XTP_PARENT_TRANSACTION_ID_COLUMN_ID is set to 12
  /// -LAST_ERROR_COLUMN_ID is set to 13
  /// -IS_SPECULATIVE_COLUMN_ID is set to 14
  /// -IS_PREPARED_COLUMN_ID is set to 15
  /// -IS_DELAYED_DURABILITY_COLUMN_ID is set to 16
  /// -MEMORY_ADDRESS_COLUMN_ID is set to 17
  /// -DATABASE_ADDRESS_COLUMN_ID is set to 18
  /// -THREAD_ID_COLUMN_ID is set to 19
  /// -READ_SET_ROW_COUNT_COLUMN_ID is set to 20
  /// -WRITE_SET_ROW_COUNT_COLUMN_ID is set to 21
  /// -SCAN_SET_COUNT_COLUMN_ID is set to 22
  /// -SAVEPOINT_GARBAGE_COUNT_COLUMN_ID is set to 23
  /// -LOG_BYTES_REQUIRED_COLUMN_ID is set to 24
  /// -COUNT_OF_ALLOCATIONS_COLUMN_ID is set to 25
  /// -ALLOCATED_BYTES_COLUMN_ID is set to 26
  /// -RESERVED_BYTES_COLUMN_ID is set to 27
  /// -COMMIT_DEPENDENCY_COUNT_COLUMN_ID is set to 28
  /// -COMMIT_DEPENDENCY_TOTAL_ATTEMPT_COUNT_COLUMN_ID is set to 29
  /// -SCAN_AREA_COLUMN_ID is set to 30
  /// -SCAN_AREA_DESC_COLUMN_ID is set to 31
  /// -SCAN_LOCATION_COLUMN_ID is set to 32
  /// -DEPENDENT_1_ADDRESS_COLUMN_ID is set to 33
  /// -DEPENDENT_2_ADDRESS_COLUMN_ID is set to 34
  /// -DEPENDENT_3_ADDRESS_COLUMN_ID is set to 35
  /// -DEPENDENT_4_ADDRESS_COLUMN_ID is set to 36
  /// -DEPENDENT_5_ADDRESS_COLUMN_ID is set to 37
  /// -DEPENDENT_6_ADDRESS_COLUMN_ID is set to 38
  /// -DEPENDENT_7_ADDRESS_COLUMN_ID is set to 39
  /// -DEPENDENT_8_ADDRESS_COLUMN_ID is set to 40
  /// Inferred from 'sys.dm_db_xtp_transactions' view
  /// </summary>
  public static class SysDmDbXtpTransactionsTraits
  {
    /// <summary>
    /// Bracket-quoted two-part name of the transactions view. Its ID is the smallest in magnitude
    /// in this group.
    /// </summary>
    public const string FULL_NAME = "[sys].[dm_db_xtp_transactions]";
    public const int ID = -12883407;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_db_xtp_transactions";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// node_id comes first here, unlike the other views that start with an object id.
    /// </summary>
    public const int NODE_ID_COLUMN_ID = 1;
    public const int XTP_TRANSACTION_ID_COLUMN_ID = 2;
    /// <summary>
    /// The transaction id at 3 is distinct from the xtp transaction id at 2. The two must not be
    /// swapped when mapping.
    /// </summary>
    public const int TRANSACTION_ID_COLUMN_ID = 3;
    public const int SESSION_ID_COLUMN_ID = 4;
    public const int BEGIN_TSN_COLUMN_ID = 5;
    public const int END_TSN_COLUMN_ID = 6;
    /// <summary>
    /// Each code is followed by its text form: state at 7 with state_desc at 8, and result at 9
    /// with result_desc at 10.
    /// </summary>
    public const int STATE_COLUMN_ID = 7;
    public const int STATE_DESC_COLUMN_ID = 8;
    public const int RESULT_COLUMN_ID = 9;
    public const int RESULT_DESC_COLUMN_ID = 10;
    /// <summary>
    /// The parent transaction is identified by the pair of node id (11) and transaction id (12).
    /// </summary>
    public const int XTP_PARENT_TRANSACTION_NODE_ID_COLUMN_ID = 11;
    public const int XTP_PARENT_TRANSACTION_ID_COLUMN_ID = 12;
    public const int LAST_ERROR_COLUMN_ID = 13;
    public const int IS_SPECULATIVE_COLUMN_ID = 14;
    public const int IS_PREPARED_COLUMN_ID = 15;
    public const int IS_DELAYED_DURABILITY_COLUMN_ID = 16;
    public const int MEMORY_ADDRESS_COLUMN_ID = 17;
    public const int DATABASE_ADDRESS_COLUMN_ID = 18;
    public const int THREAD_ID_COLUMN_ID = 19;
    public const int READ_SET_ROW_COUNT_COLUMN_ID = 20;
    public const int WRITE_SET_ROW_COUNT_COLUMN_ID = 21;
    public const int SCAN_SET_COUNT_COLUMN_ID = 22;
    public const int SAVEPOINT_GARBAGE_COUNT_COLUMN_ID = 23;
    public const int LOG_BYTES_REQUIRED_COLUMN_ID = 24;
    public const int COUNT_OF_ALLOCATIONS_COLUMN_ID = 25;
    /// <summary>
    /// Allocated and reserved bytes at 26 and 27 are distinct from the log bytes required at 24.
    /// </summary>
    public const int ALLOCATED_BYTES_COLUMN_ID = 26;
    public const int RESERVED_BYTES_COLUMN_ID = 27;
    public const int COMMIT_DEPENDENCY_COUNT_COLUMN_ID = 28;
    public const int COMMIT_DEPENDENCY_TOTAL_ATTEMPT_COUNT_COLUMN_ID = 29;
    /// <summary>
    /// scan_area at 30 is paired with scan_area_desc at 31.
    /// </summary>
    public const int SCAN_AREA_COLUMN_ID = 30;
    public const int SCAN_AREA_DESC_COLUMN_ID = 31;
    public const int SCAN_LOCATION_COLUMN_ID = 32;
    /// <summary>
    /// The eight dependent addresses fill ordinals 33 to 40. Dependent n is at 32 + n, so dependent
    /// 8 is at 40, the last column.
    /// </summary>
    public const int DEPENDENT_1_ADDRESS_COLUMN_ID = 33;
    public const int DEPENDENT_2_ADDRESS_COLUMN_ID = 34;
    public const int DEPENDENT_3_ADDRESS_COLUMN_ID = 35;
    public const int DEPENDENT_4_ADDRESS_COLUMN_ID = 36;
    public const int DEPENDENT_5_ADDRESS_COLUMN_ID = 37;
    public const int DEPENDENT_6_ADDRESS_COLUMN_ID = 38;
    public const int DEPENDENT_7_ADDRESS_COLUMN_ID = 39;
    public const int DEPENDENT_8_ADDRESS_COLUMN_ID = 40;
  } // SysDmDbXtpTransactionsTraits
}
