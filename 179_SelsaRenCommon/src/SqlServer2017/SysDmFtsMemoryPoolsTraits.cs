/*
 * Constants for the view [sys].[dm_fts_memory_pools]: its bracketed and split names, type "V",
 * four false flags and five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmFtsMemoryPoolsTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_memory_pools]";

        public const int ID = -231667132;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_fts_memory_pools";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        public const Int32 POOL_ID_COLUMN_ID = 1;

        public const Int32 BUFFER_SIZE_COLUMN_ID = 2;

        /// <summary>
        /// The buffer limits are adjacent, MIN at 3 and MAX at 4, between BUFFER_SIZE at 2 and
        /// BUFFER_COUNT at 5.
        /// </summary>
        public const Int32 MIN_BUFFER_LIMIT_COLUMN_ID = 3;

        public const Int32 MAX_BUFFER_LIMIT_COLUMN_ID = 4;

        public const Int32 BUFFER_COUNT_COLUMN_ID = 5;
    }
}
