/*
 * Gives [dbo].[SYSREMOTE_INDEXES] a bracket-quoted name, an ID, schema and name strings, type code
 * "S", four kind flags and ordinals 1 through 24 for its columns, all as constants with no
 * behaviour.
 */
namespace SelsaRen.Common.SqlServer2000
{
    public static class DboSysremoteIndexesTraits
    {
        /// <summary>
        /// Matches "[" + SCHEMA + "].[" + NAME + "]"; none of the three is derived from the others,
        /// so a rename must touch all of them.
        /// </summary>
        public const string FULL_NAME = "[dbo].[SYSREMOTE_INDEXES]";
        public const int ID = 1810105489;
        public const string SCHEMA = "dbo";
        public const string NAME = "SYSREMOTE_INDEXES";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;

        public const int TABLE_CATALOG_COLUMN_ID = 1;
        public const int TABLE_SCHEMA_COLUMN_ID = 2;
        public const int TABLE_NAME_COLUMN_ID = 3;
        public const int INDEX_CATALOG_COLUMN_ID = 4;
        public const int INDEX_SCHEMA_COLUMN_ID = 5;
        public const int INDEX_NAME_COLUMN_ID = 6;
        public const int PRIMARY_KEY_COLUMN_ID = 7;
        public const int UNIQUE_COLUMN_ID = 8;
        public const int CLUSTERED_COLUMN_ID = 9;
        /// <summary>
        /// TYPE_COLUMN_ID (10) is a column ordinal and has no link to the TYPE object code.
        /// </summary>
        public const int TYPE_COLUMN_ID = 10;
        public const int FILL_FACTOR_COLUMN_ID = 11;
        public const int INITIAL_SIZE_COLUMN_ID = 12;
        public const int NULLS_COLUMN_ID = 13;
        public const int SORT_BOOKMARKS_COLUMN_ID = 14;
        public const int AUTO_UPDATE_COLUMN_ID = 15;
        public const int NULL_COLLATION_COLUMN_ID = 16;
        public const int ORDINAL_POSITION_COLUMN_ID = 17;
        public const int COLUMN_NAME_COLUMN_ID = 18;
        public const int COLUMN_GUID_COLUMN_ID = 19;
        public const int COLUMN_PROPID_COLUMN_ID = 20;
        public const int COLLATION_COLUMN_ID = 21;
        public const int CARDINALITY_COLUMN_ID = 22;
        public const int PAGES_COLUMN_ID = 23;
        /// <summary>
        /// Ordinal 24 is the highest and the sequence has no gaps, so there are 24 columns.
        /// </summary>
        public const int FILTER_CONDITION_COLUMN_ID = 24;
    }
}
