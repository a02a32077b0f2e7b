/*
 * Lists the identifying constants of the sys.database_audit_specifications catalog view and the
 * 1-based ordinals of its six columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
	public static class SysDatabaseAuditSpecificationsTraits
	{
		public const string FULL_NAME                = "[sys].[database_audit_specifications]";
		public const int    ID                       = -501;
		public const string SCHEMA                   = "sys";
		public const string NAME                     = "database_audit_specifications";
		public const string TYPE                     = "V";
		public const bool   IS_SYSTEM_TABLE          = false;
		public const bool   IS_TABLE                 = false;
		public const bool   IS_FAKE_TABLE            = false;
		public const bool   IS_TABLE_FUNCTION        = false;

		public const int DATABASE_SPECIFICATION_ID_COLUMN_ID                     = 1;
		public const int NAME_COLUMN_ID                                          = 2;
		/// <summary>
		/// CREATE_DATE at 3 and MODIFY_DATE at 4 are adjacent and easy to swap. Both are plain
		/// ints, so a mix-up compiles and silently reads the other timestamp.
		/// </summary>
		public const int CREATE_DATE_COLUMN_ID                                   = 3;
		public const int MODIFY_DATE_COLUMN_ID                                   = 4;
		public const int AUDIT_GUID_COLUMN_ID                                    = 5;
		public const int IS_STATE_ENABLED_COLUMN_ID                              = 6;
	}
}
