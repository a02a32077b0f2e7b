/*
 * Constants identifying the [sys].[syscursorrefs] view and numbering its three columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSyscursorrefsTraits
    {
        public const string FULL_NAME = "[sys].[syscursorrefs]";
        public const int ID = -0000000199;

        public const string SCHEMA = "sys";
        public const string NAME = "syscursorrefs";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        public const int REFERENCE_NAME_COLUMN_ID = 1;
        public const int CURSOR_SCOPE_COLUMN_ID = 2;
        /// <summary>
        /// This class spells its handle ordinal CURSOR_HANDL_COLUMN_ID while the other cursor
        /// classes use CURSOR_HANDLE_COLUMN_ID, so code written against one name will not compile
        /// against the other.
        /// </summary>
        public const int CURSOR_HANDL_COLUMN_ID = 3;
    }
}
