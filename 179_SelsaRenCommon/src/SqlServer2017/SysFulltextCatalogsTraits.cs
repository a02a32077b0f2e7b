namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for View [sys].[fulltext_catalogs] in Microsoft SQL Server
	/// </summary>
	public static class SysFulltextCatalogsTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[fulltext_catalogs]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -440;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "fulltext_catalogs";

		 /// <summary>
		 /// Database object type
		 /// </summary>
		public const string TYPE = "V";

		/// <summary>
		/// Is system table
		/// </summary>
		public const bool IS_SYSTEM_TABLE = false;

		/// <summary>
		/// Is a table
		/// </summary>
		public const bool IS_TABLE = false;

		/// <summary>
		/// Is fake table
		/// </summary>
		public const bool IS_FAKE_TABLE = false;

		/// <summary>
		/// Is Table Valued Function
		/// </summary>
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// fulltext_catalog_id column index
		/// </summary>
		public const int FULLTEXT_CATALOG_ID_COLUMN_ID = 1;

		/// <summary>
		/// name column index
		/// </summary>
		public const int NAME_COLUMN_ID = 2;

		/// <summary>
		/// path column index
		/// </summary>
		public const int PATH_COLUMN_ID = 3;

		/// <summary>
		/// is_default column index
		/// </summary>
		public const int IS_DEFAULT_COLUMN_ID = 4;

		/// <summary>
		/// is_accent_sensitivity_on column index
		/// </summary>
		public const int IS_ACCENT_SENSITIVITY_ON_COLUMN_ID = 5;

		/// <summary>
		/// data_space_id column index
		/// </summary>
		public const int DATA_SPACE_ID_COLUMN_ID = 6;

		/// <summary>
		/// file_id column index
		/// </summary>
		public const int FILE_ID_COLUMN_ID = 7;

		/// <summary>
		/// principal_id column index
		/// </summary>
		public const int PRINCIPAL_ID_COLUMN_ID = 8;

		/// <summary>
		/// is_importing column index
		/// </summary>
		public const int IS_IMPORTING_COLUMN_ID = 9;
 	}
}
