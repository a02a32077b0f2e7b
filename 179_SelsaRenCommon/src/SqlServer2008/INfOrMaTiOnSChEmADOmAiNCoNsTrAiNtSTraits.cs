/*
 * Compile-time constants describing [INFORMATION_SCHEMA].[DOMAIN_CONSTRAINTS]: the bracketed full
 * name, a numeric ID, schema, name, the type code "V", four kind flags that are all false, and the
 * 1-based positions of its eight columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    /// <summary>
    /// Traits for table or view [INFORMATION_SCHEMA].[DOMAIN_CONSTRAINTS]
    /// </summary>
    public static class INfOrMaTiOnSChEmADOmAiNCoNsTrAiNtSTraits
    {
        /// <summary>
        /// Equals "[" + SCHEMA + "].[" + NAME + "]"; changing one part without the others puts them
        /// out of step.
        /// </summary>
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[DOMAIN_CONSTRAINTS]";
        public const int ID = -666781024;
        public const string SCHEMA = "INFORMATION_SCHEMA";
        public const string NAME = "DOMAIN_CONSTRAINTS";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Positions run from 1 to 8 in declared order, with no gaps.
        /// </summary>
        public const int CONSTRAINT_CATALOG_COLUMN_ID = 1;
        public const int CONSTRAINT_SCHEMA_COLUMN_ID = 2;
        public const int CONSTRAINT_NAME_COLUMN_ID = 3;
        public const int DOMAIN_CATALOG_COLUMN_ID = 4;
        public const int DOMAIN_SCHEMA_COLUMN_ID = 5;
        public const int DOMAIN_NAME_COLUMN_ID = 6;
        public const int IS_DEFERRABLE_COLUMN_ID = 7;
        public const int INITIALLY_DEFERRED_COLUMN_ID = 8;

    }
}
