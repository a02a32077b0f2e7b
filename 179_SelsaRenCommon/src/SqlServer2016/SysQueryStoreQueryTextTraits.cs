/*
 * Supplies constants for [sys].[query_store_query_text]: its names, an ID, the type code "V", four
 * false flags, and five column positions from 1 to 5.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysQueryStoreQueryTextTraits
    {
        public const string FULL_NAME = "[sys].[query_store_query_text]";
        public const int ID = -539;
        public const string SCHEMA = "sys";
        public const string NAME = "query_store_query_text";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// QUERY_TEXT_ID_COLUMN_ID is 1 here but 2 in SysQueryStoreQueryTraits, so positions are
        /// not shared between views.
        /// </summary>
        public const int QUERY_TEXT_ID_COLUMN_ID = 1;
        public const int QUERY_SQL_TEXT_COLUMN_ID = 2;
        public const int STATEMENT_SQL_HANDLE_COLUMN_ID = 3;
        public const int IS_PART_OF_ENCRYPTED_MODULE_COLUMN_ID = 4;
        public const int HAS_RESTRICTED_TEXT_COLUMN_ID = 5;
    }
}
