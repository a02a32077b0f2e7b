/*
 * Constants for [INFORMATION_SCHEMA].[VIEW_COLUMN_USAGE]: identity values, four false flags and
 * seven 1-based column positions.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Traits for table or view [INFORMATION_SCHEMA].[VIEW_COLUMN_USAGE]
    /// </summary>
    public static class INfOrMaTiOnSChEmAVIeWCoLuMnUSaGeTraits
    {
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[VIEW_COLUMN_USAGE]";
        public const int ID = -729637661;
        public const string SCHEMA = "INFORMATION_SCHEMA";
        public const string NAME = "VIEW_COLUMN_USAGE";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 3 name the view, and 4 to 6 name the table it uses.
        /// </summary>
        public const int VIEW_CATALOG_COLUMN_ID = 1;
        public const int VIEW_SCHEMA_COLUMN_ID = 2;
        public const int VIEW_NAME_COLUMN_ID = 3;
        public const int TABLE_CATALOG_COLUMN_ID = 4;
        public const int TABLE_SCHEMA_COLUMN_ID = 5;
        public const int TABLE_NAME_COLUMN_ID = 6;
        /// <summary>
        /// COLUMN_NAME at 7 is the only position not shared with the VIEW_TABLE_USAGE class.
        /// </summary>
        public const int COLUMN_NAME_COLUMN_ID = 7;

    }
}
