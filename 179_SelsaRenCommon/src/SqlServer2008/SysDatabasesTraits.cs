namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for databases table
	/// </summary>
	public static class SysDatabasesTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[databases]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -213;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"databases";

		/// <summary>
		/// Table type
		/// </summary>
		public const string TYPE = @"V";

		/// <summary>
		/// Is Table System
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;

		/// <summary>
		/// Is Table 
		/// </summary>
		public const bool IS_TABLE = false;

		/// <summary>
		/// Is Table Fake
		/// </summary>
		public const bool IS_FAKE_TABLE = false;

		/// <summary>
		/// Is it Table Function
		/// </summary>
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// NAME column id
		/// </summary>
		public const int NAME_COLUMN_ID = 1;

		/// <summary>
		/// DATABASE_ID column id
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 2;

		/// <summary>
		/// SOURCE_DATABASE_ID column id
		/// </summary>
		public const int SOURCE_DATABASE_ID_COLUMN_ID = 3;

		/// <summary>
		/// OWNER_SID column id
		/// </summary>
		public const int OWNER_SID_COLUMN_ID = 4;

		/// <summary>
		/// CREATE_DATE column id
		/// </summary>
		public const int CREATE_DATE_COLUMN_ID = 5;

		/// <summary>
		/// COMPATIBILITY_LEVEL column id
		/// </summary>
		public const int COMPATIBILITY_LEVEL_COLUMN_ID = 6;

		/// <summary>
		/// COLLATION_NAME column id
		/// </summary>
		public const int COLLATION_NAME_COLUMN_ID = 7;

		/// <summary>
		/// USER_ACCESS column id
		/// </summary>
		public const int USER_ACCESS_COLUMN_ID = 8;

		/// <summary>
		/// USER_ACCESS_DESC column id
		/// </summary>
		public const int USER_ACCESS_DESC_COLUMN_ID = 9;

		/// <summary>
		/// IS_READ_ONLY column id
		/// </summary>
		public const int IS_READ_ONLY_COLUMN_ID = 10;

		/// <summary>
		/// IS_AUTO_CLOSE_ON column id
		/// </summary>
		public const int IS_AUTO_CLOSE_ON_COLUMN_ID = 11;

		/// <summary>
		/// IS_AUTO_SHRINK_ON column id
		/// </summary>
		public const int IS_AUTO_SHRINK_ON_COLUMN_ID = 12;

		/// <summary>
		/// STATE column id
		/// </summary>
		public const int STATE_COLUMN_ID = 13;

		/// <summary>
		/// STATE_DESC column id
		/// </summary>
		public const int STATE_DESC_COLUMN_ID = 14;

		/// <summary>
		/// IS_IN_STANDBY column id
		/// </summary>
		public const int IS_IN_STANDBY_COLUMN_ID = 15;

		/// <summary>
		/// IS_CLEANLY_SHUTDOWN column id
		/// </summary>
		public const int IS_CLEANLY_SHUTDOWN_COLUMN_ID = 16;

		/// <summary>
		/// IS_SUPPLEMENTAL_LOGGING_ENABLED column id
		/// </summary>
		public const int IS_SUPPLEMENTAL_LOGGING_ENABLED_COLUMN_ID = 17;

		/// <summary>
		/// SNAPSHOT_ISOLATION_STATE column id
		/// </summary>
		public const int SNAPSHOT_ISOLATION_STATE_COLUMN_ID = 18;

		/// <summary>
		/// SNAPSHOT_ISOLATION_STATE_DESC column id
		/// </summary>
		public const int SNAPSHOT_ISOLATION_STATE_DESC_COLUMN_ID = 19;

		/// <summary>
		/// IS_READ_COMMITTED_SNAPSHOT_ON column id
		/// </summary>
		public const int IS_READ_COMMITTED_SNAPSHOT_ON_COLUMN_ID = 20;

		/// <summary>
		/// RECOVERY_MODEL column id
		/// </summary>
		public const int RECOVERY_MODEL_COLUMN_ID = 21;

		/// <summary>
		/// RECOVERY_MODEL_DESC column id
		/// </summary>
		public const int RECOVERY_MODEL_DESC_COLUMN_ID = 22;

		/// <summary>
		/// PAGE_VERIFY_OPTION column id
		/// </summary>
		public const int PAGE_VERIFY_OPTION_COLUMN_ID = 23;

		/// <summary>
		/// PAGE_VERIFY_OPTION_DESC column id
		/// </summary>
		public const int PAGE_VERIFY_OPTION_DESC_COLUMN_ID = 24;

		/// <summary>
		/// IS_AUTO_CREATE_STATS_ON column id
		/// </summary>
		public const int IS_AUTO_CREATE_STATS_ON_COLUMN_ID = 25;

		/// <summary>
		/// IS_AUTO_UPDATE_STATS_ON column id
		/// </summary>
		public const int IS_AUTO_UPDATE_STATS_ON_COLUMN_ID = 26;

		/// <summary>
		/// IS_AUTO_UPDATE_STATS_ASYNC_ON column id
		/// </summary>
		public const int IS_AUTO_UPDATE_STATS_ASYNC_ON_COLUMN_ID = 27;

		/// <summary>
		/// IS_ANSI_NULL_DEFAULT_ON column id
		/// </summary>
		public const int IS_ANSI_NULL_DEFAULT_ON_COLUMN_ID = 28;

		/// <summary>
		/// IS_ANSI_NULLS_ON column id
		/// </summary>
		public const int IS_ANSI_NULLS_ON_COLUMN_ID = 29;

		/// <summary>
		/// IS_ANSI_PADDING_ON column id
		/// </summary>
		public const int IS_ANSI_PADDING_ON_COLUMN_ID = 30;

		/// <summary>
		/// IS_ANSI_WARNINGS_ON column id
		/// </summary>
		public const int IS_ANSI_WARNINGS_ON_COLUMN_ID = 31;

		/// <summary>
		/// IS_ARITHABORT_ON column id
		/// </summary>
		public const int IS_ARITHABORT_ON_COLUMN_ID = 32;

		/// <summary>
		/// IS_CONCAT_NULL_YIELDS_NULL_ON column id
		/// </summary>
		public const int IS_CONCAT_NULL_YIELDS_NULL_ON_COLUMN_ID = 33;

		/// <summary>
		/// IS_NUMERIC_ROUNDABORT_ON column id
		/// </summary>
		public const int IS_NUMERIC_ROUNDABORT_ON_COLUMN_ID = 34;

		/// <summary>
		/// IS_QUOTED_IDENTIFIER_ON column id
		/// </summary>
		public const int IS_QUOTED_IDENTIFIER_ON_COLUMN_ID = 35;

		/// <summary>
		/// IS_RECURSIVE_TRIGGERS_ON column id
		/// </summary>
		public const int IS_RECURSIVE_TRIGGERS_ON_COLUMN_ID = 36;

		/// <summary>
		/// IS_CURSOR_CLOSE_ON_COMMIT_ON column id
		/// </summary>
		public const int IS_CURSOR_CLOSE_ON_COMMIT_ON_COLUMN_ID = 37;

		/// <summary>
		/// IS_LOCAL_CURSOR_DEFAULT column id
		/// </summary>
		public const int IS_LOCAL_CURSOR_DEFAULT_COLUMN_ID = 38;

		/// <summary>
		/// IS_FULLTEXT_ENABLED column id
		/// </summary>
		public const int IS_FULLTEXT_ENABLED_COLUMN_ID = 39;

		/// <summary>
		/// IS_TRUSTWORTHY_ON column id
		/// </summary>
		public const int IS_TRUSTWORTHY_ON_COLUMN_ID = 40;

		/// <summary>
		/// IS_DB_CHAINING_ON column id
		/// </summary>
		public const int IS_DB_CHAINING_ON_COLUMN_ID = 41;

		/// <summary>
		/// IS_PARAMETERIZATION_FORCED column id
		/// </summary>
		public const int IS_PARAMETERIZATION_FORCED_COLUMN_ID = 42;

		/// <summary>
		/// IS_MASTER_KEY_ENCRYPTED_BY_SERVER column id
		/// </summary>
		public const int IS_MASTER_KEY_ENCRYPTED_BY_SERVER_COLUMN_ID = 43;

		/// <summary>
		/// IS_PUBLISHED column id
		/// </summary>
		public const int IS_PUBLISHED_COLUMN_ID = 44;

		/// <summary>
		/// IS_SUBSCRIBED column id
		/// </summary>
		public const int IS_SUBSCRIBED_COLUMN_ID = 45;

		/// <summary>
		/// IS_MERGE_PUBLISHED column id
		/// </summary>
		public const int IS_MERGE_PUBLISHED_COLUMN_ID = 46;

		/// <summary>
		/// IS_DISTRIBUTOR column id
		/// </summary>
		public const int IS_DISTRIBUTOR_COLUMN_ID = 47;

		/// <summary>
		/// IS_SYNC_WITH_BACKUP column id
		/// </summary>
		public const int IS_SYNC_WITH_BACKUP_COLUMN_ID = 48;

		/// <summary>
		/// SERVICE_BROKER_GUID column id
		/// </summary>
		public const int SERVICE_BROKER_GUID_COLUMN_ID = 49;

		/// <summary>
		/// IS_BROKER_ENABLED column id
		/// </summary>
		public const int IS_BROKER_ENABLED_COLUMN_ID = 50;

		/// <summary>
		/// LOG_REUSE_WAIT column id
		/// </summary>
		public const int LOG_REUSE_WAIT_COLUMN_ID = 51;

		/// <summary>
		/// LOG_REUSE_WAIT_DESC column id
		/// </summary>
		public const int LOG_REUSE_WAIT_DESC_COLUMN_ID = 52;

		/// <summary>
		/// IS_DATE_CORRELATION_ON column id
		/// </summary>
		public const int IS_DATE_CORRELATION_ON_COLUMN_ID = 53;

		/// <summary>
		/// IS_CDC_ENABLED column id
		/// </summary>
		public const int IS_CDC_ENABLED_COLUMN_ID = 54;

		/// <summary>
		/// IS_ENCRYPTED column id
		/// </summary>
		public const int IS_ENCRYPTED_COLUMN_ID = 55;

		/// <summary>
		/// IS_HONOR_BROKER_PRIORITY_ON column id
		/// </summary>
		public const int IS_HONOR_BROKER_PRIORITY_ON_COLUMN_ID = 56;
	}
}
