/*
 * Holds constants for [sys].[dm_audit_actions]: its quoted full name and parts, a fixed ID, a type
 * code and flags, and 1-based ids for its nine columns. The members are const only.
 */
namespace SelsaRen.Common.SqlServer2014;

public static class SysDmAuditActionsTraits
{
    public const string FULL_NAME = "[sys].[dm_audit_actions]";     public const int ID = -686562332;
    public const string SCHEMA = "sys";                             public const string NAME = "dm_audit_actions";
    public const string TYPE = "V";                                 public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;                             public const bool IS_FAKE_TABLE = false;
    /// <summary>
    /// In this object ACTION_ID comes first and NAME is second. Ids are local to each class, so
    /// NAME_COLUMN_ID is 2 here but 1 in SysDatabasesTraits.
    /// </summary>
    public const bool IS_TABLE_FUNCTION = false;                    public const int ACTION_ID_COLUMN_ID = 1;
    public const int NAME_COLUMN_ID = 2;                            public const int CLASS_DESC_COLUMN_ID = 3;
    public const int COVERING_ACTION_NAME_COLUMN_ID = 4;            public const int PARENT_CLASS_DESC_COLUMN_ID = 5;
    public const int COVERING_PARENT_ACTION_NAME_COLUMN_ID = 6;     public const int CONFIGURATION_LEVEL_COLUMN_ID = 7;
    /// <summary>
    /// ACTION_IN_LOG takes the last id, 9.
    /// </summary>
    public const int CONTAINING_GROUP_NAME_COLUMN_ID = 8;           public const int ACTION_IN_LOG_COLUMN_ID = 9;
}
