/*
 * Constants identifying the [sys].[sysindexkeys] view and numbering its four columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysindexkeysTraits
    {
        public const string FULL_NAME = "[sys].[sysindexkeys]";
        /// <summary>
        /// Decimal -135, one below sysindexes.
        /// </summary>
        public const int ID = -0000000135;

        public const string SCHEMA = "sys";
        public const string NAME = "sysindexkeys";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        /// <summary>
        /// ID, INDID, COLID and KEYNO take 1 to 4; KEYNO is 4 here but 6 in
        /// SysSysforeignkeysTraits.
        /// </summary>
        public const int ID_COLUMN_ID = 1;
        public const int INDID_COLUMN_ID = 2;
        public const int COLID_COLUMN_ID = 3;
        public const int KEYNO_COLUMN_ID = 4;
    }
}
