/*
 * Describes [sys].[dm_tran_current_transaction] as constants: its names, ID, type code "V", four
 * false flags and column ids 1 through 6.
 */
namespace SelsaRen.Common.SqlServer2008
{
  public static class SysDmTranCurrentTransactionTraits
  {
    public const string FULL_NAME = "[sys].[dm_tran_current_transaction]";
    public const int ID = -594107644;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_tran_current_transaction";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int TRANSACTION_ID_COLUMN_ID = 1;
    /// <summary>
    /// TRANSACTION_SEQUENCE_NUM is column 2 here but column 1 in SysDmTranCurrentSnapshotTraits,
    /// SysDmTranTransactionsSnapshotTraits and SysDmTranVersionStoreTraits, so take the id from the
    /// class that matches the object queried.
    /// </summary>
    public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 2;
    public const int TRANSACTION_IS_SNAPSHOT_COLUMN_ID = 3;
    public const int FIRST_SNAPSHOT_SEQUENCE_NUM_COLUMN_ID = 4;
    public const int LAST_TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 5;
    public const int FIRST_USEFUL_SEQUENCE_NUM_COLUMN_ID = 6;
  }
}
