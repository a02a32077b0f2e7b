/*
 * Constants for the view [sys].[dm_fts_fdhosts]: its names, type code "V", four flags all false,
 * and six column ordinals from 1 to 6.
 */
namespace SelsaRen.Common.SqlServer2017
{
    using System;

    public static class SysDmFtsFdhostsTraits
    {
        public const string FULL_NAME = "[sys].[dm_fts_fdhosts]";

        public const int ID = -900213070;

        public const string SCHEMA = "sys";

        public const string NAME = "dm_fts_fdhosts";

        public const string TYPE = "V";

        public const bool IS_SYSTEM_TABLE = false;

        public const bool IS_TABLE = false;

        public const bool IS_FAKE_TABLE = false;

        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The first four ordinals share the FDHOST_ prefix; MAX_THREAD at 5 and BATCH_COUNT at 6
        /// follow.
        /// </summary>
        public const Int32 FDHOST_ID_COLUMN_ID = 1;

        public const Int32 FDHOST_NAME_COLUMN_ID = 2;

        public const Int32 FDHOST_PROCESS_ID_COLUMN_ID = 3;

        public const Int32 FDHOST_TYPE_COLUMN_ID = 4;

        public const Int32 MAX_THREAD_COLUMN_ID = 5;

        public const Int32 BATCH_COUNT_COLUMN_ID = 6;
    }
}
