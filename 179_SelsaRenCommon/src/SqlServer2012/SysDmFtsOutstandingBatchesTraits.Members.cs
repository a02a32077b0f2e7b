/*
 * Constants for the dm_fts_outstanding_batches view: its names, type code, four flags and thirteen
 * column positions. Nothing here is computed at run time.
 */
namespace SelsaRen.Common.SqlServer2012
{
    // Generated from [sys].[dm_fts_outstanding_batches]
    public static class SysDmFtsOutstandingBatchesTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_outstanding_batches]";
        /// <summary>
        /// As a const, this number is copied into each calling assembly when that assembly
        /// compiles, so a change here reaches callers only after they are rebuilt.
        /// </summary>
        public const int ID = -968503520;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_outstanding_batches";
        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        public const int DATABASE_ID_COLUMN_ID = 1;
        public const int CATALOG_ID_COLUMN_ID = 2;
        public const int TABLE_ID_COLUMN_ID = 3;
        public const int BATCH_ID_COLUMN_ID = 4;
        public const int MEMORY_ADDRESS_COLUMN_ID = 5;
        public const int CRAWL_MEMORY_ADDRESS_COLUMN_ID = 6;
        public const int MEMREGION_MEMORY_ADDRESS_COLUMN_ID = 7;
        public const int HR_BATCH_COLUMN_ID = 8;
        public const int IS_RETRY_BATCH_COLUMN_ID = 9;
        public const int RETRY_HINTS_COLUMN_ID = 10;
        /// <summary>
        /// Each description column comes right after its source column, here 10 then 11.
        /// </summary>
        public const int RETRY_HINTS_DESCRIPTION_COLUMN_ID = 11;
        public const int DOC_FAILED_COLUMN_ID = 12;
        public const int BATCH_TIMESTAMP_COLUMN_ID = 13;
    }
}
