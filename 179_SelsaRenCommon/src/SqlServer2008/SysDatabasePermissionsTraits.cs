namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for database_permissions table
	/// </summary>
	public static class SysDatabasePermissionsTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[database_permissions]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -429;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"database_permissions";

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
		/// CLASS column id
		/// </summary>
		public const int CLASS_COLUMN_ID = 1;

		/// <summary>
		/// CLASS_DESC column id
		/// </summary>
		public const int CLASS_DESC_COLUMN_ID = 2;

		/// <summary>
		/// MAJOR_ID column id
		/// </summary>
		public const int MAJOR_ID_COLUMN_ID = 3;

		/// <summary>
		/// MINOR_ID column id
		/// </summary>
		public const int MINOR_ID_COLUMN_ID = 4;

		/// <summary>
		/// GRANTEE_PRINCIPAL_ID column id
		/// </summary>
		public const int GRANTEE_PRINCIPAL_ID_COLUMN_ID = 5;

		/// <summary>
		/// GRANTOR_PRINCIPAL_ID column id
		/// </summary>
		public const int GRANTOR_PRINCIPAL_ID_COLUMN_ID = 6;

		/// <summary>
		/// TYPE column id
		/// </summary>
		public const int TYPE_COLUMN_ID = 7;

		/// <summary>
		/// PERMISSION_NAME column id
		/// </summary>
		public const int PERMISSION_NAME_COLUMN_ID = 8;

		/// <summary>
		/// STATE column id
		/// </summary>
		public const int STATE_COLUMN_ID = 9;

		/// <summary>
		/// STATE_DESC column id
		/// </summary>
		public const int STATE_DESC_COLUMN_ID = 10;
	}
}
