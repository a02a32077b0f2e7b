/*
 * Supplies constants for the INFORMATION_SCHEMA.TABLE_CONSTRAINTS view, which has nine column
 * ordinals. The constraint identifier is at 1 to 3, the table identifier at 4 to 6, and the
 * constraint type and deferral fields at 7 to 9.
 */
namespace SelsaRen.Common.SqlServer2014
{
    public static class InformationSchemaTableConstraintsTraits
    {    
        public const string FULL_NAME = "[INFORMATION_SCHEMA].[TABLE_CONSTRAINTS]";
        public const int ID = -806458395;
        public const string SCHEMA = "INFORMATION_SCHEMA";
        public const string NAME = "TABLE_CONSTRAINTS";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;  
        
        public const int CONSTRAINT_CATALOG_COLUMN_ID = 1;
        public const int CONSTRAINT_SCHEMA_COLUMN_ID = 2;
        public const int CONSTRAINT_NAME_COLUMN_ID = 3;
        public const int TABLE_CATALOG_COLUMN_ID = 4;
        public const int TABLE_SCHEMA_COLUMN_ID = 5;
        public const int TABLE_NAME_COLUMN_ID = 6;
        public const int CONSTRAINT_TYPE_COLUMN_ID = 7;
        /// <summary>
        /// IS_DEFERRABLE is 8 here but 7 in the DOMAIN_CONSTRAINTS traits, because CONSTRAINT_TYPE
        /// occupies 7.
        /// </summary>
        public const int IS_DEFERRABLE_COLUMN_ID = 8;
        public const int INITIALLY_DEFERRED_COLUMN_ID = 9;
    }
}
