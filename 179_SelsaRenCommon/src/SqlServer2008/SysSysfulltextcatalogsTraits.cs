/*
 * Constants identifying the [sys].[sysfulltextcatalogs] view and numbering its four columns.
 */
namespace SelsaRen.Common.SqlServer2008
{
    using System;

    public static class SysSysfulltextcatalogsTraits
    {
        public const string FULL_NAME = "[sys].[sysfulltextcatalogs]";
        /// <summary>
        /// Decimal -133, between sysconstraints at -132 and sysindexes at -134.
        /// </summary>
        public const int ID = -0000000133;

        public const string SCHEMA = "sys";
        public const string NAME = "sysfulltextcatalogs";
        public const string TYPE = "V";
        public const Boolean IS_SYSTEM_TABLE = false;
        public const Boolean IS_TABLE = false;
        public const Boolean IS_FAKE_TABLE = false;
        public const Boolean IS_TABLE_FUNCTION = false;

        public const int FTCATID_COLUMN_ID = 1;
        /// <summary>
        /// NAME_COLUMN_ID is the ordinal 2, not the class-level NAME string.
        /// </summary>
        public const int NAME_COLUMN_ID = 2;
        public const int STATUS_COLUMN_ID = 3;
        public const int PATH_COLUMN_ID = 4;
    }
}
