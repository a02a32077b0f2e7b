/*
 * Constants for sys.external_library_files: its naming, a negative ID, type code V, four table
 * flags all false, and the positions of four columns.
 */
namespace SelsaRen.Common.SqlServer2017
{
	/// <summary>
	/// Represents sys.external_library_files traits
	/// </summary>
	public static class SysExternalLibraryFilesTraits
	{
		public const string FULL_NAME = "[sys].[external_library_files]";
		public const int ID = -589;
		public const string SCHEMA = "sys";
		public const string NAME = "external_library_files";
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

		/// <summary>
		/// EXTERNAL_LIBRARY_ID is 1 here and also 1 in SysExternalLibrariesTraits.
		/// </summary>
		public const int EXTERNAL_LIBRARY_ID_COLUMN_ID = 1;
		public const int CONTENT_COLUMN_ID = 2;
		public const int PLATFORM_COLUMN_ID = 3;
		public const int PLATFORM_DESC_COLUMN_ID = 4;
	}
}
