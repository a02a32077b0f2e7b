/*
 * Holds compile-time constants for the view [INFORMATION_SCHEMA].[CHECK_CONSTRAINTS]: its quoted
 * full name, schema, name, type code, object id, kind flags, and the 1-based ordinals of its four
 * columns.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class InformationSchemaCheckConstraintsTraits
    {
        /// <summary>
        /// The name parts keep their upper-case spelling here, and FULL_NAME still brackets SCHEMA
        /// and NAME in the same way as the other classes.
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

        // Columns:
        public const int CONSTRAINT_CATALOG_COLUMN_ID = 1;
        public const int CONSTRAINT_SCHEMA_COLUMN_ID = 2;
        public const int CONSTRAINT_NAME_COLUMN_ID = 3;
        public const int CHECK_CLAUSE_COLUMN_ID = 4;
    }
}
