namespace SelsaRen.Common.SqlServer2005
{
	using System.Diagnostics.CodeAnalysis;
	
	/// The minimal metadata of the [sys].[fulltext_languages] system view.
	public static class SysFulltextLanguagesTraits
	{
		/// The qualified name of the system view.
		public const string FULL_NAME = "[sys].[fulltext_languages]";
		/// The ID of the system view.
		public const int ID = -242583247;
		/// The schema of the system view.
		public const string SCHEMA = "sys";
		/// The name of the system view.
		public const string NAME = "fulltext_languages";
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
		
		/// The column ID for the [lcid] column.
		public const int LCID_COLUMN_ID = 1;
		/// The column ID for the [name] column.
		public const int NAME_COLUMN_ID = 2;
	}
}
