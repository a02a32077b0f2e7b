namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for database_audit_specifications table
	/// </summary>
	public static class SysDatabaseAuditSpecificationsTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[database_audit_specifications]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -501;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"database_audit_specifications";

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
		/// DATABASE_SPECIFICATION_ID column id
		/// </summary>
		public const int DATABASE_SPECIFICATION_ID_COLUMN_ID = 1;

		/// <summary>
		/// NAME column id
		/// </summary>
		public const int NAME_COLUMN_ID = 2;

		/// <summary>
		/// CREATE_DATE column id
		/// </summary>
		public const int CREATE_DATE_COLUMN_ID = 3;

		/// <summary>
		/// MODIFY_DATE column id
		/// </summary>
		public const int MODIFY_DATE_COLUMN_ID = 4;

		/// <summary>
		/// AUDIT_GUID column id
		/// </summary>
		public const int AUDIT_GUID_COLUMN_ID = 5;

		/// <summary>
		/// IS_STATE_ENABLED column id
		/// </summary>
		public const int IS_STATE_ENABLED_COLUMN_ID = 6;
	}
}
