namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for View [sys].[fulltext_languages] in Microsoft SQL Server
	/// </summary>
	public static class SysFulltextLanguagesTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[fulltext_languages]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -242583247;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "fulltext_languages";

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
		/// lcid column index
		/// </summary>
		public const int LCID_COLUMN_ID = 1;

		/// <summary>
		/// name column index
		/// </summary>
		public const int NAME_COLUMN_ID = 2;
 	}
}
