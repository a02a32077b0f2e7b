/*
 * This file is generated, do not manually modify.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// Compile-time description of [INFORMATION_SCHEMA].[KEY_COLUMN_USAGE] with eight column
    /// ordinals, numbered 1 to 8.
    /// </summary>
    public static class InformationSchemaKeyColumnUsageTraits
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
        /// Constraint name parts lead at 1 to 3 and table and column parts follow at 4 to 7, the
        /// reverse of the layout in InformationSchemaConstraintColumnUsageTraits.
        /// </summary>
        public const int CONSTRAINT_CATALOG_COLUMN_ID = 1;
        public const int CONSTRAINT_SCHEMA_COLUMN_ID = 2;
        public const int CONSTRAINT_NAME_COLUMN_ID = 3;
        public const int TABLE_CATALOG_COLUMN_ID = 4;
        public const int TABLE_SCHEMA_COLUMN_ID = 5;
        public const int TABLE_NAME_COLUMN_ID = 6;
        public const int COLUMN_NAME_COLUMN_ID = 7;
        /// <summary>
        /// ORDINAL_POSITION is 8 here but 5 in InformationSchemaColumnsTraits and 4 in
        /// InformationSchemaParametersTraits.
        /// </summary>
        public const int ORDINAL_POSITION_COLUMN_ID = 8;
    }
}
