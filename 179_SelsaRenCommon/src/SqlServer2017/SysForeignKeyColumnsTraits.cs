namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Defines traits for View [sys].[foreign_key_columns] in Microsoft SQL Server
	/// </summary>
	public static class SysForeignKeyColumnsTraits
	{
		 /// <summary>
		 /// Full name
		 /// </summary>
		public const string FULL_NAME = "[sys].[foreign_key_columns]";

		 /// <summary>
		 /// Database object identifier
		 /// </summary>
		public const int ID = -410;

		 /// <summary>
		 /// Schema identifier
		 /// </summary>
		public const string SCHEMA = "sys";

		 /// <summary>
		 /// Database object name
		 /// </summary>
		public const string NAME = "foreign_key_columns";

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
		/// constraint_object_id column index
		/// </summary>
		public const int CONSTRAINT_OBJECT_ID_COLUMN_ID = 1;

		/// <summary>
		/// constraint_column_id column index
		/// </summary>
		public const int CONSTRAINT_COLUMN_ID_COLUMN_ID = 2;

		/// <summary>
		/// parent_object_id column index
		/// </summary>
		public const int PARENT_OBJECT_ID_COLUMN_ID = 3;

		/// <summary>
		/// parent_column_id column index
		/// </summary>
		public const int PARENT_COLUMN_ID_COLUMN_ID = 4;

		/// <summary>
		/// referenced_object_id column index
		/// </summary>
		public const int REFERENCED_OBJECT_ID_COLUMN_ID = 5;

		/// <summary>
		/// referenced_column_id column index
		/// </summary>
		public const int REFERENCED_COLUMN_ID_COLUMN_ID = 6;
 	}
}
