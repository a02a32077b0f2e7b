/*
 * Constants for the view [sys].[dm_fts_population_ranges]: its names, type "V", four false flags
 * and six 1-based column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmFtsPopulationRangesTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_population_ranges]";

        public const int ID = -174643308;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_fts_population_ranges";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The two address columns lead at 1 and 2, so SESSION_ID lands at 4 rather than at the 1
        /// it has in SysDmExecSessionsTraits.
        /// </summary>
        public const Int32 MEMORY_ADDRESS_COLUMN_ID = 1;

        public const Int32 PARENT_MEMORY_ADDRESS_COLUMN_ID = 2;

        public const Int32 IS_RETRY_COLUMN_ID = 3;

        public const Int32 SESSION_ID_COLUMN_ID = 4;

        public const Int32 PROCESSED_ROW_COUNT_COLUMN_ID = 5;

        public const Int32 ERROR_COUNT_COLUMN_ID = 6;
    }
}
