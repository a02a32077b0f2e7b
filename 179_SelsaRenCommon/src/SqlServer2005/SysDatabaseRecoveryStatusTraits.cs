/*
 * Holds the bracketed name, schema, bare name, ID, type code, four flags and seven column ordinals
 * of the sys.database_recovery_status view.
 */
namespace SelsaRen.Common.SqlServer2005
{
	/// <summary>
	/// Facade to SysDatabaseRecoveryStatus object.
	/// </summary>
	public static class SysDatabaseRecoveryStatusTraits
	{
		public const string FULL_NAME = "[sys].[database_recovery_status]";
		public const int ID = -242;
		public const string SCHEMA = "sys";
		public const string NAME = "database_recovery_status";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		#region Column trait constants
		/// <summary>
		/// Ordinals run 1 through 7, so a new column would be appended as 8 rather than renumbering
		/// the others, and existing values keep pointing at the same columns.
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;
		public const int DATABASE_GUID_COLUMN_ID = 2;
		public const int FAMILY_GUID_COLUMN_ID = 3;
		public const int LAST_LOG_BACKUP_LSN_COLUMN_ID = 4;
		public const int RECOVERY_FORK_GUID_COLUMN_ID = 5;
		public const int FIRST_RECOVERY_FORK_GUID_COLUMN_ID = 6;
		public const int FORK_POINT_LSN_COLUMN_ID = 7;
		#endregion Column trait constants
	}
}
