/*
 * Constants for the view [sys].[dm_fts_memory_buffers]: its names, type "V", four false flags and
 * seven column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmFtsMemoryBuffersTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_memory_buffers]";

        public const int ID = -599325421;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_fts_memory_buffers";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// POOL_ID is ordinal 1 here, as in SysDmFtsMemoryPoolsTraits; it is the only column name
        /// the two classes share.
        /// </summary>
        public const Int32 POOL_ID_COLUMN_ID = 1;

        public const Int32 MEMORY_ADDRESS_COLUMN_ID = 2;

        public const Int32 NAME_COLUMN_ID = 3;

        public const Int32 IS_FREE_COLUMN_ID = 4;

        public const Int32 ROW_COUNT_COLUMN_ID = 5;

        public const Int32 BYTES_USED_COLUMN_ID = 6;

        public const Int32 PERCENT_USED_COLUMN_ID = 7;
    }
}
