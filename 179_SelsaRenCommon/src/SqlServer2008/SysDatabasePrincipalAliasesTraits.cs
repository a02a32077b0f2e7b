namespace SelsaRen.Common.SqlServer2008
{
	/// <summary>
	/// Represents traits for database_principal_aliases table
	/// </summary>
	public static class SysDatabasePrincipalAliasesTraits
	{
		/// <summary>
		/// Table full name
		/// </summary>
		public const string FULL_NAME = @"[sys].[database_principal_aliases]";

		/// <summary>
		/// Table object id
		/// </summary>
		public const int ID = -427;

		/// <summary>
		/// Table schema
		/// </summary>
		public const string SCHEMA = @"sys";

		/// <summary>
		/// Table name
		/// </summary>
		public const string NAME = @"database_principal_aliases";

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
		/// SID column id
		/// </summary>
		public const int SID_COLUMN_ID = 2;

		/// <summary>
		/// IS_WINDOWS_SID column id
		/// </summary>
		public const int IS_WINDOWS_SID_COLUMN_ID = 3;

		/// <summary>
		/// ALIAS_PRINCIPAL_ID column id
		/// </summary>
		public const int ALIAS_PRINCIPAL_ID_COLUMN_ID = 4;
	}
}
