/*
 * Constant identity of [sys].[syssqlguides] (object id 96, type code "S", all flags true) and the
 * ordinals of its ten columns.
 */
namespace SelsaRen.Common.SqlServer2016
{
    public static class SysSyssqlguidesTraits
    {
        public const string FULL_NAME    = "[sys].[syssqlguides]";
        public const int ID              = 96;
        public const string SCHEMA       = "sys";
        public const string NAME         = "syssqlguides";
        public const string TYPE         = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE        = true;
        public const bool IS_FAKE_TABLE   = true;
        public const bool IS_TABLE_FUNCTION = true;

        /// <summary>
        /// Ordinals follow declaration order from ID at 1 to PARAMORHINTTEXT at 10. The two text
        /// columns sit last, after the CREATED and MODIFIED pair at 7 and 8.
        /// </summary>
        public const int ID_COLUMN_ID        = 1;
        public const int NAME_COLUMN_ID      = 2;
        public const int SCOPETYPE_COLUMN_ID = 3;
        public const int SCOPEID_COLUMN_ID   = 4;
        public const int HASH_COLUMN_ID      = 5;
        public const int STATUS_COLUMN_ID    = 6;
        public const int CREATED_COLUMN_ID   = 7;
        public const int MODIFIED_COLUMN_ID  = 8;
        public const int BATCHTEXT_COLUMN_ID = 9;
        public const int PARAMORHINTTEXT_COLUMN_ID = 10;
    }
}
