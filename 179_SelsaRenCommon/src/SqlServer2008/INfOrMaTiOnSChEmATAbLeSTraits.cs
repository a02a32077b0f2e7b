/*
 * Constants for [INFORMATION_SCHEMA].[TABLES]: full name, ID, schema, name, type code, four false
 * flags and four column positions.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Traits for table or view [INFORMATION_SCHEMA].[TABLES]
    /// </summary>
    public static class INfOrMaTiOnSChEmATAbLeSTraits
    {
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[TABLES]";
        public const int ID = -157756449;
        public const string SCHEMA = "INFORMATION_SCHEMA";
        public const string NAME = "TABLES";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions run from 1 to 4, with TABLE_TYPE last.
        /// </summary>
        public const int TABLE_CATALOG_COLUMN_ID = 1;
        public const int TABLE_SCHEMA_COLUMN_ID = 2;
        public const int TABLE_NAME_COLUMN_ID = 3;
        public const int TABLE_TYPE_COLUMN_ID = 4;

    }
}
