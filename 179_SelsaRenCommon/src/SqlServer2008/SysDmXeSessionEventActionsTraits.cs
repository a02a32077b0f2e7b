/*
 * Describes [sys].[dm_xe_session_event_actions] as constants: its names, ID, type code "V", four
 * false flags and column ids 1 through 5.
 */
namespace SelsaRen.Common.SqlServer2008
{
  public static class SysDmXeSessionEventActionsTraits
  {
    public const string FULL_NAME = "[sys].[dm_xe_session_event_actions]";
    public const int ID = -132597256;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_xe_session_event_actions";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int EVENT_SESSION_ADDRESS_COLUMN_ID = 1;
    public const int ACTION_NAME_COLUMN_ID = 2;
    public const int ACTION_PACKAGE_GUID_COLUMN_ID = 3;
    /// <summary>
    /// EVENT_NAME and EVENT_PACKAGE_GUID are 4 and 5 here but 2 and 3 in
    /// SysDmXeSessionEventsTraits.
    /// </summary>
    public const int EVENT_NAME_COLUMN_ID = 4;
    public const int EVENT_PACKAGE_GUID_COLUMN_ID = 5;
  }
}
