namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for database_recovery_status table
	/// </summary>
	public static class SysDatabaseRecoveryStatusTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[database_recovery_status]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -242;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"database_recovery_status";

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
		/// DATABASE_ID column id
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;

		/// <summary>
		/// DATABASE_GUID column id
		/// </summary>
		public const int DATABASE_GUID_COLUMN_ID = 2;

		/// <summary>
		/// FAMILY_GUID column id
		/// </summary>
		public const int FAMILY_GUID_COLUMN_ID = 3;

		/// <summary>
		/// LAST_LOG_BACKUP_LSN column id
		/// </summary>
		public const int LAST_LOG_BACKUP_LSN_COLUMN_ID = 4;

		/// <summary>
		/// RECOVERY_FORK_GUID column id
		/// </summary>
		public const int RECOVERY_FORK_GUID_COLUMN_ID = 5;

		/// <summary>
		/// FIRST_RECOVERY_FORK_GUID column id
		/// </summary>
		public const int FIRST_RECOVERY_FORK_GUID_COLUMN_ID = 6;

		/// <summary>
		/// FORK_POINT_LSN column id
		/// </summary>
		public const int FORK_POINT_LSN_COLUMN_ID = 7;
	}
}
