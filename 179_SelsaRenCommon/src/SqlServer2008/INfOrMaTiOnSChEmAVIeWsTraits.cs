/*
 * Constants for [INFORMATION_SCHEMA].[VIEWS]: full name, ID, schema, name, type code, four false
 * flags and six 1-based column positions.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Traits for table or view [INFORMATION_SCHEMA].[VIEWS]
    /// </summary>
    public static class INfOrMaTiOnSChEmAVIeWsTraits
    {
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[VIEWS]";
        public const int ID = -750419857;
        public const string SCHEMA = "INFORMATION_SCHEMA";
        public const string NAME = "VIEWS";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Name parts here use the TABLE_ prefix at 1 to 3, not the VIEW_ prefix of the usage
        /// classes.
        /// </summary>
        public const int TABLE_CATALOG_COLUMN_ID = 1;
        public const int TABLE_SCHEMA_COLUMN_ID = 2;
        public const int TABLE_NAME_COLUMN_ID = 3;
        public const int VIEW_DEFINITION_COLUMN_ID = 4;
        public const int CHECK_OPTION_COLUMN_ID = 5;
        public const int IS_UPDATABLE_COLUMN_ID = 6;

    }
}
