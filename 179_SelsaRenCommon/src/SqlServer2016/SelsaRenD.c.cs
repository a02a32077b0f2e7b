using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_logpoolmgr_freepools]
    /// </summary>
    public static class SysDmLogpoolmgrFreepoolsTraits
    {
        /// <summary>
        /// [sys].[dm_logpoolmgr_freepools] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logpoolmgr_freepools]";
        /// <summary>
        /// [sys].[dm_logpoolmgr_freepools] ID.
        /// </summary>
        public const int ID = -607142222;
        /// <summary>
        /// [sys].[dm_logpoolmgr_freepools] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_logpoolmgr_freepools.
        /// </summary>
        public const string NAME = "dm_logpoolmgr_freepools";
        /// <summary>
        /// IF.
        /// </summary>
        public const string TYPE = "IF";
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_SYSTEM_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_FAKE_TABLE = false;
        /// <summary>
        /// false.
        /// </summary>
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// database_id.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 1;
        /// <summary>
        /// recovery_unit_id.
        /// </summary>
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 2;
        /// <summary>
        /// buffer_size.
        /// </summary>
        public const int BUFFER_SIZE_COLUMN_ID = 3;
        /// <summary>
        /// occurrences.
        /// </summary>
        public const int OCCURRENCES_COLUMN_ID = 4;
        /// <summary>
        /// frequent.
        /// </summary>
        public const int FREQUENT_COLUMN_ID = 5;
        /// <summary>
        /// warm_count.
        /// </summary>
        public const int WARM_COUNT_COLUMN_ID = 6;
        /// <summary>
        /// cold_count.
        /// </summary>
        public const int COLD_COUNT_COLUMN_ID = 7;
    }
}
