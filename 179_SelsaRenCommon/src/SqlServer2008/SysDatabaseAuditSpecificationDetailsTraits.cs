namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for database_audit_specification_details table
	/// </summary>
	public static class SysDatabaseAuditSpecificationDetailsTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[database_audit_specification_details]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -502;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"database_audit_specification_details";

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
		/// AUDIT_ACTION_ID column id
		/// </summary>
		public const int AUDIT_ACTION_ID_COLUMN_ID = 2;

		/// <summary>
		/// AUDIT_ACTION_NAME column id
		/// </summary>
		public const int AUDIT_ACTION_NAME_COLUMN_ID = 3;

		/// <summary>
		/// CLASS column id
		/// </summary>
		public const int CLASS_COLUMN_ID = 4;

		/// <summary>
		/// CLASS_DESC column id
		/// </summary>
		public const int CLASS_DESC_COLUMN_ID = 5;

		/// <summary>
		/// MAJOR_ID column id
		/// </summary>
		public const int MAJOR_ID_COLUMN_ID = 6;

		/// <summary>
		/// MINOR_ID column id
		/// </summary>
		public const int MINOR_ID_COLUMN_ID = 7;

		/// <summary>
		/// AUDITED_PRINCIPAL_ID column id
		/// </summary>
		public const int AUDITED_PRINCIPAL_ID_COLUMN_ID = 8;

		/// <summary>
		/// AUDITED_RESULT column id
		/// </summary>
		public const int AUDITED_RESULT_COLUMN_ID = 9;

		/// <summary>
		/// IS_GROUP column id
		/// </summary>
		public const int IS_GROUP_COLUMN_ID = 10;
	}
}
