/*
 * Holds constants for [sys].[sysdesend]: identity, four flags all true, and positions 1 to 5.
 */
namespace SelsaRen.Common.SqlServer2017
{
    public static class SysSysdesendTraits
    {
        public const string FULL_NAME = "[sys].[sysdesend]";
        public const int ID = 72;
        public const string SCHEMA = "sys";
        public const string NAME = "sysdesend";
        public const string TYPE = "S";
        public const bool IS_SYSTEM_TABLE = true;
        public const bool IS_TABLE = true;
        public const bool IS_FAKE_TABLE = true;
        public const bool IS_TABLE_FUNCTION = true;
        /// <summary>
        /// HANDLE is first here (1) but third in SysSysdercvTraits (3), and DIAGID is 2 here
        /// against 1 there, so the two classes' ordinals must not be mixed.
        /// </summary>
        public const int HANDLE_COLUMN_ID = 1;
        public const int DIAGID_COLUMN_ID = 2;
        public const int INITIATOR_COLUMN_ID = 3;
        public const int SENDSEQ_COLUMN_ID = 4;
        public const int SENDXACT_COLUMN_ID = 5;
    }
}
