/*
 * Describes [sys].[dm_tran_active_snapshot_database_transactions] as constants: its names, ID,
 * type code "V", four false flags and column ids 1 through 9.
 */
namespace SelsaRen.Common.SqlServer2008
{
  public static class SysDmTranActiveSnapshotDatabaseTransactionsTraits
  {
    /// <summary>
    /// Works out to "[" + SCHEMA + "].[" + NAME + "]", so the long NAME appears in both constants
    /// and a rename has to touch both.
    /// </summary>
    public const string FULL_NAME = "[sys].[dm_tran_active_snapshot_database_transactions]";
    public const int ID = -329906142;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_tran_active_snapshot_database_transactions";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// Ids rise by one, from TRANSACTION_ID at 1 to ELAPSED_TIME_SECONDS at 9.
    /// </summary>
    public const int TRANSACTION_ID_COLUMN_ID = 1;
    public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 2;
    public const int COMMIT_SEQUENCE_NUM_COLUMN_ID = 3;
    public const int SESSION_ID_COLUMN_ID = 4;
    public const int IS_SNAPSHOT_COLUMN_ID = 5;
    public const int FIRST_SNAPSHOT_SEQUENCE_NUM_COLUMN_ID = 6;
    public const int MAX_VERSION_CHAIN_TRAVERSED_COLUMN_ID = 7;
    public const int AVERAGE_VERSION_CHAIN_TRAVERSED_COLUMN_ID = 8;
    public const int ELAPSED_TIME_SECONDS_COLUMN_ID = 9;
  }
}
