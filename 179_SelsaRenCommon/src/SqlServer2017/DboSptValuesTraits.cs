/*
 * This file is generated, do not manually modify.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// Compile-time description of the [dbo].[spt_values] view with six column ordinals, numbered 1
    /// to 6 without gaps.
    /// </summary>
    public static class DboSptValuesTraits
    {
        public const string FULL_NAME = "[dbo].[spt_values]";
        public const int ID = 1787153412;
        public const string SCHEMA = "dbo";
        public const string NAME = "spt_values";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// NAME_COLUMN_ID and TYPE_COLUMN_ID are column ordinals, 1 and 3, and are unrelated to the
        /// NAME and TYPE string constants above that describe the view itself.
        /// </summary>
        public const int NAME_COLUMN_ID = 1;
        public const int NUMBER_COLUMN_ID = 2;
        public const int TYPE_COLUMN_ID = 3;
        public const int LOW_COLUMN_ID = 4;
        public const int HIGH_COLUMN_ID = 5;
        public const int STATUS_COLUMN_ID = 6;
    }
}
