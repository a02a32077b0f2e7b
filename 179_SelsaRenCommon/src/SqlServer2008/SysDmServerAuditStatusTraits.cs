/*
 * Describes [sys].[dm_server_audit_status] as constants: its names, ID, type code "V", four false
 * flags and column ids 1 through 8.
 */
namespace SelsaRen.Common.SqlServer2008
{
  public static class SysDmServerAuditStatusTraits
  {
    public const string FULL_NAME = "[sys].[dm_server_audit_status]";
    public const int ID = -119413159;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_server_audit_status";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    /// <summary>
    /// Column ids start at 1 and rise by one per declared column with no gaps, so
    /// AUDIT_FILE_SIZE_COLUMN_ID, the last one, equals the column count of 8.
    /// </summary>
    public const int AUDIT_ID_COLUMN_ID = 1;
    public const int NAME_COLUMN_ID = 2;
    public const int STATUS_COLUMN_ID = 3;
    public const int STATUS_DESC_COLUMN_ID = 4;
    public const int STATUS_TIME_COLUMN_ID = 5;
    public const int EVENT_SESSION_ADDRESS_COLUMN_ID = 6;
    public const int AUDIT_FILE_PATH_COLUMN_ID = 7;
    public const int AUDIT_FILE_SIZE_COLUMN_ID = 8;
  }
}
