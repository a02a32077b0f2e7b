namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for View [sys].[fulltext_system_stopwords] in Microsoft SQL Server
	/// </summary>
	public static class SysFulltextSystemStopwordsTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[fulltext_system_stopwords]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -377091052;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "fulltext_system_stopwords";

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
		/// stopword column index
		/// </summary>
		public const int STOPWORD_COLUMN_ID = 1;

		/// <summary>
		/// language_id column index
		/// </summary>
		public const int LANGUAGE_ID_COLUMN_ID = 2;
 	}
}
