/*
 * Describes sys.databases, the widest view in this group, as compile-time constants: FULL_NAME is
 * the bracketed SCHEMA and NAME joined by a dot, ID is a fixed negative value, TYPE "V" is the
 * sys.objects view code, and the four IS_ kind flags are all false. The 68 column ordinals that
 * follow run from 1 to 68 without gaps, in the view's own column order. Adding or reordering a
 * column means renumbering every constant after it.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDatabasesTraits
    {
        public const string FULL_NAME = "[sys].[databases]";
        /// <summary>
        /// ID is a constant, so calling assemblies copy its value when they compile and see a
        /// change only after they are rebuilt.
        /// </summary>
        public const int ID = -213;
        public const string SCHEMA = "sys";
        public const string NAME = "databases";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;


        /// <summary>
        /// NAME_COLUMN_ID is 1 here but 6 in sys.database_files. Same-named constants in different
        /// traits classes do not share ordinals.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int DATABASE_ID_COLUMN_ID = 2;
        public const int SOURCE_DATABASE_ID_COLUMN_ID = 3;
        public const int OWNER_SID_COLUMN_ID = 4;
        public const int CREATE_DATE_COLUMN_ID = 5;
        public const int COMPATIBILITY_LEVEL_COLUMN_ID = 6;
        public const int COLLATION_NAME_COLUMN_ID = 7;
        /// <summary>
        /// Seven coded columns have a _DESC partner directly after them: USER_ACCESS 8/9, STATE
        /// 13/14, SNAPSHOT_ISOLATION_STATE 18/19, RECOVERY_MODEL 21/22, PAGE_VERIFY_OPTION 23/24,
        /// LOG_REUSE_WAIT 51/52 and CONTAINMENT 66/67.
        /// </summary>
        public const int USER_ACCESS_COLUMN_ID = 8;
        public const int USER_ACCESS_DESC_COLUMN_ID = 9;
        public const int IS_READ_ONLY_COLUMN_ID = 10;
        public const int IS_AUTO_CLOSE_ON_COLUMN_ID = 11;
        public const int IS_AUTO_SHRINK_ON_COLUMN_ID = 12;
        public const int STATE_COLUMN_ID = 13;
        public const int STATE_DESC_COLUMN_ID = 14;
        public const int IS_IN_STANDBY_COLUMN_ID = 15;
        public const int IS_CLEANLY_SHUTDOWN_COLUMN_ID = 16;
        public const int IS_SUPPLEMENTAL_LOGGING_ENABLED_COLUMN_ID = 17;
        public const int SNAPSHOT_ISOLATION_STATE_COLUMN_ID = 18;
        public const int SNAPSHOT_ISOLATION_STATE_DESC_COLUMN_ID = 19;
        public const int IS_READ_COMMITTED_SNAPSHOT_ON_COLUMN_ID = 20;
        public const int RECOVERY_MODEL_COLUMN_ID = 21;
        public const int RECOVERY_MODEL_DESC_COLUMN_ID = 22;
        public const int PAGE_VERIFY_OPTION_COLUMN_ID = 23;
        public const int PAGE_VERIFY_OPTION_DESC_COLUMN_ID = 24;
        public const int IS_AUTO_CREATE_STATS_ON_COLUMN_ID = 25;
        public const int IS_AUTO_UPDATE_STATS_ON_COLUMN_ID = 26;
        public const int IS_AUTO_UPDATE_STATS_ASYNC_ON_COLUMN_ID = 27;
        public const int IS_ANSI_NULL_DEFAULT_ON_COLUMN_ID = 28;
        public const int IS_ANSI_NULLS_ON_COLUMN_ID = 29;
        public const int IS_ANSI_PADDING_ON_COLUMN_ID = 30;
        public const int IS_ANSI_WARNINGS_ON_COLUMN_ID = 31;
        public const int IS_ARITHABORT_ON_COLUMN_ID = 32;
        public const int IS_CONCAT_NULL_YIELDS_NULL_ON_COLUMN_ID = 33;
        public const int IS_NUMERIC_ROUNDABORT_ON_COLUMN_ID = 34;
        public const int IS_QUOTED_IDENTIFIER_ON_COLUMN_ID = 35;
        public const int IS_RECURSIVE_TRIGGERS_ON_COLUMN_ID = 36;
        public const int IS_CURSOR_CLOSE_ON_COMMIT_ON_COLUMN_ID = 37;
        public const int IS_LOCAL_CURSOR_DEFAULT_COLUMN_ID = 38;
        public const int IS_FULLTEXT_ENABLED_COLUMN_ID = 39;
        public const int IS_TRUSTWORTHY_ON_COLUMN_ID = 40;
        public const int IS_DB_CHAINING_ON_COLUMN_ID = 41;
        public const int IS_PARAMETERIZATION_FORCED_COLUMN_ID = 42;
        public const int IS_MASTER_KEY_ENCRYPTED_BY_SERVER_COLUMN_ID = 43;
        public const int IS_PUBLISHED_COLUMN_ID = 44;
        public const int IS_SUBSCRIBED_COLUMN_ID = 45;
        public const int IS_MERGE_PUBLISHED_COLUMN_ID = 46;
        public const int IS_DISTRIBUTOR_COLUMN_ID = 47;
        public const int IS_SYNC_WITH_BACKUP_COLUMN_ID = 48;
        public const int SERVICE_BROKER_GUID_COLUMN_ID = 49;
        public const int IS_BROKER_ENABLED_COLUMN_ID = 50;
        public const int LOG_REUSE_WAIT_COLUMN_ID = 51;
        public const int LOG_REUSE_WAIT_DESC_COLUMN_ID = 52;
        public const int IS_DATE_CORRELATION_ON_COLUMN_ID = 53;
        public const int IS_CDC_ENABLED_COLUMN_ID = 54;
        public const int IS_ENCRYPTED_COLUMN_ID = 55;
        public const int IS_HONOR_BROKER_PRIORITY_ON_COLUMN_ID = 56;
        public const int REPLICA_ID_COLUMN_ID = 57;
        public const int GROUP_DATABASE_ID_COLUMN_ID = 58;
        /// <summary>
        /// LCID precedes NAME here (59, 60), the reverse of sys.database_principals. The fulltext
        /// language pair at 61 and 62 follows the same LCID-then-NAME order.
        /// </summary>
        public const int DEFAULT_LANGUAGE_LCID_COLUMN_ID = 59;
        public const int DEFAULT_LANGUAGE_NAME_COLUMN_ID = 60;
        public const int DEFAULT_FULLTEXT_LANGUAGE_LCID_COLUMN_ID = 61;
        public const int DEFAULT_FULLTEXT_LANGUAGE_NAME_COLUMN_ID = 62;
        public const int IS_NESTED_TRIGGERS_ON_COLUMN_ID = 63;
        public const int IS_TRANSFORM_NOISE_WORDS_ON_COLUMN_ID = 64;
        public const int TWO_DIGIT_YEAR_CUTOFF_COLUMN_ID = 65;
        public const int CONTAINMENT_COLUMN_ID = 66;
        public const int CONTAINMENT_DESC_COLUMN_ID = 67;
        /// <summary>
        /// This is the last ordinal. A zero-based reader of a full row would find it at index 67,
        /// and a row array must hold 68 slots.
        /// </summary>
        public const int TARGET_RECOVERY_TIME_IN_SECONDS_COLUMN_ID = 68;
    }
}
