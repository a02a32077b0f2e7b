/*
 * Constants for a five-column system view: its names, a fixed id, ordinals 1 to 5, the V type code
 * and four false flags.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmLogpoolHashentriesTraits
    {
        public const string FULL_NAME = "[sys].[dm_logpool_hashentries]";
        public const int ID = -811139055;

        public const int BUCKET_NO_COLUMN_ID = 1;
        /// <summary>
        /// Database id is ordinal 2 here, unlike the sibling logpool and logconsumer classes,
        /// because bucket number takes ordinal 1.
        /// </summary>
        public const int DATABASE_ID_COLUMN_ID = 2;
        public const int RECOVERY_UNIT_ID_COLUMN_ID = 3;
        public const int LOG_BLOCK_ID_COLUMN_ID = 4;
        public const int CACHE_BUFFER_COLUMN_ID = 5;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_logpool_hashentries";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
    }
}
