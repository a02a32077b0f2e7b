/*
 * This file is generated, do not manually modify.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// Compile-time description of [INFORMATION_SCHEMA].[CHECK_CONSTRAINTS] with four column
    /// ordinals, numbered 1 to 4.
    /// </summary>
    public static class InformationSchemaCheckConstraintsTraits
    {
        /// <summary>
        /// SCHEMA and NAME are bracket-quoted and joined exactly as written, so FULL_NAME keeps
        /// their uppercase.
        /// </summary>
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[CHECK_CONSTRAINTS]";
        public const int ID = -266402733;
        public const string SCHEMA = "INFORMATION_SCHEMA";
        public const string NAME = "CHECK_CONSTRAINTS";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int CONSTRAINT_CATALOG_COLUMN_ID = 1;
        public const int CONSTRAINT_SCHEMA_COLUMN_ID = 2;
        public const int CONSTRAINT_NAME_COLUMN_ID = 3;
        public const int CHECK_CLAUSE_COLUMN_ID = 4;
    }
}
