namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for database_principals table
	/// </summary>
	public static class SysDatabasePrincipalsTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[database_principals]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -426;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"database_principals";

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
		/// PRINCIPAL_ID column id
		/// </summary>
		public const int PRINCIPAL_ID_COLUMN_ID = 2;

		/// <summary>
		/// TYPE column id
		/// </summary>
		public const int TYPE_COLUMN_ID = 3;

		/// <summary>
		/// TYPE_DESC column id
		/// </summary>
		public const int TYPE_DESC_COLUMN_ID = 4;

		/// <summary>
		/// DEFAULT_SCHEMA_NAME column id
		/// </summary>
		public const int DEFAULT_SCHEMA_NAME_COLUMN_ID = 5;

		/// <summary>
		/// CREATE_DATE column id
		/// </summary>
		public const int CREATE_DATE_COLUMN_ID = 6;

		/// <summary>
		/// MODIFY_DATE column id
		/// </summary>
		public const int MODIFY_DATE_COLUMN_ID = 7;

		/// <summary>
		/// OWNING_PRINCIPAL_ID column id
		/// </summary>
		public const int OWNING_PRINCIPAL_ID_COLUMN_ID = 8;

		/// <summary>
		/// SID column id
		/// </summary>
		public const int SID_COLUMN_ID = 9;

		/// <summary>
		/// IS_FIXED_ROLE column id
		/// </summary>
		public const int IS_FIXED_ROLE_COLUMN_ID = 10;
	}
}
