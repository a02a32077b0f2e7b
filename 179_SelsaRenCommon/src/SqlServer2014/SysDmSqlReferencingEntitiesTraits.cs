/*
 * Constants for the referencing entities object, also typed "IF", with six column ids numbered 1
 * to 6.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_sql_referencing_entitiesTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmSqlReferencingEntitiesTraits
    {
        public const string FULL_NAME = "[sys].[dm_sql_referencing_entities]";
        public const int ID = -686951493;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_sql_referencing_entities";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// Schema name, entity name, id, class and class description come in that order as columns
        /// 1 to 5.
        /// </summary>
        public const int REFERENCING_SCHEMA_NAME_COLUMN_ID = 1;
        public const int REFERENCING_ENTITY_NAME_COLUMN_ID = 2;
        public const int REFERENCING_ID_COLUMN_ID = 3;
        public const int REFERENCING_CLASS_COLUMN_ID = 4;
        public const int REFERENCING_CLASS_DESC_COLUMN_ID = 5;
        /// <summary>
        /// IS_CALLER_DEPENDENT is 6 here but 11 in the referenced entities traits class.
        /// </summary>
        public const int IS_CALLER_DEPENDENT_COLUMN_ID = 6;
    }
}
