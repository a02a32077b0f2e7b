/*
 * Constants for [dbo].[spt_values] in the dbo schema, including six column ordinals.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class DboSptValuesTraits
    {
        public const string FULL_NAME = "[dbo].[spt_values]";
        public const int ID = 279672044;
        public const string SCHEMA = "dbo";
        public const string NAME = "spt_values";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int NAME_COLUMN_ID = 1;
        public const int NUMBER_COLUMN_ID = 2;
        /// <summary>
        /// TYPE_COLUMN_ID is the ordinal of a column named type. It is separate from the
        /// class-level TYPE code "V" above.
        /// </summary>
        public const int TYPE_COLUMN_ID = 3;
        public const int LOW_COLUMN_ID = 4;
        public const int HIGH_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
    } //class
} //namespace
