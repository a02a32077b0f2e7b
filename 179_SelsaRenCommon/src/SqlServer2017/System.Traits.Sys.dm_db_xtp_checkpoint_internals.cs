/*
 * Describes sys.dm_db_xtp_checkpoint_internals with constants: its name parts, object id, view
 * type code, four false flags, and five column ordinals.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysDmDbXtpCheckpointInternalsTraits
    {
        public const string FULL_NAME = "[sys].[dm_db_xtp_checkpoint_internals]";
        public const int ID = -204203741;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_db_xtp_checkpoint_internals";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;
        /// <summary>
        /// The checkpoint id and timestamp take 1 and 2, the two LSN columns 3 and 4, and
        /// IS_SYNCHRONIZED comes last at 5.
        /// </summary>
        public const int CHECKPOINT_ID_COLUMN_ID = 1;
        public const int CHECKPOINT_TIMESTAMP_COLUMN_ID = 2;
        public const int LAST_SEGMENT_LSN_COLUMN_ID = 3;
        public const int RECOVERY_LSN_COLUMN_ID = 4;
        public const int IS_SYNCHRONIZED_COLUMN_ID = 5;
    }
}
