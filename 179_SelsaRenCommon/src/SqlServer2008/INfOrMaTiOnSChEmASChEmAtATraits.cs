/*
 * Constants for [INFORMATION_SCHEMA].[SCHEMATA]: identity strings, ID, type code, four false flags
 * and six column positions numbered from 1.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Traits for table or view [INFORMATION_SCHEMA].[SCHEMATA]
    /// </summary>
    public static class INfOrMaTiOnSChEmASChEmAtATraits
    {
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[SCHEMATA]";
        public const int ID = -987659372;
        public const string SCHEMA = "INFORMATION_SCHEMA";
        public const string NAME = "SCHEMATA";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Unlike most classes here, numbering begins with CATALOG_NAME instead of a TABLE_ or
        /// CONSTRAINT_ prefix.
        /// </summary>
        public const int CATALOG_NAME_COLUMN_ID = 1;
        public const int SCHEMA_NAME_COLUMN_ID = 2;
        public const int SCHEMA_OWNER_COLUMN_ID = 3;
        /// <summary>
        /// Positions 4 to 6 hold the default character-set name parts.
        /// </summary>
        public const int DEFAULT_CHARACTER_SET_CATALOG_COLUMN_ID = 4;
        public const int DEFAULT_CHARACTER_SET_SCHEMA_COLUMN_ID = 5;
        public const int DEFAULT_CHARACTER_SET_NAME_COLUMN_ID = 6;

    }
}
