namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for default_constraints table
	/// </summary>
	public static class SysDefaultConstraintsTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[default_constraints]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -408;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"default_constraints";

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
		/// OBJECT_ID column id
		/// </summary>
		public const int OBJECT_ID_COLUMN_ID = 2;

		/// <summary>
		/// PRINCIPAL_ID column id
		/// </summary>
		public const int PRINCIPAL_ID_COLUMN_ID = 3;

		/// <summary>
		/// SCHEMA_ID column id
		/// </summary>
		public const int SCHEMA_ID_COLUMN_ID = 4;

		/// <summary>
		/// PARENT_OBJECT_ID column id
		/// </summary>
		public const int PARENT_OBJECT_ID_COLUMN_ID = 5;

		/// <summary>
		/// TYPE column id
		/// </summary>
		public const int TYPE_COLUMN_ID = 6;

		/// <summary>
		/// TYPE_DESC column id
		/// </summary>
		public const int TYPE_DESC_COLUMN_ID = 7;

		/// <summary>
		/// CREATE_DATE column id
		/// </summary>
		public const int CREATE_DATE_COLUMN_ID = 8;

		/// <summary>
		/// MODIFY_DATE column id
		/// </summary>
		public const int MODIFY_DATE_COLUMN_ID = 9;

		/// <summary>
		/// IS_MS_SHIPPED column id
		/// </summary>
		public const int IS_MS_SHIPPED_COLUMN_ID = 10;

		/// <summary>
		/// IS_PUBLISHED column id
		/// </summary>
		public const int IS_PUBLISHED_COLUMN_ID = 11;

		/// <summary>
		/// IS_SCHEMA_PUBLISHED column id
		/// </summary>
		public const int IS_SCHEMA_PUBLISHED_COLUMN_ID = 12;

		/// <summary>
		/// PARENT_COLUMN_ID column id
		/// </summary>
		public const int PARENT_COLUMN_ID_COLUMN_ID = 13;

		/// <summary>
		/// DEFINITION column id
		/// </summary>
		public const int DEFINITION_COLUMN_ID = 14;

		/// <summary>
		/// IS_SYSTEM_NAMED column id
		/// </summary>
		public const int IS_SYSTEM_NAMED_COLUMN_ID = 15;
	}
}
