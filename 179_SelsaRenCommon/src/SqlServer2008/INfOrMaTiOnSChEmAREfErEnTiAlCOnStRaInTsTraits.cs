/*
 * Constants for [INFORMATION_SCHEMA].[REFERENTIAL_CONSTRAINTS]: name parts, ID, type code, four
 * false flags and nine 1-based column positions.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Traits for table or view [INFORMATION_SCHEMA].[REFERENTIAL_CONSTRAINTS]
    /// </summary>
    public static class INfOrMaTiOnSChEmAREfErEnTiAlCOnStRaInTsTraits
    {
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[REFERENTIAL_CONSTRAINTS]";
        public const int ID = -391819058;
        public const string SCHEMA = "INFORMATION_SCHEMA";
        public const string NAME = "REFERENTIAL_CONSTRAINTS";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 3 name the constraint itself.
        /// </summary>
        public const int CONSTRAINT_CATALOG_COLUMN_ID = 1;
        public const int CONSTRAINT_SCHEMA_COLUMN_ID = 2;
        public const int CONSTRAINT_NAME_COLUMN_ID = 3;
        /// <summary>
        /// Positions 4 to 6 repeat the catalog, schema and name pattern with a UNIQUE_ prefix.
        /// </summary>
        public const int UNIQUE_CONSTRAINT_CATALOG_COLUMN_ID = 4;
        public const int UNIQUE_CONSTRAINT_SCHEMA_COLUMN_ID = 5;
        public const int UNIQUE_CONSTRAINT_NAME_COLUMN_ID = 6;
        public const int MATCH_OPTION_COLUMN_ID = 7;
        public const int UPDATE_RULE_COLUMN_ID = 8;
        /// <summary>
        /// This is the last column, so the view has 9 positions.
        /// </summary>
        public const int DELETE_RULE_COLUMN_ID = 9;

    }
}
