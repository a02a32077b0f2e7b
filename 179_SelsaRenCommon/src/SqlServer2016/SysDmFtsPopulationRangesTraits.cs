/*
 * Constants for [sys].[dm_fts_population_ranges], type "V": its full bracketed name, schema, name,
 * four false flags and six column ids.
 */
using System.Data.Common;

namespace SelsaRen.Common.SqlServer2016
{
    public static class SysDmFtsPopulationRangesTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_population_ranges]";
        public const int ID = -174643308;

        #region SchemaTable Traits
        public const string SCHEMA = "sys";
        public const string NAME = "dm_fts_population_ranges";
        public const string TYPE = "V";
        
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        #endregion

        #region ColumnColumn Traits
        /// <summary>
        /// MEMORY_ADDRESS is id 1 here but id 4 in the index population traits and 2 in the memory
        /// buffers traits, so each class's own constant must be used.
        /// </summary>
        public const int MEMORY_ADDRESS_COLUMN_ID = 1;

        public const int PARENT_MEMORY_ADDRESS_COLUMN_ID = 2;

        public const int IS_RETRY_COLUMN_ID = 3;

        public const int SESSION_ID_COLUMN_ID = 4;

        public const int PROCESSED_ROW_COUNT_COLUMN_ID = 5;

        public const int ERROR_COUNT_COLUMN_ID = 6;
        #endregion
        
    }
}
