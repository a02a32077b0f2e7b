/*
 * Constants for [INFORMATION_SCHEMA].[PARAMETERS]: identity values plus 29 column positions
 * numbered from 1. The class has no methods or state. Callers read these values directly, and
 * because each is a const, the compiler inlines it into their code.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Traits for table or view [INFORMATION_SCHEMA].[PARAMETERS]
    /// </summary>
    public static class INfOrMaTiOnSChEmAPArAmEtErSTraits
    {
        /// <summary>
        /// Bracket-quoted schema and name, matching SCHEMA and NAME below.
        /// </summary>
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[PARAMETERS]";
        public const int ID = -435799990;
        public const string SCHEMA = "INFORMATION_SCHEMA";
        public const string NAME = "PARAMETERS";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Numbering is contiguous from 1 to 29 in declared order.
        /// </summary>
        public const int SPECIFIC_CATALOG_COLUMN_ID = 1;
        public const int SPECIFIC_SCHEMA_COLUMN_ID = 2;
        public const int SPECIFIC_NAME_COLUMN_ID = 3;
        /// <summary>
        /// Here ORDINAL_POSITION sits at 4, while in the KEY_COLUMN_USAGE class it sits at 8.
        /// Same-named constants differ between classes, so always qualify them with the class name.
        /// </summary>
        public const int ORDINAL_POSITION_COLUMN_ID = 4;
        public const int PARAMETER_MODE_COLUMN_ID = 5;
        public const int IS_RESULT_COLUMN_ID = 6;
        public const int AS_LOCATOR_COLUMN_ID = 7;
        public const int PARAMETER_NAME_COLUMN_ID = 8;
        public const int DATA_TYPE_COLUMN_ID = 9;
        /// <summary>
        /// Positions 10 to 17 hold the character-length, collation and character-set columns, with
        /// collation before character set.
        /// </summary>
        public const int CHARACTER_MAXIMUM_LENGTH_COLUMN_ID = 10;
        public const int CHARACTER_OCTET_LENGTH_COLUMN_ID = 11;
        public const int COLLATION_CATALOG_COLUMN_ID = 12;
        public const int COLLATION_SCHEMA_COLUMN_ID = 13;
        public const int COLLATION_NAME_COLUMN_ID = 14;
        public const int CHARACTER_SET_CATALOG_COLUMN_ID = 15;
        public const int CHARACTER_SET_SCHEMA_COLUMN_ID = 16;
        public const int CHARACTER_SET_NAME_COLUMN_ID = 17;
        public const int NUMERIC_PRECISION_COLUMN_ID = 18;
        public const int NUMERIC_PRECISION_RADIX_COLUMN_ID = 19;
        public const int NUMERIC_SCALE_COLUMN_ID = 20;
        public const int DATETIME_PRECISION_COLUMN_ID = 21;
        public const int INTERVAL_TYPE_COLUMN_ID = 22;
        public const int INTERVAL_PRECISION_COLUMN_ID = 23;
        public const int USER_DEFINED_TYPE_CATALOG_COLUMN_ID = 24;
        public const int USER_DEFINED_TYPE_SCHEMA_COLUMN_ID = 25;
        public const int USER_DEFINED_TYPE_NAME_COLUMN_ID = 26;
        public const int SCOPE_CATALOG_COLUMN_ID = 27;
        public const int SCOPE_SCHEMA_COLUMN_ID = 28;
        /// <summary>
        /// This is the last column. SCOPE_NAME at 29 is also the column count.
        /// </summary>
        public const int SCOPE_NAME_COLUMN_ID = 29;

    }
}
