namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for View [sys].[fulltext_document_types] in Microsoft SQL Server
	/// </summary>
	public static class SysFulltextDocumentTypesTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[fulltext_document_types]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -104492283;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "fulltext_document_types";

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
		/// document_type column index
		/// </summary>
		public const int DOCUMENT_TYPE_COLUMN_ID = 1;

		/// <summary>
		/// class_id column index
		/// </summary>
		public const int CLASS_ID_COLUMN_ID = 2;

		/// <summary>
		/// path column index
		/// </summary>
		public const int PATH_COLUMN_ID = 3;

		/// <summary>
		/// version column index
		/// </summary>
		public const int VERSION_COLUMN_ID = 4;

		/// <summary>
		/// manufacturer column index
		/// </summary>
		public const int MANUFACTURER_COLUMN_ID = 5;
 	}
}
