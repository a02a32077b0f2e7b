/*
 * Holds constants naming the [sys].[filetables] view, along with its object ID, type code "V",
 * classification flags and the 1-based positions of its five columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysFiletablesTraits
    {
        /// <summary>
        /// FULL_NAME is SCHEMA and NAME, each wrapped in square brackets and joined by a dot, so
        /// the three values must change together.
        /// </summary>
        public const string FULL_NAME = "[sys].[filetables]";
        public const int ID = -516;
        public const string SCHEMA = "sys";
        public const string NAME = "filetables";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int IS_ENABLED_COLUMN_ID = 2;
        public const int DIRECTORY_NAME_COLUMN_ID = 3;
        public const int FILENAME_COLLATION_ID_COLUMN_ID = 4;
        public const int FILENAME_COLLATION_NAME_COLUMN_ID = 5;
    }
}
