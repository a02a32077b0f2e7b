/*
 * Constants for the view [sys].[dm_fts_outstanding_batches]: its names, type "V", four flags all
 * false and thirteen consecutive column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmFtsOutstandingBatchesTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_outstanding_batches]";

        public const int ID = -968503520;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_fts_outstanding_batches";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const Int32 DATABASE_ID_COLUMN_ID = 1;

        public const Int32 CATALOG_ID_COLUMN_ID = 2;

        public const Int32 TABLE_ID_COLUMN_ID = 3;

        public const Int32 BATCH_ID_COLUMN_ID = 4;

        /// <summary>
        /// Three memory-address columns run consecutively: MEMORY_ADDRESS at 5,
        /// CRAWL_MEMORY_ADDRESS at 6 and MEMREGION_MEMORY_ADDRESS at 7.
        /// </summary>
        public const Int32 MEMORY_ADDRESS_COLUMN_ID = 5;

        public const Int32 CRAWL_MEMORY_ADDRESS_COLUMN_ID = 6;

        public const Int32 MEMREGION_MEMORY_ADDRESS_COLUMN_ID = 7;

        public const Int32 HR_BATCH_COLUMN_ID = 8;

        public const Int32 IS_RETRY_BATCH_COLUMN_ID = 9;

        /// <summary>
        /// RETRY_HINTS at 10 is followed by RETRY_HINTS_DESCRIPTION at 11, the same
        /// code-then-description layout used in the population classes.
        /// </summary>
        public const Int32 RETRY_HINTS_COLUMN_ID = 10;

        public const Int32 RETRY_HINTS_DESCRIPTION_COLUMN_ID = 11;

        public const Int32 DOC_FAILED_COLUMN_ID = 12;

        public const Int32 BATCH_TIMESTAMP_COLUMN_ID = 13;
    }
}
