/*
 * Describes the sys.databases catalog object to the rest of the program as compile-time constants:
 * its bracketed full name, a numeric id, its schema, its bare name, a type code and four flags,
 * followed by one id per column. Nothing here runs, and callers read the fields directly. Because
 * every member is const, the C# compiler copies each value into the calling code, so an edited
 * value reaches other assemblies only after they are rebuilt. FULL_NAME is SCHEMA and NAME, each
 * wrapped in square brackets and joined by a dot, and the three must be kept in agreement by hand.
 */
using SelsaRen.Common.SqlServer2017;

namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// The class is static and holds only constants, so it cannot be instantiated, carries no
	/// state, and any thread can read it without coordination.
	/// </summary>
	public static class SysDatabasesTraits
	{
		/// <summary>
		/// The square brackets let the string go straight into T-SQL text; no code derives it from
		/// SCHEMA and NAME, so all three must be edited together.
		/// </summary>
		public const string FULL_NAME = "[sys].[databases]";
		/// <summary>
		/// Fixed negative object id; each traits class here has a different ID, so the value can
		/// tell these objects apart.
		/// </summary>
		public const int ID = -213;
		public const string SCHEMA = "sys";
		public const string NAME = "databases";
		/// <summary>
		/// V is the SQL Server type code for a view; all four flags below are false for it.
		/// </summary>
		public const string TYPE = "V";
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;
		/// <summary>
		/// Column ids start at 1, follow declaration order and have no gaps up to 78; a caller
		/// reading by zero-based ordinal subtracts one, so NAME_COLUMN_ID 1 is ordinal 0 and
		/// STATE_COLUMN_ID 13 is ordinal 12.
		/// </summary>
		public const int NAME_COLUMN_ID = 1;
		public const int DATABASE_ID_COLUMN_ID = 2;
		public const int SOURCE_DATABASE_ID_COLUMN_ID = 3;
		public const int OWNER_SID_COLUMN_ID = 4;
		public const int CREATE_DATE_COLUMN_ID = 5;
		public const int COMPATIBILITY_LEVEL_COLUMN_ID = 6;
		public const int COLLATION_NAME_COLUMN_ID = 7;
		/// <summary>
		/// Each code column is followed by a _DESC column whose id is one higher: USER_ACCESS 8 and
		/// 9, STATE 13 and 14, SNAPSHOT_ISOLATION_STATE 18 and 19, RECOVERY_MODEL 21 and 22,
		/// PAGE_VERIFY_OPTION 23 and 24, LOG_REUSE_WAIT 53 and 54, CONTAINMENT 69 and 70,
		/// DELAYED_DURABILITY 72 and 73.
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
		public const int IS_AUTO_CREATE_STATS_INCREMENTAL_ON_COLUMN_ID = 26;
		public const int IS_AUTO_UPDATE_STATS_ON_COLUMN_ID = 27;
		public const int IS_AUTO_UPDATE_STATS_ASYNC_ON_COLUMN_ID = 28;
		public const int IS_ANSI_NULL_DEFAULT_ON_COLUMN_ID = 29;
		public const int IS_ANSI_NULLS_ON_COLUMN_ID = 30;
		public const int IS_ANSI_PADDING_ON_COLUMN_ID = 31;
		public const int IS_ANSI_WARNINGS_ON_COLUMN_ID = 32;
		public const int IS_ARITHABORT_ON_COLUMN_ID = 33;
		public const int IS_CONCAT_NULL_YIELDS_NULL_ON_COLUMN_ID = 34;
		public const int IS_NUMERIC_ROUNDABORT_ON_COLUMN_ID = 35;
		public const int IS_QUOTED_IDENTIFIER_ON_COLUMN_ID = 36;
		public const int IS_RECURSIVE_TRIGGERS_ON_COLUMN_ID = 37;
		public const int IS_CURSOR_CLOSE_ON_COMMIT_ON_COLUMN_ID = 38;
		public const int IS_LOCAL_CURSOR_DEFAULT_COLUMN_ID = 39;
		public const int IS_FULLTEXT_ENABLED_COLUMN_ID = 40;
		public const int IS_TRUSTWORTHY_ON_COLUMN_ID = 41;
		public const int IS_DB_CHAINING_ON_COLUMN_ID = 42;
		public const int IS_PARAMETERIZATION_FORCED_COLUMN_ID = 43;
		public const int IS_MASTER_KEY_ENCRYPTED_BY_SERVER_COLUMN_ID = 44;
		public const int IS_QUERY_STORE_ON_COLUMN_ID = 45;
		public const int IS_PUBLISHED_COLUMN_ID = 46;
		public const int IS_SUBSCRIBED_COLUMN_ID = 47;
		public const int IS_MERGE_PUBLISHED_COLUMN_ID = 48;
		public const int IS_DISTRIBUTOR_COLUMN_ID = 49;
		public const int IS_SYNC_WITH_BACKUP_COLUMN_ID = 50;
		public const int SERVICE_BROKER_GUID_COLUMN_ID = 51;
		public const int IS_BROKER_ENABLED_COLUMN_ID = 52;
		public const int LOG_REUSE_WAIT_COLUMN_ID = 53;
		public const int LOG_REUSE_WAIT_DESC_COLUMN_ID = 54;
		public const int IS_DATE_CORRELATION_ON_COLUMN_ID = 55;
		public const int IS_CDC_ENABLED_COLUMN_ID = 56;
		public const int IS_ENCRYPTED_COLUMN_ID = 57;
		public const int IS_HONOR_BROKER_PRIORITY_ON_COLUMN_ID = 58;
		public const int REPLICA_ID_COLUMN_ID = 59;
		public const int GROUP_DATABASE_ID_COLUMN_ID = 60;
		public const int RESOURCE_POOL_ID_COLUMN_ID = 61;
		public const int DEFAULT_LANGUAGE_LCID_COLUMN_ID = 62;
		public const int DEFAULT_LANGUAGE_NAME_COLUMN_ID = 63;
		public const int DEFAULT_FULLTEXT_LANGUAGE_LCID_COLUMN_ID = 64;
		public const int DEFAULT_FULLTEXT_LANGUAGE_NAME_COLUMN_ID = 65;
		public const int IS_NESTED_TRIGGERS_ON_COLUMN_ID = 66;
		public const int IS_TRANSFORM_NOISE_WORDS_ON_COLUMN_ID = 67;
		public const int TWO_DIGIT_YEAR_CUTOFF_COLUMN_ID = 68;
		public const int CONTAINMENT_COLUMN_ID = 69;
		public const int CONTAINMENT_DESC_COLUMN_ID = 70;
		public const int TARGET_RECOVERY_TIME_IN_SECONDS_COLUMN_ID = 71;
		public const int DELAYED_DURABILITY_COLUMN_ID = 72;
		public const int DELAYED_DURABILITY_DESC_COLUMN_ID = 73;
		public const int IS_MEMORY_OPTIMIZED_ELEVATE_TO_SNAPSHOT_ON_COLUMN_ID = 74;
		public const int IS_FEDERATION_MEMBER_COLUMN_ID = 75;
		public const int IS_REMOTE_DATA_ARCHIVE_ENABLED_COLUMN_ID = 76;
		public const int IS_MIXED_PAGE_ALLOCATION_ON_COLUMN_ID = 77;
		/// <summary>
		/// This is the highest id, and because the ids start at 1 with no gaps it also equals the
		/// column count.
		/// </summary>
		public const int IS_TEMPORAL_HISTORY_RETENTION_ENABLED_COLUMN_ID = 78;
	}
}
