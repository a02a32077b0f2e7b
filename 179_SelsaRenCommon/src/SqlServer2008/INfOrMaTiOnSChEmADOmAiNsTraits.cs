/*
 * Constants for [INFORMATION_SCHEMA].[DOMAINS]: identity values, four false kind flags and 17
 * column positions. Each member is a const, so the compiler copies its value into every assembly
 * that uses it. An edit reaches those callers only after they are rebuilt.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Traits for table or view [INFORMATION_SCHEMA].[DOMAINS]
    /// </summary>
    public static class INfOrMaTiOnSChEmADOmAiNsTraits
    {
        /// <summary>
        /// Built from SCHEMA and NAME, each wrapped in square brackets and joined by a dot.
        /// </summary>
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[DOMAINS]";
        public const int ID = -1013821813;
        public const string SCHEMA = "INFORMATION_SCHEMA";
        public const string NAME = "DOMAINS";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Numbering is 1-based and contiguous up to 17, so a zero-based index is one less;
        /// DATA_TYPE_COLUMN_ID 4 becomes index 3.
        /// </summary>
        public const int DOMAIN_CATALOG_COLUMN_ID = 1;
        public const int DOMAIN_SCHEMA_COLUMN_ID = 2;
        public const int DOMAIN_NAME_COLUMN_ID = 3;
        public const int DATA_TYPE_COLUMN_ID = 4;
        public const int CHARACTER_MAXIMUM_LENGTH_COLUMN_ID = 5;
        public const int CHARACTER_OCTET_LENGTH_COLUMN_ID = 6;
        public const int COLLATION_CATALOG_COLUMN_ID = 7;
        /// <summary>
        /// Collation positions 7 to 9 come before character-set positions 10 to 12.
        /// </summary>
        public const int COLLATION_SCHEMA_COLUMN_ID = 8;
        public const int COLLATION_NAME_COLUMN_ID = 9;
        public const int CHARACTER_SET_CATALOG_COLUMN_ID = 10;
        public const int CHARACTER_SET_SCHEMA_COLUMN_ID = 11;
        public const int CHARACTER_SET_NAME_COLUMN_ID = 12;
        public const int NUMERIC_PRECISION_COLUMN_ID = 13;
        public const int NUMERIC_PRECISION_RADIX_COLUMN_ID = 14;
        public const int NUMERIC_SCALE_COLUMN_ID = 15;
        public const int DATETIME_PRECISION_COLUMN_ID = 16;
        public const int DOMAIN_DEFAULT_COLUMN_ID = 17;

    }
}
