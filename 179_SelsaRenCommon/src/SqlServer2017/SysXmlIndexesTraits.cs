/*
 * Supplies constants for the SQL Server catalog view sys.xml_indexes: its bracket-quoted full
 * name, schema and view name, identifier -398, type code V, four flags all false, and 1-based
 * ordinals for its 26 columns in declaration order. As const fields, they are inlined into each
 * consumer at compile time, so renumbering here needs those consumers rebuilt.
 */
namespace SelsaRen.Common.SqlServer2017
{
    /// <summary>
    /// 
    /// Documentation:
    /// https://learn.microsoft.com/en-us/sql/relational-databases/system-catalog-views/sys-xml-indexes-transact-sql?view=sql-server-ver16
    /// 
    /// Each row describes an XML index. The view contains the same columns as sys.indexes with additional columns that are specific to XML indexes.
    /// </summary>
    public static class SysXmlIndexesTraits
    {
        public const string FULL_NAME = "[sys].[xml_indexes]";
        /// <summary>
        /// ID -398 belongs to the view. OBJECT_ID_COLUMN_ID (1) and INDEX_ID_COLUMN_ID (3) are
        /// column positions and have no link to it.
        /// </summary>
        public const int ID = -398;
        public const string SCHEMA = "sys";
        public const string NAME = "xml_indexes";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        public const int OBJECT_ID_COLUMN_ID = 1;
        public const int NAME_COLUMN_ID = 2;
        public const int INDEX_ID_COLUMN_ID = 3;
        public const int TYPE_COLUMN_ID = 4;
        public const int TYPE_DESC_COLUMN_ID = 5;
        public const int IS_UNIQUE_COLUMN_ID = 6;
        public const int DATA_SPACE_ID_COLUMN_ID = 7;
        public const int IGNORE_DUP_KEY_COLUMN_ID = 8;
        public const int IS_PRIMARY_KEY_COLUMN_ID = 9;
        public const int IS_UNIQUE_CONSTRAINT_COLUMN_ID = 10;
        public const int FILL_FACTOR_COLUMN_ID = 11;
        public const int IS_PADDED_COLUMN_ID = 12;
        public const int IS_DISABLED_COLUMN_ID = 13;
        public const int IS_HYPOTHETICAL_COLUMN_ID = 14;
        public const int IS_IGNORED_IN_OPTIMIZATION_COLUMN_ID = 15;
        public const int ALLOW_ROW_LOCKS_COLUMN_ID = 16;
        public const int ALLOW_PAGE_LOCKS_COLUMN_ID = 17;
        public const int USING_XML_INDEX_ID_COLUMN_ID = 18;
        public const int SECONDARY_TYPE_COLUMN_ID = 19;
        public const int SECONDARY_TYPE_DESC_COLUMN_ID = 20;
        public const int HAS_FILTER_COLUMN_ID = 21;
        public const int FILTER_DEFINITION_COLUMN_ID = 22;
        public const int XML_INDEX_TYPE_COLUMN_ID = 23;
        /// <summary>
        /// XML_INDEX_TYPE_DESCRIPTION spells out the word that TYPE_DESC and SECONDARY_TYPE_DESC
        /// shorten, so a search for _DESC_COLUMN_ID alone misses it.
        /// </summary>
        public const int XML_INDEX_TYPE_DESCRIPTION_COLUMN_ID = 24;
        public const int PATH_ID_COLUMN_ID = 25;
        /// <summary>
        /// AUTO_CREATED, at 26, is the highest ordinal in this class.
        /// </summary>
        public const int AUTO_CREATED_COLUMN_ID = 26;
    }
}
