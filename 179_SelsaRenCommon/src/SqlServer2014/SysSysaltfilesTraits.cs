/*
 * Fixed metadata for [sys].[sysaltfiles]: its quoted full name and parts, type code "V", four
 * false table-kind flags, and ten one-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2014
{
    #region Usings


    #endregion
    public static class SysSysaltfilesTraits
    {
        public const string FULL_NAME = "[sys].[sysaltfiles]";
		public const int ID = -192;
		public const string SCHEMA = "sys";
		public const string NAME = "sysaltfiles";
		/// <summary>
		/// The type code "V", false flags and negative ID group this class with the view classes
		/// rather than with "S" classes such as SysSysallocunitsTraits.
		/// </summary>
		public const string TYPE = "V";

		public const bool IS_SYSTEM_TABLE = false;
		public const bool IS_TABLE = false;
		public const bool IS_FAKE_TABLE = false;
		public const bool IS_TABLE_FUNCTION = false;

        public const int FILEID_COLUMN_ID = 1;
        public const int GROUPID_COLUMN_ID = 2;
        public const int SIZE_COLUMN_ID = 3;
        public const int MAXSIZE_COLUMN_ID = 4;
        public const int GROWTH_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
        public const int PERF_COLUMN_ID = 7;
        public const int DBID_COLUMN_ID = 8;
        public const int NAME_COLUMN_ID = 9;
        public const int FILENAME_COLUMN_ID = 10;
    }
}
