/*
 * Describes [sys].[dm_xe_session_targets] as constants: its names, ID, type code "V", four false
 * flags and column ids 1 through 6.
 */
namespace SelsaRen.Common.SqlServer2008
{
  public static class SysDmXeSessionTargetsTraits
  {
    public const string FULL_NAME = "[sys].[dm_xe_session_targets]";
    public const int ID = -689794237;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_xe_session_targets";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int EVENT_SESSION_ADDRESS_COLUMN_ID = 1;
    public const int TARGET_NAME_COLUMN_ID = 2;
    public const int TARGET_PACKAGE_GUID_COLUMN_ID = 3;
    /// <summary>
    /// EXECUTION_COUNT and EXECUTION_DURATION_MS sit at 4 and 5, between TARGET_NAME and
    /// TARGET_PACKAGE_GUID at 2 and 3 and TARGET_DATA at 6.
    /// </summary>
    public const int EXECUTION_COUNT_COLUMN_ID = 4;
    public const int EXECUTION_DURATION_MS_COLUMN_ID = 5;
    public const int TARGET_DATA_COLUMN_ID = 6;
  }
}
