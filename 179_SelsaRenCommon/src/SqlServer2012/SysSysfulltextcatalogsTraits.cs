/*
 * Holds constant metadata for a TYPE "V" object with ID -133, every flag false, and four column
 * ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysSysfulltextcatalogsTraits
    {
        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]", so the three must change together.
        /// </summary>
        public const string FULL_NAME = "[sys].[sysfulltextcatalogs]";
        public const int ID = -133;
        public const string SCHEMA = "sys";
        public const string NAME = "sysfulltextcatalogs";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Numbered 1 to 4.
        /// </summary>
        public const int FTCATID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int STATUS_COLUMN_ID = 3;
        public const int PATH_COLUMN_ID = 4;
    }
}
