/*
 * Constants identifying the [sys].[sysforeignkeys] view and numbering its six columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysforeignkeysTraits
    {
        public const string FULL_NAME = "[sys].[sysforeignkeys]";
        public const int ID = -0000000131;

        public const string SCHEMA = "sys";
        public const string NAME = "sysforeignkeys";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// CONSTID is 1 here and in SysSysconstraintsTraits, but the remaining ordinals of the two
        /// views do not line up.
        /// </summary>
        public const int CONSTID_COLUMN_ID = 1;
        public const int FKEYID_COLUMN_ID = 2;
        public const int RKEYID_COLUMN_ID = 3;
        /// <summary>
        /// FKEY and RKEY (4, 5) are ordinals of single columns, separate from FKEYID and RKEYID at
        /// 2 and 3.
        /// </summary>
        public const int FKEY_COLUMN_ID = 4;
        public const int RKEY_COLUMN_ID = 5;
        public const int KEYNO_COLUMN_ID = 6;
    }
}
