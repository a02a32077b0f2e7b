/*
 * Describes sys.dm_sql_referencing_entities, type code IF, with identity constants and six column
 * numbers from 1 to 6.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmSqlReferencingEntitiesTraits
    {
        // Fields

        public const string FULL_NAME = "[sys].[dm_sql_referencing_entities]";
        public const int ID = -686951493;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_sql_referencing_entities";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int REFERENCING_SCHEMA_NAME_COLUMN_ID = 1;
        public const int REFERENCING_ENTITY_NAME_COLUMN_ID = 2;
        public const int REFERENCING_ID_COLUMN_ID = 3;
        public const int REFERENCING_CLASS_COLUMN_ID = 4;
        public const int REFERENCING_CLASS_DESC_COLUMN_ID = 5;
        /// <summary>
        /// IS_CALLER_DEPENDENT is column 6 here and 11 in the referenced-entities traits, so the
        /// two results do not share numbering.
        /// </summary>
        public const int IS_CALLER_DEPENDENT_COLUMN_ID = 6;
    }
}
