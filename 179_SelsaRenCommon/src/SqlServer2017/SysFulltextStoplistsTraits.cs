namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for View [sys].[fulltext_stoplists] in Microsoft SQL Server
	/// </summary>
	public static class SysFulltextStoplistsTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[fulltext_stoplists]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -504;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "fulltext_stoplists";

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
		/// stoplist_id column index
		/// </summary>
		public const int STOPLIST_ID_COLUMN_ID = 1;

		/// <summary>
		/// name column index
		/// </summary>
		public const int NAME_COLUMN_ID = 2;

		/// <summary>
		/// create_date column index
		/// </summary>
		public const int CREATE_DATE_COLUMN_ID = 3;

		/// <summary>
		/// modify_date column index
		/// </summary>
		public const int MODIFY_DATE_COLUMN_ID = 4;

		/// <summary>
		/// principal_id column index
		/// </summary>
		public const int PRINCIPAL_ID_COLUMN_ID = 5;
 	}
}
