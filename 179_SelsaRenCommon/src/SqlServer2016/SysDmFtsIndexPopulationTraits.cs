/*
 * Constants for the [sys].[dm_fts_index_population] entry, whose TYPE is "V", and the ids of its
 * nineteen columns, numbered 1 to 19 in order. Several columns come as a code followed at the next
 * id by its description.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmFtsIndexPopulationTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_index_population]";
        /// <summary>
        /// Compile-time constant: callers that reference it get the value copied in, so a change
        /// reaches them only after they are rebuilt.
        /// </summary>
        public const int ID = -596959306;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_index_population";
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

        public const int MEMORY_ADDRESS_COLUMN_ID = 4;

        /// <summary>
        /// Code column at 5 is paired with its description at 6; the same code-then-description
        /// pattern repeats at 11/12, 13/14 and 16/17.
        /// </summary>
        public const int POPULATION_TYPE_COLUMN_ID = 5;

        public const int POPULATION_TYPE_DESCRIPTION_COLUMN_ID = 6;

        public const int IS_CLUSTERED_INDEX_SCAN_COLUMN_ID = 7;

        public const int RANGE_COUNT_COLUMN_ID = 8;

        public const int COMPLETED_RANGE_COUNT_COLUMN_ID = 9;

        public const int OUTSTANDING_BATCH_COUNT_COLUMN_ID = 10;

        public const int STATUS_COLUMN_ID = 11;

        public const int STATUS_DESCRIPTION_COLUMN_ID = 12;

        public const int COMPLETION_TYPE_COLUMN_ID = 13;

        public const int COMPLETION_TYPE_DESCRIPTION_COLUMN_ID = 14;

        public const int WORKER_COUNT_COLUMN_ID = 15;

        public const int QUEUED_POPULATION_TYPE_COLUMN_ID = 16;

        public const int QUEUED_POPULATION_TYPE_DESCRIPTION_COLUMN_ID = 17;

        public const int START_TIME_COLUMN_ID = 18;

        public const int INCREMENTAL_TIMESTAMP_COLUMN_ID = 19;
        #endregion
        
    }
}
