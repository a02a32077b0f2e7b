/*
 * Constants for a seven-column system object of type IF: its quoted and bare names, a fixed id,
 * ordinals 1 to 7, the type code and four flags, all const and inlined into callers.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmLogpoolmgrFreepoolsTraits
    {
        public const string FULL_NAME = "[sys].[dm_logpoolmgr_freepools]";
        public const int ID = -607142222;

        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
        /// <summary>
        /// Ordinals after the shared pair of database 1 and recovery unit 2 are specific to this
        /// object and match no sibling class.
        /// </summary>
        public const int BUFFER_SIZE_COLUMN_ID = 3;
        public const int OCCURRENCES_COLUMN_ID = 4;
        public const int FREQUENT_COLUMN_ID = 5;
        public const int WARM_COUNT_COLUMN_ID = 6;
        public const int COLD_COUNT_COLUMN_ID = 7;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_logpoolmgr_freepools";
        public const string TYPE = "IF";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
}
