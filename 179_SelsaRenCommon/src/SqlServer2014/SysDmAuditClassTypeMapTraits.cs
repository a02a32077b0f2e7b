/*
 * Holds the same kind of const metadata as its sibling classes, one constant per line, for
 * [sys].[dm_audit_class_type_map] and its three columns.
 */
namespace SelsaRen.Common.SqlServer2014;

public static class SysDmAuditClassTypeMapTraits
{
    public const string FULL_NAME = "[sys].[dm_audit_class_type_map]";
    public const int ID = -1011912861;
    public const string SCHEMA = "sys";
    public const string NAME = "dm_audit_class_type_map";
    public const string TYPE = "V";
    public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;
    public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;
    public const int CLASS_TYPE_COLUMN_ID = 1;
    public const int CLASS_TYPE_DESC_COLUMN_ID = 2;
    /// <summary>
    /// The ids run 1 to 3, so this object has three columns.
    /// </summary>
    public const int SECURABLE_CLASS_DESC_COLUMN_ID = 3;
}
