/*
 * Constants for [sys].[sysdesend], a type "S" object with all kind flags true, and the ids of its
 * five columns.
 */
namespace SelsaRen.Common.SqlServer2012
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
        /// HANDLE leads at 1 and SENDXACT ends at 5. The order differs from the sysdercv traits, so
        /// these ids cannot be reused there.
        /// </summary>
        public const int HANDLE_COLUMN_ID = 1;
        public const int DIAGID_COLUMN_ID = 2;
        public const int INITIATOR_COLUMN_ID = 3;
        public const int SENDSEQ_COLUMN_ID = 4;
        public const int SENDXACT_COLUMN_ID = 5;
    }
}
