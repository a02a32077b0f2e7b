/*
 * Describes [sys].[dm_tran_current_snapshot] as constants: its names, ID, type code "V", four
 * false flags and a single column id.
 */
namespace SelsaRen.Common.SqlServer2008
{
  public static class SysDmTranCurrentSnapshotTraits
  {
    public const string FULL_NAME = "[sys].[dm_tran_current_snapshot]";
    public const int ID = -808834573;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_tran_current_snapshot";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// This is the only column declared, so its id is 1 and the column count is one.
    /// </summary>
    public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 1;
  }
}
