/*
 * Holds constants for the [sys].[default_constraints] catalog object: its quoted full name, its
 * schema and name, a fixed ID, a type code and flags, and 1-based ids for its 15 columns in listed
 * order with no gaps. Like the other traits classes it has only const members and no behaviour.
 */
namespace SelsaRen.Common.SqlServer2014;

public static class SysDefaultConstraintsTraits
{
    public const string FULL_NAME = "[sys].[default_constraints]";  public const int ID = -408;
    public const string SCHEMA = "sys";                             public const string NAME = "default_constraints";
    public const string TYPE = "V";                                 public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;                             public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;                    public const int NAME_COLUMN_ID = 1;
    public const int OBJECT_ID_COLUMN_ID = 2;                       public const int PRINCIPAL_ID_COLUMN_ID = 3;
    public const int SCHEMA_ID_COLUMN_ID = 4;                       public const int PARENT_OBJECT_ID_COLUMN_ID = 5;
    public const int TYPE_COLUMN_ID = 6;                            public const int TYPE_DESC_COLUMN_ID = 7;
    public const int CREATE_DATE_COLUMN_ID = 8;                     public const int MODIFY_DATE_COLUMN_ID = 9;
    public const int IS_MS_SHIPPED_COLUMN_ID = 10;                  public const int IS_PUBLISHED_COLUMN_ID = 11;
    /// <summary>
    /// PARENT_COLUMN_ID_COLUMN_ID follows the same pattern as every other member, the column name
    /// followed by _COLUMN_ID, so it gives that column's position, 13, and not a value stored in
    /// it.
    /// </summary>
    public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;            public const int PARENT_COLUMN_ID_COLUMN_ID = 13;
    /// <summary>
    /// The last id, 15, equals the column count.
    /// </summary>
    public const int DEFINITION_COLUMN_ID = 14;                     public const int IS_SYSTEM_NAMED_COLUMN_ID = 15;
}
