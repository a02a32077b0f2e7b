/*
 * Records constant metadata for the sys.databases view: the bracketed full name and its two parts,
 * an ID, the type code "V", four kind flags, and the ordinal of each of its 53 columns. The
 * ordinals run from 1 to 53 with no gaps or repeats, so the largest one also gives the column
 * count. There is no behaviour to call, and every member is a const read directly by name.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDatabases object.
	/// </summary>
	public static class SysDatabasesTraits
	{
		/// <summary>
		/// Written by hand as "[sys].[databases]" from SCHEMA "sys" and NAME "databases", and the
		/// compiler does not tie the three together.
		/// </summary>
		public const string FULL_NAME = "[sys].[databases]";
		public const int ID = -213;
		public const string SCHEMA = "sys";
		public const string NAME = "databases";
		public const string TYPE = "V";

		/// <summary>
		/// All four flags are false, so code that branches on them treats this view as none of
		/// system table, table, fake table or table function.
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		public const int NAME_COLUMN_ID = 1;
		public const int DATABASE_ID_COLUMN_ID = 2;
		public const int SOURCE_DATABASE_ID_COLUMN_ID = 3;
		public const int OWNER_SID_COLUMN_ID = 4;
		public const int CREATE_DATE_COLUMN_ID = 5;
		public const int COMPATIBILITY_LEVEL_COLUMN_ID = 6;
		public const int COLLATION_NAME_COLUMN_ID = 7;
		public const int USER_ACCESS_COLUMN_ID = 8;
		public const int USER_ACCESS_DESC_COLUMN_ID = 9;
		public const int IS_READ_ONLY_COLUMN_ID = 10;
		public const int IS_AUTO_CLOSE_ON_COLUMN_ID = 11;
		public const int IS_AUTO_SHRINK_ON_COLUMN_ID = 12;
		/// <summary>
		/// Coded columns pair with a text form one ordinal later: STATE 13 with STATE_DESC 14,
		/// USER_ACCESS 8 with USER_ACCESS_DESC 9, and RECOVERY_MODEL 21 with RECOVERY_MODEL_DESC
		/// 22.
		/// </summary>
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
		/// <summary>
		/// The settings from IS_ANSI_NULL_DEFAULT_ON to IS_QUOTED_IDENTIFIER_ON occupy the unbroken
		/// run 28 through 35, which is eight ordinals.
		/// </summary>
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
		/// <summary>
		/// IS_DATE_CORRELATION_ON holds the last ordinal, 53, so a new column would take 54.
		/// </summary>
		public const int IS_DATE_CORRELATION_ON_COLUMN_ID = 53;
		#endregion Column trait constants
	}
}
