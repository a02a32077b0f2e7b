/*
 * Identifies the sys.dm_tran_current_snapshot view, whose single column gets number 1.
 */
namespace SelsaRen.Common.SqlServer2012
{
    public static class SysDmTranCurrentSnapshotTraits
    {
        // Fields

        public const string FULL_NAME = "[sys].[dm_tran_current_snapshot]";
        public const int ID = -808834573;
        public const string SCHEMA = "sys";
        public const string NAME = "dm_tran_current_snapshot";
        public const string TYPE = "V";
        public const bool IS_SYSTEM_TABLE = false;
        public const bool IS_TABLE = false;
        public const bool IS_FAKE_TABLE = false;
        public const bool IS_TABLE_FUNCTION = false;

        /// <summary>
        /// The only column. The same name is number 2 in the active snapshot transactions traits.
        /// </summary>
        public const int TRANSACTION_SEQUENCE_NUM_COLUMN_ID = 1;
    }
}
