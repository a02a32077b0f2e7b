/*
 * Gives sys.external_libraries its bracketed full name, a negative ID, schema, name and type code
 * V, sets all four table flags to false, and numbers its six columns 1 through 6.
 */
namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Represents sys.external_libraries traits
	/// </summary>
	public static class SysExternalLibrariesTraits
	{
		public const string FULL_NAME = "[sys].[external_libraries]";
		public const int ID = -588;
		public const string SCHEMA = "sys";
		public const string NAME = "external_libraries";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// The first column is the library identifier, not a name; NAME is the second.
		/// </summary>
		public const int EXTERNAL_LIBRARY_ID_COLUMN_ID = 1;
		public const int NAME_COLUMN_ID = 2;
		public const int PRINCIPAL_ID_COLUMN_ID = 3;
		public const int LANGUAGE_COLUMN_ID = 4;
		public const int SCOPE_COLUMN_ID = 5;
		public const int SCOPE_DESC_COLUMN_ID = 6;
	}
}
