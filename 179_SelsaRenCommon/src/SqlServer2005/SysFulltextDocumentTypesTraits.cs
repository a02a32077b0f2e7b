namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[fulltext_document_types] system view.
	public static class SysFulltextDocumentTypesTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[fulltext_document_types]";
		/// The ID of the system view.
		public const int ID = -104492283;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "fulltext_document_types";
		/// The type of the system view.
		public const string TYPE = "V";
		/// Whether the system view is a system table.
		public const bool IS_SYSTEM_TABLE = false;
		/// Whether the system view is a table.
		public const bool IS_TABLE = false;
		/// Whether the system view is a fake table.
		public const bool IS_FAKE_TABLE = false;
		/// Whether the system view is a table function.
		public const bool IS_TABLE_FUNCTION = false;
		
		/// The column ID for the [document_type] column.
		public const int DOCUMENT_TYPE_COLUMN_ID = 1;
		/// The column ID for the [class_id] column.
		public const int CLASS_ID_COLUMN_ID = 2;
		/// The column ID for the [path] column.
		public const int PATH_COLUMN_ID = 3;
		/// The column ID for the [version] column.
		public const int VERSION_COLUMN_ID = 4;
		/// The column ID for the [manufacturer] column.
		public const int MANUFACTURER_COLUMN_ID = 5;
	}
}
