/*
 * Describes [INFORMATION_SCHEMA].[CHECK_CONSTRAINTS] with constants: bracketed full name, ID,
 * schema, name, type code "V", four kind flags and ordinals for four columns.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class InformationSchemaCheckConstraintsTraits
    {
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[CHECK_CONSTRAINTS]";
        public const int ID = 1774629365;
        /// <summary>
        /// SCHEMA here is INFORMATION_SCHEMA rather than dbo, and FULL_NAME carries it inside the
        /// first pair of brackets.
        /// </summary>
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
