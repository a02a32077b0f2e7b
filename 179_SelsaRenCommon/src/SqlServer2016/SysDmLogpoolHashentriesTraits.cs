using System.Runtime.CompilerServices;
using System.Dynamic;

namespace SelsaRen.Common.SqlServer2016
{
    /// <summary>
    /// Constant values of fields and friendly names for [sys].[dm_logpool_hashentries]
    /// </summary>
    public static class SysDmLogpoolHashentriesTraits
    {
        /// <summary>
        /// [sys].[dm_logpool_hashentries] full name.
        /// </summary>
        public const string FULL_NAME = "[sys].[dm_logpool_hashentries]";
        /// <summary>
        /// [sys].[dm_logpool_hashentries] ID.
        /// </summary>
        public const int ID = -811139055;
        /// <summary>
        /// [sys].[dm_logpool_hashentries] scheme.
        /// </summary>
        public const string SCHEMA = "sys";
        /// <summary>
        /// dm_logpool_hashentries.
        /// </summary>
        public const string NAME = "dm_logpool_hashentries";
        /// <summary>
        /// V.
        /// </summary>
        public const string TYPE = "V";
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
        /// bucket_no.
        /// </summary>
        public const int BUCKET_NO_COLUMN_ID = 1;
        /// <summary>
        /// database_id.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 2;
        /// <summary>
        /// recovery_unit_id.
        /// </summary>
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 3;
        /// <summary>
        /// log_block_id.
        /// </summary>
        public const int LOG_BLOCK_ID_COLUMN_ID = 4;
        /// <summary>
        /// cache_buffer.
        /// </summary>
        public const int CACHE_BUFFER_COLUMN_ID = 5;
    }
}
