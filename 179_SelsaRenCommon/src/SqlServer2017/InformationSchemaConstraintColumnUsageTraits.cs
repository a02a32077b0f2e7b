/*
 * This file is generated, do not manually modify.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// Compile-time description of [INFORMATION_SCHEMA].[CONSTRAINT_COLUMN_USAGE] with seven column
    /// ordinals, numbered 1 to 7.
    /// </summary>
    public static class InformationSchemaConstraintColumnUsageTraits
    {
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[CONSTRAINT_COLUMN_USAGE]";
        public const int ID = -595902434;
        public const string SCHEMA = "INFORMATION_SCHEMA";
        public const string NAME = "CONSTRAINT_COLUMN_USAGE";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int TABLE_CATALOG_COLUMN_ID = 1;
        public const int TABLE_SCHEMA_COLUMN_ID = 2;
        public const int TABLE_NAME_COLUMN_ID = 3;
        public const int COLUMN_NAME_COLUMN_ID = 4;
        /// <summary>
        /// The constraint name parts come last here, 5 to 7, whereas
        /// InformationSchemaKeyColumnUsageTraits puts them first at 1 to 3; the same names have
        /// different values in the two classes.
        /// </summary>
        public const int CONSTRAINT_CATALOG_COLUMN_ID = 5;
        public const int CONSTRAINT_SCHEMA_COLUMN_ID = 6;
        public const int CONSTRAINT_NAME_COLUMN_ID = 7;
    }
}
