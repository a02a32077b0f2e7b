/*
 * Constants for the referenced entities object. Its TYPE is "IF" rather than "V", but otherwise it
 * has the same shape: name parts, four false flags and sixteen column ids from 1 to 16.
 */
using System.Diagnostics.CodeAnalysis;


namespace SelsaRen.Common.SqlServer2014
{
    /// <summary>
    /// This class is just a place holder for traits for [sys].[dm_sql_referenced_entitiesTraits].
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SysDmSqlReferencedEntitiesTraits
    {
        public const string FULL_NAME = "[sys].[dm_sql_referenced_entities]";
        public const int ID = -481970182;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_sql_referenced_entities";
        /// <summary>
        /// "IF" is the SQL Server object type code for an inline table-valued function.
        /// </summary>
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The first column is REFERENCING_MINOR_ID. The referenced-side name parts follow as
        /// columns 2 to 6, in server, database, schema, entity and minor order.
        /// </summary>
        public const int REFERENCING_MINOR_ID_COLUMN_ID = 1;
        public const int REFERENCED_SERVER_NAME_COLUMN_ID = 2;
        public const int REFERENCED_DATABASE_NAME_COLUMN_ID = 3;
        public const int REFERENCED_SCHEMA_NAME_COLUMN_ID = 4;
        public const int REFERENCED_ENTITY_NAME_COLUMN_ID = 5;
        public const int REFERENCED_MINOR_NAME_COLUMN_ID = 6;
        public const int REFERENCED_ID_COLUMN_ID = 7;
        public const int REFERENCED_MINOR_ID_COLUMN_ID = 8;
        public const int REFERENCED_CLASS_COLUMN_ID = 9;
        public const int REFERENCED_CLASS_DESC_COLUMN_ID = 10;
        public const int IS_CALLER_DEPENDENT_COLUMN_ID = 11;
        public const int IS_AMBIGUOUS_COLUMN_ID = 12;
        public const int IS_SELECTED_COLUMN_ID = 13;
        public const int IS_UPDATED_COLUMN_ID = 14;
        public const int IS_SELECT_ALL_COLUMN_ID = 15;
        /// <summary>
        /// 16 is the highest column id in this class.
        /// </summary>
        public const int IS_ALL_COLUMNS_FOUND_COLUMN_ID = 16;
    }
}
