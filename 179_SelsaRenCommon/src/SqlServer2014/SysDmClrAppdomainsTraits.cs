/*
 * Holds constants for [sys].[dm_clr_appdomains]: its quoted full name and parts, a fixed ID, a
 * type code and flags, and 1-based ids for its 15 columns in listed order.
 */
namespace SelsaRen.Common.SqlServer2014;

public static class SysDmClrAppdomainsTraits
{
    public const string FULL_NAME = "[sys].[dm_clr_appdomains]";     public const int ID = -255517258;
    public const string SCHEMA = "sys";                             public const string NAME = "dm_clr_appdomains";
    public const string TYPE = "V";                                 public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;                             public const bool IS_FAKE_TABLE = false;
    public const bool IS_TABLE_FUNCTION = false;                    public const int APPDOMAIN_ADDRESS_COLUMN_ID = 1;
    public const int APPDOMAIN_ID_COLUMN_ID = 2;                    public const int APPDOMAIN_NAME_COLUMN_ID = 3;
    public const int CREATION_TIME_COLUMN_ID = 4;                   public const int DB_ID_COLUMN_ID = 5;
    public const int USER_ID_COLUMN_ID = 6;                         public const int STATE_COLUMN_ID = 7;
    /// <summary>
    /// The strong and weak reference counts sit side by side at 8 and 9.
    /// </summary>
    public const int STRONG_REFCOUNT_COLUMN_ID = 8;                 public const int WEAK_REFCOUNT_COLUMN_ID = 9;
    public const int COST_COLUMN_ID = 10;                           public const int VALUE_COLUMN_ID = 11;
    /// <summary>
    /// COMPATIBILITY_LEVEL is 12 here but 6 in SysDatabasesTraits, because each class numbers only
    /// its own columns.
    /// </summary>
    public const int COMPATIBILITY_LEVEL_COLUMN_ID = 12;            public const int TOTAL_PROCESSOR_TIME_MS_COLUMN_ID = 13;
    /// <summary>
    /// SURVIVED_MEMORY_KB takes the last id, 15.
    /// </summary>
    public const int TOTAL_ALLOCATED_MEMORY_KB_COLUMN_ID = 14;      public const int SURVIVED_MEMORY_KB_COLUMN_ID = 15;
}
