/*
 * Constants naming [sys].[dm_fts_outstanding_batches] and giving the 1-based ids of its thirteen
 * columns. Ids 1 to 3 carry database, catalog and table ids in the same order as in the index
 * population and semantic similarity population traits.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmFtsOutstandingBatchesTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_outstanding_batches]";
        public const int ID = -968503520;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_outstanding_batches";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        public const int DATABASE_ID_COLUMN_ID = 1;

        public const int CATALOG_ID_COLUMN_ID = 2;

        public const int TABLE_ID_COLUMN_ID = 3;

        public const int BATCH_ID_COLUMN_ID = 4;

        /// <summary>
        /// Three memory address columns follow one another at ids 5, 6 and 7.
        /// </summary>
        public const int MEMORY_ADDRESS_COLUMN_ID = 5;

        public const int CRAWL_MEMORY_ADDRESS_COLUMN_ID = 6;

        public const int MEMREGION_MEMORY_ADDRESS_COLUMN_ID = 7;

        public const int HR_BATCH_COLUMN_ID = 8;

        public const int IS_RETRY_BATCH_COLUMN_ID = 9;

        public const int RETRY_HINTS_COLUMN_ID = 10;

        /// <summary>
        /// Retry hints code at 10 is followed by its description at 11, the code-then-description
        /// layout used across these traits.
        /// </summary>
        public const int RETRY_HINTS_DESCRIPTION_COLUMN_ID = 11;

        public const int DOC_FAILED_COLUMN_ID = 12;

        public const int BATCH_TIMESTAMP_COLUMN_ID = 13;
        #endregion
        
    }
}
