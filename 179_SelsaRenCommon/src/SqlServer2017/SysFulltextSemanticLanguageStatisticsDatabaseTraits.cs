namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for View [sys].[fulltext_semantic_language_statistics_database] in Microsoft SQL Server
	/// </summary>
	public static class SysFulltextSemanticLanguageStatisticsDatabaseTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[fulltext_semantic_language_statistics_database]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -264;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "fulltext_semantic_language_statistics_database";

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
		/// database_id column index
		/// </summary>
		public const int DATABASE_ID_COLUMN_ID = 1;

		/// <summary>
		/// register_date column index
		/// </summary>
		public const int REGISTER_DATE_COLUMN_ID = 2;

		/// <summary>
		/// registered_by column index
		/// </summary>
		public const int REGISTERED_BY_COLUMN_ID = 3;

		/// <summary>
		/// version column index
		/// </summary>
		public const int VERSION_COLUMN_ID = 4;
 	}
}
