/*
 * Constants for [INFORMATION_SCHEMA].[KEY_COLUMN_USAGE]: its quoted full name, ID, schema, name,
 * type code, four false flags and eight 1-based column positions.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Traits for table or view [INFORMATION_SCHEMA].[KEY_COLUMN_USAGE]
    /// </summary>
    public static class INfOrMaTiOnSChEmAKEyCOlUmNUsAgETraits
    {
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[KEY_COLUMN_USAGE]";
        public const int ID = -784887024;
        public const string SCHEMA = "INFORMATION_SCHEMA";
        public const string NAME = "KEY_COLUMN_USAGE";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions 1 to 3 hold the constraint name parts, and 4 to 6 hold the table name parts.
        /// </summary>
        public const int CONSTRAINT_CATALOG_COLUMN_ID = 1;
        public const int CONSTRAINT_SCHEMA_COLUMN_ID = 2;
        public const int CONSTRAINT_NAME_COLUMN_ID = 3;
        public const int TABLE_CATALOG_COLUMN_ID = 4;
        public const int TABLE_SCHEMA_COLUMN_ID = 5;
        public const int TABLE_NAME_COLUMN_ID = 6;
        public const int COLUMN_NAME_COLUMN_ID = 7;
        /// <summary>
        /// This is the position of the ORDINAL_POSITION column itself, 8, and not a value read from
        /// it.
        /// </summary>
        public const int ORDINAL_POSITION_COLUMN_ID = 8;

    }
}
