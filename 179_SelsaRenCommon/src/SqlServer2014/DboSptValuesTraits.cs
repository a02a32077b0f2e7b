/*
 * Holds compile-time constants for the view [dbo].[spt_values]: its quoted full name, the schema
 * "dbo" rather than "sys", name, type code, object id, kind flags, and the 1-based ordinals of its
 * six columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class DboSptValuesTraits
    {
        public const string FULL_NAME = "[dbo].[spt_values]";
        /// <summary>
        /// This ID is positive, unlike the negative ids in the sys view classes above.
        /// </summary>
        public const int ID = 1467152272;
        public const string SCHEMA = "dbo";
        public const string NAME = "spt_values";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        // Columns:
        public const int NAME_COLUMN_ID = 1;
        public const int NUMBER_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int LOW_COLUMN_ID = 4;
        public const int HIGH_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
    }
}
