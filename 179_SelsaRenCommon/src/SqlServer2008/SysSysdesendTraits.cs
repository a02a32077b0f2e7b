/*
 * Constants identifying the [sys].[sysdesend] system table and numbering its five columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysdesendTraits
    {
        public const string FULL_NAME = "[sys].[sysdesend]";
        public const int ID = +0000000072;

        public const string SCHEMA = "sys";
        public const string NAME = "sysdesend";
        public const string TYPE = "S";
        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        /// <summary>
        /// HANDLE is 1 and DIAGID 2 here, while SysSysdercvTraits has DIAGID at 1 and HANDLE at 3,
        /// so ordinals cannot be shared between the two.
        /// </summary>
        public const int HANDLE_COLUMN_ID = 1;
        public const int DIAGID_COLUMN_ID = 2;
        public const int INITIATOR_COLUMN_ID = 3;
        public const int SENDSEQ_COLUMN_ID = 4;
        public const int SENDXACT_COLUMN_ID = 5;
    }
}
