/*
 * Holds compile-time constants that describe the [sys].[databases] catalog object: its
 * bracket-quoted full name, its schema and name parts, a fixed numeric ID, a type code, four
 * boolean flags, and one column-id constant for each of its 74 columns. The class has no state and
 * no methods, so callers read the constants directly and there is no call order to follow. Column
 * ids start at 1 and rise by one with no gaps, in the order the constants are written, so the
 * highest id is also the column count. Because every member is const, C# copies each value into
 * any assembly that uses it when that assembly is compiled, so a changed value only reaches
 * callers once they are rebuilt.
 */
namespace SelsaRen.Common.SqlServer2014;

public static class SysDatabasesTraits
{
    /// <summary>
    /// FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined by a dot. Nothing
    /// derives it from the two parts, so a change to either must be copied here by hand. ID is a
    /// plain literal that is not computed from any other member.
    /// </summary>
    public const string FULL_NAME = "[sys].[databases]";            public const int ID = -213;
    public const string SCHEMA = "sys";                             public const string NAME = "databases";
    /// <summary>
    /// TYPE and the four flags are separate literals, and none of them is computed from another, so
    /// each one has to be kept in step by hand.
    /// </summary>
    public const string TYPE = "V";                                 public const bool IS_SYSTEM_TABLE = false;
    public const bool IS_TABLE = false;                             public const bool IS_FAKE_TABLE = false;
    /// <summary>
    /// Numbering starts at 1, not 0, so the first column in the list has id 1.
    /// </summary>
    public const bool IS_TABLE_FUNCTION = false;                    public const int NAME_COLUMN_ID = 1;
    public const int DATABASE_ID_COLUMN_ID = 2;                     public const int SOURCE_DATABASE_ID_COLUMN_ID = 3;
    public const int OWNER_SID_COLUMN_ID = 4;                       public const int CREATE_DATE_COLUMN_ID = 5;
    public const int COMPATIBILITY_LEVEL_COLUMN_ID = 6;             public const int COLLATION_NAME_COLUMN_ID = 7;
    /// <summary>
    /// A column that comes as a code plus a text description gets two neighbouring ids, with the
    /// description one higher. Here USER_ACCESS is 8 and USER_ACCESS_DESC is 9, and the same holds
    /// for STATE 13/14, RECOVERY_MODEL 21/22 and CONTAINMENT 69/70.
    /// </summary>
    public const int USER_ACCESS_COLUMN_ID = 8;                     public const int USER_ACCESS_DESC_COLUMN_ID = 9;
    public const int IS_READ_ONLY_COLUMN_ID = 10;                   public const int IS_AUTO_CLOSE_ON_COLUMN_ID = 11;
    public const int IS_AUTO_SHRINK_ON_COLUMN_ID = 12;              public const int STATE_COLUMN_ID = 13;
    public const int STATE_DESC_COLUMN_ID = 14;                     public const int IS_IN_STANDBY_COLUMN_ID = 15;
    public const int IS_CLEANLY_SHUTDOWN_COLUMN_ID = 16;            public const int IS_SUPPLEMENTAL_LOGGING_ENABLED_COLUMN_ID = 17;
    public const int SNAPSHOT_ISOLATION_STATE_COLUMN_ID = 18;       public const int SNAPSHOT_ISOLATION_STATE_DESC_COLUMN_ID = 19;
    public const int IS_READ_COMMITTED_SNAPSHOT_ON_COLUMN_ID = 20;  public const int RECOVERY_MODEL_COLUMN_ID = 21;
    public const int RECOVERY_MODEL_DESC_COLUMN_ID = 22;            public const int PAGE_VERIFY_OPTION_COLUMN_ID = 23;
    public const int PAGE_VERIFY_OPTION_DESC_COLUMN_ID = 24;        public const int IS_AUTO_CREATE_STATS_ON_COLUMN_ID = 25;
    /// <summary>
    /// Each line holds two constants, and reading left then right keeps the ids in order, 26 then
    /// 27 here, even when a long name pushes the second constant out of line.
    /// </summary>
    public const int IS_AUTO_CREATE_STATS_INCREMENTAL_ON_COLUMN_ID = 26; public const int IS_AUTO_UPDATE_STATS_ON_COLUMN_ID = 27;
    public const int IS_AUTO_UPDATE_STATS_ASYNC_ON_COLUMN_ID = 28;  public const int IS_ANSI_NULL_DEFAULT_ON_COLUMN_ID = 29;
    public const int IS_ANSI_NULLS_ON_COLUMN_ID = 30;               public const int IS_ANSI_PADDING_ON_COLUMN_ID = 31;
    public const int IS_ANSI_WARNINGS_ON_COLUMN_ID = 32;            public const int IS_ARITHABORT_ON_COLUMN_ID = 33;
    public const int IS_CONCAT_NULL_YIELDS_NULL_ON_COLUMN_ID = 34;  public const int IS_NUMERIC_ROUNDABORT_ON_COLUMN_ID = 35;
    public const int IS_QUOTED_IDENTIFIER_ON_COLUMN_ID = 36;        public const int IS_RECURSIVE_TRIGGERS_ON_COLUMN_ID = 37;
    public const int IS_CURSOR_CLOSE_ON_COMMIT_ON_COLUMN_ID = 38;   public const int IS_LOCAL_CURSOR_DEFAULT_COLUMN_ID = 39;
    public const int IS_FULLTEXT_ENABLED_COLUMN_ID = 40;            public const int IS_TRUSTWORTHY_ON_COLUMN_ID = 41;
    public const int IS_DB_CHAINING_ON_COLUMN_ID = 42;              public const int IS_PARAMETERIZATION_FORCED_COLUMN_ID = 43;
    public const int IS_MASTER_KEY_ENCRYPTED_BY_SERVER_COLUMN_ID = 44; public const int IS_QUERY_STORE_ON_COLUMN_ID = 45;
    public const int IS_PUBLISHED_COLUMN_ID = 46;                   public const int IS_SUBSCRIBED_COLUMN_ID = 47;
    public const int IS_MERGE_PUBLISHED_COLUMN_ID = 48;             public const int IS_DISTRIBUTOR_COLUMN_ID = 49;
    public const int IS_SYNC_WITH_BACKUP_COLUMN_ID = 50;            public const int SERVICE_BROKER_GUID_COLUMN_ID = 51;
    public const int IS_BROKER_ENABLED_COLUMN_ID = 52;              public const int LOG_REUSE_WAIT_COLUMN_ID = 53;
    public const int LOG_REUSE_WAIT_DESC_COLUMN_ID = 54;            public const int IS_DATE_CORRELATION_ON_COLUMN_ID = 55;
    public const int IS_CDC_ENABLED_COLUMN_ID = 56;                 public const int IS_ENCRYPTED_COLUMN_ID = 57;
    public const int IS_HONOR_BROKER_PRIORITY_ON_COLUMN_ID = 58;    public const int REPLICA_ID_COLUMN_ID = 59;
    public const int GROUP_DATABASE_ID_COLUMN_ID = 60;              public const int RESOURCE_POOL_ID_COLUMN_ID = 61;
    /// <summary>
    /// Each language is given as an LCID column followed by a name column, 62/63 for the default
    /// language and 64/65 for the default full-text language.
    /// </summary>
    public const int DEFAULT_LANGUAGE_LCID_COLUMN_ID = 62;          public const int DEFAULT_LANGUAGE_NAME_COLUMN_ID = 63;
    public const int DEFAULT_FULLTEXT_LANGUAGE_LCID_COLUMN_ID = 64; public const int DEFAULT_FULLTEXT_LANGUAGE_NAME_COLUMN_ID = 65;
    public const int IS_NESTED_TRIGGERS_ON_COLUMN_ID = 66;          public const int IS_TRANSFORM_NOISE_WORDS_ON_COLUMN_ID = 67;
    public const int TWO_DIGIT_YEAR_CUTOFF_COLUMN_ID = 68;          public const int CONTAINMENT_COLUMN_ID = 69;
    public const int CONTAINMENT_DESC_COLUMN_ID = 70;               public const int TARGET_RECOVERY_TIME_IN_SECONDS_COLUMN_ID = 71;
    public const int DELAYED_DURABILITY_COLUMN_ID = 72;             public const int DELAYED_DURABILITY_DESC_COLUMN_ID = 73;
    /// <summary>
    /// The last id, 74, stands alone on its line and equals the number of columns, so a column
    /// added after it would take 75.
    /// </summary>
    public const int IS_MEMORY_OPTIMIZED_ELEVATE_TO_SNAPSHOT_ON_COLUMN_ID = 74;
}
