/*
 * Constants identifying the [sys].[sysfiles1] system table and numbering its four columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysfiles1Traits
    {
        public const string FULL_NAME = "[sys].[sysfiles1]";
        /// <summary>
        /// Decimal 8, the smallest ID in this set.
        /// </summary>
        public const int ID = +0000000008;

        public const string SCHEMA = "sys";
        public const string NAME = "sysfiles1";
        public const string TYPE = "S";
        public const Boolean IS_SYSTEM_TABLE = true;
        public const Boolean IS_TABLE = true;
        public const Boolean IS_FAKE_TABLE = true;
        public const Boolean IS_TABLE_FUNCTION = true;

        /// <summary>
        /// STATUS is 1 here but 6 in SysSysfilesTraits, so the two file classes number shared
        /// column names differently.
        /// </summary>
        public const int STATUS_COLUMN_ID = 1;
        public const int FILEID_COLUMN_ID = 2;
        public const int NAME_COLUMN_ID = 3;
        public const int FILENAME_COLUMN_ID = 4;
    }
}
